/*
 * Exercises the level controllers, either loaded as a scene by name or built directly and
 * connected with Scenes.Wire. The first tests follow a level's opening request panel, its time
 * count, pause, hint and scene changes. The win tests fake contacts with Touch, which sends the
 * trigger or collision message a physics engine would. They then check the win panel, the stars
 * shown later and the progress stored in GameManagers.instance. A level's slots come from its type
 * name: LevelN writes star slot N − 1 and unlocks slot N.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : EngineTest
{
    [Fact]
    public void A_level_shows_its_request_counts_time_pauses_hints_restarts_and_navigates()
    {
        // The scene named Level0 holds an object named Level1 with the Level1 controller, and its
        // next level is the scene named Level1.
        SceneManager.LoadScene("Level0");
        Level1 level = GameObject.Find("Level1").GetComponent<Level1>();

        // The level starts, and its times count from there.
        Player.Frame(Step);
        // With the runs below, the request panel is still up at 1.75 s after the first frame and
        // gone by 2 s. The game stays paused while it shows.
        Player.Run(0.25f, Step);
        Assert.True(level.requestPanel.activeSelf);
        Assert.Equal("Draw something on the Screen!", level.requestText.text);
        Assert.Equal(level.requestText.text, level.hintText.text);
        Assert.True(GameManagers.instance.isGamePause);
        Assert.False(level.pauseButton.interactable);
        // The count is read while the request shows and is unchanged after the panel closes, so
        // counting starts only with play.
        float counted = level.timeCount;
        Player.Run(1.5f, Step);
        Assert.True(level.requestPanel.activeSelf);
        Player.Run(0.25f, Step);
        Assert.False(level.requestPanel.activeSelf);
        Assert.False(GameManagers.instance.isGamePause);
        Assert.True(level.pauseButton.interactable);
        Assert.Equal(counted, level.timeCount);
        Player.Run(1f, Step);
        // One unpaused second adds exactly 1, since sixteen steps of 1/16 sum exactly in floating
        // point. The label shows whole seconds.
        Assert.Equal(counted + 1f, level.timeCount);
        Assert.Equal("Time: 1", level.timeText.text);

        level.TogglePausePanel();
        // A second passes with the pause panel open, and the count does not move.
        Player.Run(1f, Step);
        Assert.True(level.pausePanel.activeSelf);
        Assert.Equal(counted + 1f, level.timeCount);
        // Opening the hint closes the pause panel. After the hint is hidden, counting resumes, and
        // the next second brings the total to counted + 2.
        level.ShowHint();
        Assert.False(level.pausePanel.activeSelf);
        Assert.True(level.hintPanel.activeSelf);
        level.HideHint();
        Player.Run(1f, Step);
        Assert.False(level.hintPanel.activeSelf);
        Assert.Equal(counted + 2f, level.timeCount);
        // Two toggles open and then close the pause panel, leaving the game unpaused.
        level.TogglePausePanel();
        level.TogglePausePanel();
        Assert.False(GameManagers.instance.isGamePause);

        level.GoToNextLevel();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("Level0");
        level = GameObject.Find("Level1").GetComponent<Level1>();
        // Restarting reloads the scene, so the old controller compares equal to null as a
        // destroyed object does, and a new Level1 is found after it.
        level.RestartLevel();
        Assert.True(level == null);
        Assert.Equal("Level0", SceneManager.GetActiveScene().name);
        GameObject.Find("Level1").GetComponent<Level1>().GoToLevelScene();
        Assert.Equal("LevelMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Level4_hides_its_request_at_one_and_a_half_seconds()
    {
        // Level4 is built outside any scene. Its request is gone after 1.5 s, where Level1 above
        // still showed its request at 1.75 s.
        Level4 level = Scenes.Wire(new GameObject("Level4").AddComponent<Level4>());

        Player.Frame(Step);
        Player.Run(1.5f, Step);

        Assert.False(level.requestPanel.activeSelf);
        Assert.False(GameManagers.instance.isGamePause);
    }

    /// <summary>
    /// Each row gives the controller, the component that receives the contact (the controller
    /// itself or a separate win script) and the tag that must reach it.
    /// </summary>
    public static TheoryData<Type, Type, string> Wins = new TheoryData<Type, Type, string>
    {
        { typeof(Level1), typeof(Level1), null },
        { typeof(Level2), typeof(Level2), null },
        { typeof(Level2), typeof(WinScript), "Blue Ball" },
        { typeof(Level4), typeof(Level4WinScript), "Red Ball" },
        { typeof(Level5), typeof(Level5), null },
        { typeof(Level5), typeof(Level5WinScript), "Blue Ball" },
        { typeof(Level6), typeof(Level6WinnerScript), "Blue Ball" },
        { typeof(Level7), typeof(Level7Win), "Ground" },
        { typeof(Level8), typeof(Level8Win), "Ground" },
    };

    /// <summary>
    /// A level's own trigger (tag null) wins on any contact; a win script only on its tag.
    /// </summary>
    [Theory, MemberData(nameof(Wins))]
    public void A_level_is_won_through_its_win_script_and_saves_its_stars(Type levelType, Type winType, string tag)
    {
        Component level = Scenes.Wire((Component)new GameObject("Level").AddComponent(levelType));
        Component win = level;
        if (winType != levelType)
        {
            // Every public field of the win script typed as the controller or as GameObject is
            // pointed at the level. This connects them without knowing the field names.
            win = new GameObject("Goal").AddComponent(winType);
            foreach (FieldInfo field in winType.GetFields())
            {
                if (field.FieldType == levelType || field.FieldType == typeof(GameObject))
                {
                    field.SetValue(win, field.FieldType == levelType ? (object)level : level.gameObject);
                }
            }
            Scenes.Wire(win);
        }
        // dynamic lets one test read winPanel, the stars and pauseButton from any of the
        // controller types, since no shared base type is shown.
        dynamic scene = level;
        Player.Run(2f, Step);

        // When a tag is required, a contact by "Cup" comes first, and the win panel must still be
        // closed a second later.
        if (tag != null)
        {
            Touch(win, "Cup");
            Player.Run(1f, Step);
            Assert.False(scene.winPanel.activeSelf);
        }
        Touch(win, tag ?? "Cup");
        Assert.True(scene.winPanel.activeSelf);
        Assert.False(scene.pauseButton.gameObject.activeSelf);
        // The stars appear later: none is shown at the win, and all three are shown two seconds
        // on.
        Assert.False(scene.star1.activeSelf);
        Player.Run(2f, Step);

        // For example, Level5 gives index 4, so its stars go to levelStars[4] and levels[5] is
        // unlocked.
        int index = int.Parse(levelType.Name.Substring("Level".Length)) - 1;
        Assert.True(scene.star1.activeSelf && scene.star2.activeSelf && scene.star3.activeSelf);
        Assert.Equal(3, GameManagers.instance.levelStars[index]);
        Assert.True(GameManagers.instance.levels[index + 1]);
        if (win is Level4WinScript)
        {
            // Level4WinScript also starts its particle effect when the level is won.
            Assert.True(((Level4WinScript)win).particle.isPlaying);
        }
    }

    [Fact]
    public void Level3_counts_down_while_something_stays_in_the_cup_then_wins_with_three_seconds_off()
    {
        Level3 level = Scenes.Wire(new GameObject("Level3").AddComponent<Level3>());
        WinLevel3Script cup = new GameObject("Cup").AddComponent<WinLevel3Script>();
        cup.level3Controller = level.gameObject;
        Scenes.Wire(cup);
        Player.Run(2f, Step);

        // Leaving the cup stops the countdown.
        Touch(cup, "Cup");
        Player.Run(0.5f, Step);
        // Something stays in the cup for half a second and then leaves. Three more seconds with
        // the cup empty raise no win.
        cup.gameObject.SendMessage("OnTriggerExit2D", null);
        Player.Run(3f, Step);
        Assert.False(level.winPanel.activeSelf);

        Touch(cup, "Cup");
        List<string> shown = new List<string>();
        // The stay message is sent every frame, as physics would send it, and each change of the
        // countdown text is kept. The 10 s bound ends the loop if the win never comes.
        while (!level.winPanel.activeSelf && Time.time < 10f)
        {
            Player.Frame(Step);
            cup.gameObject.SendMessage("OnTriggerStay2D", null);
            if (shown.Count == 0 || shown[shown.Count - 1] != cup.countdownText.text)
            {
                shown.Add(cup.countdownText.text);
            }
        }
        // Each value of the countdown appears once, in falling order.
        Assert.Equal(new[] { "3", "2", "1", "0" }, shown);
        Player.Run(2f, Step);
        // One countdown, so the win is raised once.
        Assert.Single(level.winPanelAnim.played);

        // Just over 7 s in all, which would give one star without the 3 s off.
        Assert.InRange(level.timeCount, 7f, 7.5f);
        // Level3's stars go to slot 2.
        Assert.Equal(3, GameManagers.instance.levelStars[2]);
    }

    [Fact]
    public void A_win_at_exactly_threeStarTime_gives_two_stars()
    {
        SceneManager.LoadScene("Level0");
        Level1 level = GameObject.Find("Level1").GetComponent<Level1>();
        Player.Run(2f, Step);

        Touch(level, "Cup");
        // The count is set to exactly threeStarTime after the contact. Getting two stars shows
        // that three stars need a time below it.
        level.timeCount = level.threeStarTime;
        Player.Run(2f, Step);

        Assert.Equal(2, GameManagers.instance.levelStars[0]);
    }

    /// <summary>
    /// Reports, as the physics engine would, an object with that tag reaching target.
    /// </summary>
    static void Touch(Component target, string tag)
    {
        GameObject other = new GameObject(tag);
        other.tag = tag;
        // Level4WinScript receives a collision that carries the other object. Every other target
        // gets a trigger entry with a new BoxCollider2D.
        if (target is Level4WinScript)
        {
            target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        }
        else
        {
            target.gameObject.SendMessage("OnTriggerEnter2D", other.AddComponent<BoxCollider2D>());
        }
    }
}
