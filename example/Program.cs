using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the scenes, runs frames, moves the pointer and reports the contact that
/// the physics engine would, and prints each step as a user would see it. The save folder is the
/// first argument (default: ./save), so a second run shows the kept progress.
/// </summary>
static class Program
{
    /// <summary>
    /// A power of two, so summed frame times land exactly on values such as 0.5 s or 2 s.
    /// </summary>
    const float Step = 1f / 16;

    static void Main(string[] args)
    {
        // The save folder is created if absent, so a second run on the same folder reads the kept
        // progress.
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save");
        Directory.CreateDirectory(Application.persistentDataPath);
        // Assigned before the first LoadScene below.
        Player.sceneBuilder = Scenes.Build;

        SceneManager.LoadScene("MainMenu");
        Player.Frame(Step);
        MainMenuController menu = GameObject.Find("MainMenu").GetComponent<MainMenuController>();
        menu.ShowSettingPanel();
        Console.WriteLine("Settings: " + menu.settingPanelAnim.played.Last());
        // Both 1.25 s runs let the menu record the second slide as well as the first.
        Player.Run(1.25f, Step);
        menu.ShowSettingPanel();
        Console.WriteLine("Settings: " + menu.settingPanelAnim.played.Last());
        Player.Run(1.25f, Step);

        Console.WriteLine("Play");
        menu.GoToLevelMenu();
        PrintLevelButtons();

        Console.WriteLine("Click level 1");
        // The holder's first child is level 1's button.
        GameObject.Find("Holder").transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
        Level1 level = GameObject.Find("Level1").GetComponent<Level1>();
        Player.Run(0.5f, Step);
        Console.WriteLine("Request: " + level.requestText.text + " (shown: " + level.requestPanel.activeSelf + ")");
        // 0.5 s plus 1.75 s passes the 2 s during which the request panel stays up.
        Player.Run(1.75f, Step);
        Console.WriteLine("Request shown: " + level.requestPanel.activeSelf);

        Input.SetKey(KeyCode.Mouse0, true);
        foreach (float x in new[] { 300f, 350f, 400f, 450f, 500f })
        {
            // Five points on the line y = 400 − x/2, so the stroke has four segments, each sloping
            // down to the right.
            Input.mousePosition = new Vector3(x, 400f - x / 2, 0f);
            Player.Frame(Step);
        }
        Input.SetKey(KeyCode.Mouse0, false);
        // The release frame is what turns the stroke into a falling body.
        Player.Frame(Step);
        GameObject stroke = GameObject.Find("Obj0");
        Console.WriteLine("Stroke " + stroke.name + ": " + stroke.GetComponent<LineRenderer>().positionCount + " line points, " + stroke.transform.childCount + " boxes, falling: " + !stroke.GetComponent<Rigidbody2D>().isKinematic);

        Console.WriteLine("The stroke reaches the level's trigger");
        // Stands in for the physics contact, passing the stroke's first box as the collider.
        level.gameObject.SendMessage("OnTriggerEnter2D", stroke.transform.GetChild(0).GetComponent<BoxCollider2D>());
        Console.WriteLine("Win panel: " + level.winPanel.activeSelf);
        // Stars appear only after the win panel has been up for 2 s.
        Player.Run(2f, Step);
        Console.WriteLine(level.timeText.text + ", stars: " + new[] { level.star1, level.star2, level.star3 }.Count(s => s.activeSelf));

        Console.WriteLine("Back to the level menu");
        level.GoToLevelScene();
        PrintLevelButtons();
    }

    static void PrintLevelButtons()
    {
        Transform holder = GameObject.Find("Holder").transform;
        for (int i = 0; i < holder.childCount; i++)
        {
            LevelButton button = holder.GetChild(i).GetComponent<LevelButton>();
            int stars = new[] { button.star1, button.star2, button.star3 }.Count(s => s.activeSelf);
            Console.Write("[" + button.levelText.text + (button.padLock.activeSelf ? " locked] " : " open, " + stars + " stars] "));
        }
        Console.WriteLine();
    }
}
