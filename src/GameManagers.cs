/*
 * Holds the game's progress and settings in one object that survives scene loads, and stores them
 * in a binary file under the persistent data path. Awake keeps the first instance and loads the
 * file into GameData, then copies it into the public fields; when no file can be read, it builds
 * and saves defaults instead. Level scripts set currentLevel and call SaveGameData on a win. Other
 * scripts read isGamePause to halt timers and drawing.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
class GameData
{
    bool isGameStartForTheFirstTime;
    bool isMusicOn;
    bool[] levels;
    int[] levelStars;

    public void SetIsGameStartForTheFirstTime(bool isGameStartForTheFirstTime)
    {
        this.isGameStartForTheFirstTime = isGameStartForTheFirstTime;
    }
    public bool GetIsGameStartForTheFirstTime()
    {
        return isGameStartForTheFirstTime;
    }

    public void SetIsMusicOn(bool isMusicOn)
    {
        this.isMusicOn = isMusicOn;
    }
    public bool GetIsMusicOn()
    {
        return isMusicOn;
    }

    public void SetLevels(bool[] levels)
    {
        this.levels = levels;
    }
    public bool[] GetLevels()
    {
        return levels;
    }

    public void SetLevelStars(int[] levelStars)
    {
        this.levelStars = levelStars;
    }
    public int[] GetLevelStars()
    {
        return levelStars;
    }
}

public class GameManagers : MonoBehaviour
{
    public static GameManagers instance;

    /// <summary>
    /// Mirror of the file in memory. It stays null until Load reads a file or defaults are built.
    /// </summary>
    GameData data;

    public bool isGameStartForTheFirstTime;
    public bool isMusicOn;
    /// <summary>
    /// Unlock flags by zero-based level index; only index 0 is open on a fresh start.
    /// </summary>
    public bool[] levels;
    /// <summary>
    /// Best star count per level, indexed the same way as levels.
    /// </summary>
    public int[] levelStars;
    public int currentLevel;
    public bool isGamePause;

    /// <summary>
    /// Sizes only fresh arrays; loaded arrays take their lengths from the file.
    /// </summary>
    public int totalLevels = 20;

    void Awake()
    {
        MakeSingleton();
        InitializeGameVariables();

        Debug.Log(Application.persistentDataPath + "/GameData.dat");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A second copy, such as one in a reloaded scene that holds this object, destroys itself. The
    /// first instance and its data stay in use.
    /// </summary>
    void MakeSingleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void SaveGameData(int stars)
    {
        // Keeps the best result. A stored 2 followed by a new 1 stays 2.
        if (stars > levelStars[currentLevel])
        {
            levelStars[currentLevel] = stars;
        }

        // Unlocks the following level; the last level has none, so only its stars are saved.
        if (currentLevel + 1 < levels.Length)
        {
            levels[currentLevel + 1] = true;
        }

        Save();
    }

    void InitializeGameVariables()
    {
        Load();

        if (data != null)
        {
            isGameStartForTheFirstTime = data.GetIsGameStartForTheFirstTime();
        }
        else
        {
            isGameStartForTheFirstTime = true;
        }

        // This is set false before saving, so the file written here makes the next launch take the
        // else branch.
        if (isGameStartForTheFirstTime)
        {
            isGameStartForTheFirstTime = false;
            isMusicOn = false;

            levels = new bool[totalLevels];
            levelStars = new int[totalLevels];

            levels[0] = true;
            for (int i = 1; i < levels.Length; i++)
            {
                levels[i] = false;
            }

            levelStars[0] = 0;
            for (int i = 1; i < levels.Length; i++)
            {
                levelStars[i] = 0;
            }

            data = new GameData();
            data.SetIsGameStartForTheFirstTime(isGameStartForTheFirstTime);
            data.SetIsMusicOn(isMusicOn);
            data.SetLevels(levels);
            data.SetLevelStars(levelStars);

            // Save followed by Load replaces data with an object read back from the new file, when
            // that read succeeds.
            Save();

            Load();
        }
        else
        {
            // These arrays are the ones held in data, so later writes to levels or levelStars also
            // change data.
            isGameStartForTheFirstTime = data.GetIsGameStartForTheFirstTime();
            isMusicOn = data.GetIsMusicOn();
            levels = data.GetLevels();
            levelStars = data.GetLevelStars();
        }
    }

    public void Save()
    {
        FileStream file = null;

        try
        {
            // File.Create truncates any old file, so each save rewrites it whole.
            file = File.Create(Application.persistentDataPath + "/GameData.dat");

            if (data != null)
            {
                // Copies the public fields in first, so the file reflects the latest unlocks,
                // stars and music setting.
                data.SetIsGameStartForTheFirstTime(isGameStartForTheFirstTime);
                data.SetIsMusicOn(isMusicOn);
                data.SetLevels(levels);
                data.SetLevelStars(levelStars);

                // Layout: two bools, then an Int32 count and that many bools, then an Int32 count
                // and that many Int32 stars. With 20 levels that comes to 1+1+4+20+4+80 = 110
                // bytes.
                BinaryWriter writer = new BinaryWriter(file);
                writer.Write(data.GetIsGameStartForTheFirstTime());
                writer.Write(data.GetIsMusicOn());

                bool[] savedLevels = data.GetLevels();
                writer.Write(savedLevels.Length);
                foreach (bool level in savedLevels)
                {
                    writer.Write(level);
                }

                int[] savedStars = data.GetLevelStars();
                writer.Write(savedStars.Length);
                foreach (int star in savedStars)
                {
                    writer.Write(star);
                }

                writer.Flush();
            }
        }
        catch(System.Exception e)
        {
            // Errors are logged and not rethrown; the finally block still closes the file.
            Debug.Log(e.Message);
        }
        finally
        {
            if(file != null)
            {
                file.Close();
            }
        }
    }

    public void Load()
    {
        FileStream file = null;

        try
        {
            // FileMode.Open throws when no file exists. The empty catch then leaves data as it
            // was, which on a first launch is null.
            file = File.Open(Application.persistentDataPath + "/GameData.dat", FileMode.Open);

            BinaryReader reader = new BinaryReader(file);
            GameData loaded = new GameData();
            loaded.SetIsGameStartForTheFirstTime(reader.ReadBoolean());
            loaded.SetIsMusicOn(reader.ReadBoolean());

            // Reads in the order Save writes, and the stored counts set the array lengths.
            bool[] loadedLevels = new bool[reader.ReadInt32()];
            for (int i = 0; i < loadedLevels.Length; i++)
            {
                loadedLevels[i] = reader.ReadBoolean();
            }
            loaded.SetLevels(loadedLevels);

            int[] loadedStars = new int[reader.ReadInt32()];
            for (int i = 0; i < loadedStars.Length; i++)
            {
                loadedStars[i] = reader.ReadInt32();
            }
            loaded.SetLevelStars(loadedStars);

            // Assigned only after every read succeeds, so a short or damaged file never leaves
            // data half filled.
            data = loaded;
        }
        catch (System.Exception)
        {
        }
        finally
        {
            if (file != null)
            {
                file.Close();
            }
        }
    }
} 
