/*
 * Tests the gaze buttons in a menu scene: a level button's fill loads its scene or shows the
 * unlock text, and mode buttons switch the current camera mode. Each test first builds the menu's
 * singletons, then makes its buttons, sends ButtonEnter and ButtonExit to them directly and runs
 * frames of 1/60 s through the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GazeButtonTests : SceneTest
{
    // The singletons a menu scene holds.
    private static GameObject BuildMenu()
    {
        GameObject menu = new GameObject("Menu");
        menu.AddComponent<ProgressController>();
        menu.AddComponent<GazePointerFiller>();
        menu.AddComponent<LevelsLoader>();
        menu.AddComponent<TextPreferences>();
        // TwitterMessagePosted writes into the Text on its own object, so both sit on the menu
        // object, which is where the locked-level test reads the unlock text.
        menu.AddComponent<Text>();
        menu.AddComponent<TwitterMessagePosted>();
        return menu;
    }

    private static VRGameEvent LevelButton(int level, bool isPlay = true, params string[] children)
    {
        GameObject button = new GameObject("Level" + level);
        button.AddComponent<Button>();
        button.AddComponent<Receiver>();
        foreach (string child in children)
            new GameObject(child).transform.SetParent(button.transform);
        VRGameEvent gameEvent = button.AddComponent<VRGameEvent>();
        gameEvent.level = level;
        gameEvent.isPlay = isPlay;
        // The object is active, so its components woke as they were added, before level and isPlay
        // were set; this zero-length frame then runs Start with the fields in place.
        Application.RunFrame(0f);
        return gameEvent;
    }

    private static VRModeEvent ModeButton(int id, bool withReceiver)
    {
        GameObject button = new GameObject("Mode" + id);
        // Inactive while id is set, so Awake only runs at SetActive(true) and already sees the id,
        // as with an object loaded in a scene.
        button.SetActive(false);
        button.AddComponent<Button>();
        if (withReceiver) button.AddComponent<Receiver>();
        VRModeEvent modeEvent = button.AddComponent<VRModeEvent>();
        modeEvent.id = id;
        button.SetActive(true);
        return modeEvent;
    }

    [Fact]
    public void GazeFilledButtonsLoadTheirSceneAndLookingAwayResetsThem()
    {
        BuildMenu();
        VRGameEvent level2 = LevelButton(2);
        level2.ButtonEnter();
        RunFrames(1f);
        Assert.Equal(0.7f, level2.GetComponent<Button>().colors.highlightedColor.a, 2);
        Assert.Equal(0.75f, GazePointerFiller.instance.fillingInfo, 2);
        level2.ButtonExit();
        Assert.Equal(0f, GazePointerFiller.instance.fillingInfo);
        // With the gaze gone, 150 more frames must not load anything.
        RunFrames(2.5f);
        Assert.Equal(0, Application.loadedLevel);

        // A fresh gaze of 2.5 s is enough to fill and load; the scene changes at the end of a
        // frame, as LoadLevel only records the index.
        level2.ButtonEnter();
        RunFrames(2.5f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(new[] { "LevelButtonSelected" }, level2.GetComponent<Receiver>().got);

        // The load destroyed every live object, so the menu singletons are built again before the
        // next button.
        BuildMenu();
        // A button with isPlay false loads scene 1 rather than its level.
        LevelButton(0, false).ButtonEnter();
        RunFrames(2.5f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LockedLevelShowsTheUnlockTextUntilForceUnblock()
    {
        GameObject menu = BuildMenu();
        VRGameEvent level3 = LevelButton(3);
        level3.ButtonEnter();
        // The constructor reset levelProgress, so level 3 is locked: the gaze shows the unlock
        // text, loads nothing and sends no LevelButtonSelected.
        RunFrames(2.5f);
        Assert.Equal("Win level 1 to unlock this one", menu.transform.GetComponent<Text>().text);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Empty(level3.GetComponent<Receiver>().got);

        // ForceUnblock on the active menu opens the levels once a frame runs, so the same gaze now
        // loads scene 3.
        menu.AddComponent<ForceUnblock>();
        level3.ButtonEnter();
        RunFrames(2.5f);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void StartHidesTheShopOfAnUnlockedLevelOnly()
    {
        BuildMenu();
        // Going by the asserts below, index 1 opens level 4 but not level 5, and Start hides the
        // Shop child of the open one only.
        ProgressController.levelProgress[1] = true;
        string[] children = { "Title", "Stars", "Lock", "Shop" };
        Assert.False(LevelButton(4, true, children).transform.FindChild("Shop").gameObject.activeSelf);
        Assert.True(LevelButton(5, true, children).transform.FindChild("Shop").gameObject.activeSelf);
    }

    [Fact]
    public void GazingAtAnotherModeMakesItCurrent()
    {
        BuildMenu();
        VRModeEvent cockpit = ModeButton(0, false), spaceship = ModeButton(1, true);
        // The constructor set currentId to 0, so mode 0 starts current at full alpha and mode 1
        // dimmed to 0.5.
        Assert.Equal(1f, cockpit.button.colors.normalColor.a);
        Assert.Equal(0.5f, spaceship.button.colors.normalColor.a);

        // Gazing at the mode already current keeps it current.
        cockpit.ButtonEnter();
        RunFrames(1.5f);
        Assert.Same(cockpit, VRModeEvent.currentMode);

        spaceship.ButtonEnter();
        RunFrames(1.2f);
        Assert.Equal(1, VRModeEvent.currentId);
        Assert.Equal(0.5f, cockpit.button.colors.normalColor.a);
        Assert.Equal(1f, spaceship.button.colors.normalColor.a);
        Assert.Equal(new[] { "CameraModeChanged" }, spaceship.GetComponent<Receiver>().got);

        cockpit.ButtonEnter();
        RunFrames(1.2f);
        Assert.Equal(0, VRModeEvent.currentId);
        // The cockpit object has no receiver, so an empty error log shows that switching back to
        // it sent no message that required one.
        Assert.Equal("", errors.ToString());
    }
}
