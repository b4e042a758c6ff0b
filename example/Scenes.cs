using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The part of the scene files: builds the objects of each scene that the example visits, with the
/// fields that the scene sets.
/// </summary>
public static class Scenes
{
    public static void Build(string sceneName)
    {
        switch (sceneName)
        {
            case "MainMenu":
                new GameObject("GameManagers").AddComponent<GameManagers>();
                MainMenuController menu = new GameObject("MainMenu").AddComponent<MainMenuController>();
                menu.settingsPanel = new GameObject("SettingsPanel");
                menu.settingPanelAnim = menu.settingsPanel.AddComponent<Animator>();
                break;
            case "LevelMenu":
                GameObject prefab = new GameObject("LevelButton");
                Wire(prefab.AddComponent<LevelButton>());
                prefab.AddComponent<Button>();
                // Inactive until its fields are set, so that Awake finds them, as a scene file's
                // values are in place before Awake.
                GameObject controller = new GameObject("LevelController");
                controller.SetActive(false);
                LevelController levels = controller.AddComponent<LevelController>();
                levels.levelHodler = new GameObject("Holder");
                levels.levelBtnPrefab = prefab;
                controller.SetActive(true);
                break;
            case "Level0":
                GameObject camera = new GameObject("Main Camera");
                camera.tag = "MainCamera";
                camera.AddComponent<Camera>();
                camera.transform.position = new Vector3(0f, 0f, -10f);
                new GameObject("Draw").AddComponent<DrawLineAndCollider>();
                // The level's object is also its trigger.
                Wire(new GameObject("Level1").AddComponent<Level1>());
                break;
        }
    }

    /// <summary>
    /// Gives each unset public GameObject or component field of a scene script an object of its
    /// own, a child of the script's; those set into a GameObject field (panels, stars, padlocks)
    /// start hidden.
    /// </summary>
    public static T Wire<T>(T script) where T : Component
    {
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            bool hidden = field.FieldType == typeof(GameObject);
            if (field.GetValue(script) == null && (hidden || typeof(Component).IsAssignableFrom(field.FieldType)))
            {
                GameObject child = new GameObject(field.Name);
                child.transform.SetParent(script.transform, false);
                child.SetActive(!hidden);
                field.SetValue(script, hidden ? (object)child : child.AddComponent(field.FieldType));
            }
        }
        return script;
    }
}
