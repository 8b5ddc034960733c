/*
 * Tests the analytics lines LevelLoad logs when a level starts and ends. StartLevel loads a scene,
 * sets the view mode, drops earlier log lines and adds LevelLoad, returning only what that logs.
 * PlayLevel plays scene 4, sets the result and shot count, then loads scene 1, which destroys the
 * level's objects, and returns the lines logged then.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelLoadTests : SceneTest
{
    private string[] StartLevel(int scene, int viewMode)
    {
        LoadScene(scene);
        VRModeEvent.currentId = viewMode;
        TakeLog();
        // No frame runs after this, so the start lines are logged while the component is added to
        // the active object.
        new GameObject("Level").AddComponent<LevelLoad>();
        return TakeLog();
    }

    private string[] PlayLevel(bool win, int shots)
    {
        StartLevel(4, 0);
        ScoreLabel.isWin = win;
        Cosmos.WeaponLauncher.shotsFired = shots;
        LoadScene(1);
        return TakeLog();
    }

    [Fact]
    public void LevelStartCountsThePlayAndReportsItsCountsAndViewMode()
    {
        // The expected reports read this stored record as 2 wins and 1 loss; scene 2 reports as
        // space1.
        PlayerPrefs.SetString("WinLossspace1", "2:1");
        ScoreLabel.isWin = false;
        Assert.Equal(new[]
        {
            "level_play_start: play_count/space1/ship1 = 1",
            "level_play_start: loss_count/space1/ship1 = 1",
            "level_play_start: win_count/space1/ship1 = 2",
            "level_play_start: space1/ship1/cockpit = 0",
        }, StartLevel(2, 0));
        // Loading it again ends the first play as a loss.
        Assert.Equal(new[]
        {
            "level_play_start: play_count/space1/ship1 = 2",
            "level_play_start: loss_count/space1/ship1 = 2",
            "level_play_start: win_count/space1/ship1 = 2",
            "level_play_start: space1/ship1/spaceship = 0",
        }, StartLevel(2, 1));
        // The play count is kept in PlayerPrefs, which the constructor cleared.
        Assert.Equal(2, PlayerPrefs.GetInt("PlayCountStartspace1"));
        // Scene 1 is no level, so starting it reports nothing.
        Assert.Empty(StartLevel(1, 0));
    }

    [Fact]
    public void LevelEndReportsThePlayWithItsResultCounted()
    {
        string[] firstWin = PlayLevel(true, 12);
        Assert.StartsWith("level_play_end: space3/ship1/win/play_time_duration = ", firstWin[0]);
        Assert.Equal(new[]
        {
            "level_play_end: space3/ship1/win/total_shots_fired = 12",
            "level_play_end: space3/ship1/win/play_count = 1",
            "level_play_end: space3/ship1/win/win_count = 1",
            "level_play_end: space3/ship1/win/loss_count = 0",
            "level_play_end: space3/ship1/win/Is Unlocked: True = 0",
        }, firstWin.Skip(1));
        // A second win reports no unlock: its sixth line says False.
        Assert.Equal("level_play_end: space3/ship1/win/Is Unlocked: False = 0", PlayLevel(true, 3)[5]);
        string[] loss = PlayLevel(false, 3);
        Assert.Equal(6, loss.Length);
        // A loss logs six lines like a win, and its fifth is the loss count.
        Assert.Equal("level_play_end: space3/ship1/lose/loss_count = 1", loss[4]);
        // Two wins and one loss leave the stored record for scene 4 reading 2:1.
        Assert.Equal("2:1", PlayerPrefs.GetString("WinLossspace3"));
        // A scene that is no level ends without a ship unlock, and without an error.
        StartLevel(1, 0);
        // Ending the play of scene 1 leaves the space part empty and must log no error.
        LoadScene(0);
        Assert.Equal("level_play_end: /ship1/lose/Is Unlocked: False = 0", TakeLog()[5]);
        Assert.Empty(errors.ToString());
    }
}
