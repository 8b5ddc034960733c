/*
 * Reports per-level play analytics through NorlanorAnalytic across a scene's lifetime. Awake, only
 * for scene indexes 2 through 9, counts this play in PlayerPrefs and reports start events with the
 * play count, the stored wins and losses, and the camera view, then stamps the start time.
 * OnDestroy adds this play's win or loss to the stored "wins:losses" tally and reports end events
 * with duration, shots fired, play count, the updated tallies and an unlock flag. Both halves
 * build their PlayerPrefs keys from levelId, so OnDestroy relies on the value Awake assigned.
 */
using UnityEngine;
using System.Linq;

using Norlanor.Framework.Analytic;

public class LevelLoad : MonoBehaviour {
    private const string levelStartEventId = "level_play_start";
    private const string levelEndEventId = "level_play_end";

    private const string playCountLayerName = "play_count";
    private const string lossCountLayerName = "loss_count";
    private const string winCountLayerName = "win_count";

    private const string lossEventId = "lose";
    private const string winEventId = "win";

    private const string firstPersonLayer = "cockpit";
    private const string thirdPersonLayer = "spaceship";

    private const string levelPlayStartPlayCountKey = "PlayCountStart";
    private const string winLossKey = "WinLoss";

    private struct AnalyticData {
        private int currentMode;
    }

    private int previousIndex = 0;
    private string levelId;
    /// <summary>
    /// Local clock time taken in Awake; OnDestroy subtracts it from the current time to get the
    /// play duration.
    /// </summary>
    System.DateTime timePlayStart;

    void Awake()
    {
        int index = Application.loadedLevel;

        //We are logging levels starting with level 1, so we ignore the first two
        if ( index > 1 && index < 10 )
        {
            int currVRMode = VRModeEvent.currentId;
            int currentShipIndex = VRButtonEvents.currentId;

            levelId = TranslateIndexToLevelId(index);

            // The ship index is zero-based but the layer is one-based, e.g. currentId 0 gives
            // "ship1".
            string subLayer = "ship" + (currentShipIndex+1);

            // Keys join a prefix and the level id, e.g. "PlayCountStartspace3" and
            // "WinLossspace3".
            string currentPlayCountKey = levelPlayStartPlayCountKey + levelId;
            string currentWinLossKey = winLossKey + levelId;
            
            // GetInt gives 0 for a missing key, so the first play of a level stores 1.
            int currentPlayCount = PlayerPrefs.GetInt(currentPlayCountKey) + 1;

            PlayerPrefs.SetInt( currentPlayCountKey, currentPlayCount );

            // The tally is read before this play's result exists, so the start events report
            // earlier plays only; "0:0" covers a level never finished.
            string winLossToken = PlayerPrefs.GetString( currentWinLossKey, "0:0" );
            string[] winLoss = winLossToken.Split(':');

            int wins = int.Parse( winLoss[0] ); int losses = int.Parse( winLoss[1] );

            // All four start events share the event id, level and ship layers; the first three
            // differ only by a leading counter layer and their Value.
            AnalyticEvent ae = new AnalyticEvent( levelStartEventId );
            ae.EventId = levelStartEventId;
            ae.AddLayer(playCountLayerName);
            ae.AddLayer(levelId);
            ae.AddLayer(subLayer);
            ae.Value = currentPlayCount;
            NorlanorAnalytic.UnsafeReport(ae);

            ae = new AnalyticEvent(levelStartEventId);
            ae.EventId = levelStartEventId;
            ae.AddLayer(lossCountLayerName);
            ae.AddLayer(levelId);
            ae.AddLayer(subLayer);
            ae.Value = losses;
            NorlanorAnalytic.UnsafeReport(ae);

            ae = new AnalyticEvent(levelStartEventId);
            ae.EventId = levelStartEventId;
            ae.AddLayer(winCountLayerName);
            ae.AddLayer(levelId);
            ae.AddLayer(subLayer);
            ae.Value = wins;
            NorlanorAnalytic.UnsafeReport(ae);

            ae = new AnalyticEvent(levelStartEventId);
            ae.EventId = levelStartEventId;
            ae.AddLayer(levelId);
            ae.AddLayer(subLayer);
            // A mode of 0 selects the cockpit layer; any other value selects the spaceship layer.
            ae.AddLayer(currVRMode == 0 ? firstPersonLayer : thirdPersonLayer);
            NorlanorAnalytic.UnsafeReport(ae);
        }

        timePlayStart = System.DateTime.Now;

        previousIndex = index;
    }

