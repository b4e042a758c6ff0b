/*
 * Builds the level-select grid in Awake, with one button per level up to GameManagers.totalLevels,
 * each loading its scene when clicked. Unlocked levels show their saved star count. Locked ones
 * show a padlock and cannot be pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public GameObject levelHodler;
    public GameObject levelBtnPrefab;

    void Awake()
    {
        InitializeLevels();   
    }

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void InitializeLevels()
    {
        for (int i = 0; i < GameManagers.instance.totalLevels; i++)
        {
            GameObject go = Instantiate(levelBtnPrefab);
            // Scene names are zero-based while labels are one-based, so i = 0 gives scene "Level0"
            // labelled "1".
            go.name = "Level" + i;
            // Passing false keeps the prefab's local layout under the holder instead of its world
            // position.
            go.transform.SetParent(levelHodler.transform, false);
            go.GetComponent<LevelButton>().levelText.text = (i + 1) + string.Empty;
            //onClick
            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                LoadLevelScene(go.name);
            });
            if (GameManagers.instance.levels[i])
            {
                int stars = GameManagers.instance.levelStars[i];
                // Counts 1 and 2 only switch stars on, so the other stars keep the state the
                // prefab gives them. Values outside 0 to 3 change nothing.
                switch (stars)
                {
                    case 0:
                        go.GetComponent<LevelButton>().star1.SetActive(false);
                        go.GetComponent<LevelButton>().star2.SetActive(false);
                        go.GetComponent<LevelButton>().star3.SetActive(false);
                        break;
                    case 1:
                        go.GetComponent<LevelButton>().star1.SetActive(true);
                        break;
                    case 2:
                        go.GetComponent<LevelButton>().star1.SetActive(true);
                        go.GetComponent<LevelButton>().star2.SetActive(true);
                        break;
                    case 3:
                        go.GetComponent<LevelButton>().star1.SetActive(true);
                        go.GetComponent<LevelButton>().star2.SetActive(true);
                        go.GetComponent<LevelButton>().star3.SetActive(true);
                        break;
                }
            }
            else
            {
                go.GetComponent<LevelButton>().padLock.SetActive(true);
                go.GetComponent<Button>().interactable = false;
            }
        }
    }

    public void LoadLevelScene(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }
}
