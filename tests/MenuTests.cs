/*
 * Checks GameManagers, which holds game-wide progress, and the two menus built on it. The tests
 * cover the save file written under Application.persistentDataPath and reading it back. They also
 * cover the rule that only one manager lives, the level menu's stars, padlocks and clicks, and the
 * main menu's settings panel, links and exit. Each test starts in the MainMenu scene that
 * EngineTest loaded, so a manager already exists and has written its file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void Progress_is_written_at_first_start_kept_at_its_best_and_read_back_by_a_new_manager()
    {
        // The file exists before the test does anything, so entering the main menu writes it.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "GameData.dat")));
        // A manager on the same folder keeps the file's array lengths over its own totalLevels.
        Player.Reset();
        GameObject holder = new GameObject("GameManagers");
        // The holder is inactive while the component is added, so totalLevels can be set before
        // the manager's start-up runs on SetActive(true).
        holder.SetActive(false);
        GameManagers manager = holder.AddComponent<GameManagers>();
        manager.totalLevels = 5;
        holder.SetActive(true);
        // The arrays keep the length of 20 read from the file rather than 5, and only the first
        // level is unlocked.
        Assert.Equal(new[] { true }.Concat(Enumerable.Repeat(false, 19)), manager.levels);
        Assert.Equal(new int[20], manager.levelStars);

        manager.currentLevel = 0;
        // Saving 2 and then 1 for level 0 leaves 2, because the best score is kept. It also
        // unlocks level 1.
        manager.SaveGameData(2);
        manager.SaveGameData(1);
        // The last level has no level after it to unlock.
        manager.currentLevel = manager.levels.Length - 1;
        // At index 19, saving 3 stores the stars without writing past the arrays.
        manager.SaveGameData(3);
        Player.Reset();
        // After Reset the main menu creates a fresh manager, and that manager reads the file back.
        SceneManager.LoadScene("MainMenu");

        Assert.NotSame(manager, GameManagers.instance);
        Assert.Equal(2, GameManagers.instance.levelStars[0]);
        Assert.Equal(3, GameManagers.instance.levelStars[19]);
        Assert.Equal(new[] { true, true, false }, GameManagers.instance.levels.Take(3));
    }

    [Fact]
    public void A_second_manager_destroys_itself_while_the_first_lives()
    {
        GameManagers first = GameManagers.instance;
        GameManagers second = new GameObject("GameManagers").AddComponent<GameManagers>();

        // The newcomer is destroyed as soon as it is added, so its reference compares equal to
        // null.
        Assert.True(second == null);
        Assert.Same(first, GameManagers.instance);
    }

    [Fact]
    public void The_level_menu_shows_saved_stars_and_padlocks_and_a_click_loads_that_level()
    {
        GameManagers.instance.currentLevel = 0;
        // Level 0 gets two stars and level 1 is unlocked; the buttons below reflect both.
        GameManagers.instance.SaveGameData(2);

        SceneManager.LoadScene("LevelMenu");

        Transform holder = GameObject.Find("Holder").transform;
        Assert.Equal(GameManagers.instance.totalLevels, holder.childCount);
        LevelButton[] buttons = Enumerable.Range(0, holder.childCount).Select(i => holder.GetChild(i).GetComponent<LevelButton>()).ToArray();
        // There is one button per level, labelled from 1 upward.
        Assert.Equal(Enumerable.Range(1, holder.childCount).Select(i => i.ToString()), buttons.Select(b => b.levelText.text));
        Assert.Equal(new[] { true, true, false }, new[] { buttons[0].star1, buttons[0].star2, buttons[0].star3 }.Select(s => s.activeSelf));
        Assert.Equal(new[] { false, false, false }, new[] { buttons[1].star1, buttons[1].star2, buttons[1].star3 }.Select(s => s.activeSelf));
        // The first two buttons are open, and the third shows its padlock and cannot be clicked.
        Assert.Equal(new[] { false, false, true }, buttons.Take(3).Select(b => b.padLock.activeSelf));
        Assert.Equal(new[] { true, true, false }, buttons.Take(3).Select(b => b.GetComponent<Button>().interactable));

        // The second button loads the scene named Level1.
        buttons[1].GetComponent<Button>().onClick.Invoke();

        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void The_main_menu_slides_its_settings_panel_and_opens_the_store_rating_exit_and_level_menu()
    {
        MainMenuController menu = GameObject.Find("MainMenu").GetComponent<MainMenuController>();
        Player.Frame(Step);

        // The first call slides the panel in. The second call, 0.5 s later, plays nothing. The
        // third call, after 0.75 s more, slides it out.
        menu.ShowSettingPanel();
        Player.Run(0.5f, Step);
        menu.ShowSettingPanel();
        Player.Run(0.75f, Step);
        menu.ShowSettingPanel();
        Assert.Equal(new[] { "SlideIn", "SlideOut" }, menu.settingPanelAnim.played);

        menu.GoToCHPlay();
        menu.RateUs();
        menu.ExitGame();
        // The store and rating links open in this order, and exiting only sets the quit flag.
        Assert.Equal(new[] { "https://play.google.com/store/search?q=sampledev", "market://details?id=APP_PACKAGE_ID" }, Application.openedURLs);
        Assert.True(Application.quitRequested);

        menu.GoToLevelMenu();
        Assert.Equal("LevelMenu", SceneManager.GetActiveScene().name);
    }
}