    /// <summary>
    /// Maps scene index 2 to 9 onto "space1" to "space8" (index minus one); any other index gives
    /// an empty string.
    /// </summary>
    string TranslateIndexToLevelId(int index )
    {
        switch( index )
        {
            case 2: return "space1";
            case 3: return "space2";
            case 4: return "space3";
            case 5: return "space4";
            case 6: return "space5";
            case 7: return "space6";
            case 8: return "space7";
            case 9: return "space8";
            default: return string.Empty;
        }
    }

    void OnDestroy()
    {
        int shipId = VRButtonEvents.currentId;
        string subLayer = "ship" + (shipId+1);

        // The same flag picks both the result layer and which tally slot is incremented below.
        string result = ScoreLabel.isWin ? winEventId : lossEventId;

        AnalyticEvent ae;

        string currentPlayCountKey = levelPlayStartPlayCountKey + levelId;
        // Read without incrementing, since Awake already counted this play.
        int currentPlayCount = PlayerPrefs.GetInt(currentPlayCountKey, 0);

        string currentWinLossKey = winLossKey + levelId;
        string winLossToken = PlayerPrefs.GetString( currentWinLossKey, "0:0" );
        string[] winLoss = winLossToken.Split(':');
        // This play's result is counted and stored before the end events read it.
        int resultIndex = ScoreLabel.isWin ? 0 : 1;
        // For example, a stored "2:1" becomes "3:1" after a win or "2:2" after a loss.
        winLoss[resultIndex] = (int.Parse( winLoss[resultIndex] ) + 1).ToString();
        PlayerPrefs.SetString( currentWinLossKey, string.Join( ":", winLoss ) );

        // Elapsed time since Awake, reported below as fractional seconds.
        System.TimeSpan playEndTime = System.DateTime.Now.Subtract( timePlayStart );
        ae = CreateLevelEndEvent( levelId, subLayer, result );
        ae.AddLayer("play_time_duration");
        ae.Value = (float)playEndTime.TotalSeconds;
        NorlanorAnalytic.UnsafeReport( ae );

        ae = CreateLevelEndEvent( levelId, subLayer, result );
        ae.AddLayer("total_shots_fired");
        ae.Value = Cosmos.WeaponLauncher.shotsFired;
        NorlanorAnalytic.UnsafeReport( ae );

        ae = CreateLevelEndEvent( levelId, subLayer, result );
        ae.AddLayer( playCountLayerName );
        ae.Value = currentPlayCount;
        NorlanorAnalytic.UnsafeReport( ae );

        ae = CreateLevelEndEvent( levelId, subLayer, result );
        ae.AddLayer( winCountLayerName );
        // These tallies already include this play's result.
        ae.Value = float.Parse( winLoss[0] );
        NorlanorAnalytic.UnsafeReport( ae );

        ae = CreateLevelEndEvent( levelId, subLayer, result );
        ae.AddLayer( lossCountLayerName );
        ae.Value = float.Parse( winLoss[1] );
        NorlanorAnalytic.UnsafeReport( ae );

        ae = CreateLevelEndEvent( levelId, subLayer, result );
        // Uses the updated win count, so the flag reflects this play's win.
        ae.AddLayer( GetShipUnlockAnalytic(winLoss[0], levelId) );
        NorlanorAnalytic.UnsafeReport( ae );
    }

    /// <summary>
    /// Each end event begins with the given layers in order (level, ship, result), and the caller
    /// then appends one metric layer.
    /// </summary>
    AnalyticEvent CreateLevelEndEvent( params string[] layers )
    {
        AnalyticEvent ae = new AnalyticEvent( levelEndEventId );
        ae.EventId = levelEndEventId;
        foreach( string layer in layers )
        {
            ae.AddLayer( layer );
        }

        return ae;
    }

    string GetShipUnlockAnalytic( string winCount, string levelId )
    {
        bool isUnlocked = IsShipUnlocked( int.Parse(winCount), levelId );
        // Produces "Is Unlocked: True" or "Is Unlocked: False".
        return string.Format("Is Unlocked: {0}", isUnlocked);
    }

    bool IsShipUnlocked( int wins, string level )
    {
        // Takes the number from a "spaceN" id, e.g. "space3" gives 3; a scene that is no level has
        // no such id and gives 0, which unlocks nothing.
        int levelNumber;
        int.TryParse( ( level ?? string.Empty ).Replace("space", string.Empty), out levelNumber );
        int[] unlocking = new int[]{ 3, 4, 5, 6, 7 };

        // True only on the first win of space3 through space7, e.g. one win on "space5" gives
        // true, while two wins or one win on "space2" give false.
        return wins == 1 && unlocking.Contains(levelNumber);
    }
}
