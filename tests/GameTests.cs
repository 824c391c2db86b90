// Plays the game through the start's own commands, as a player types them.
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
    public GameTests () {
        // Input, Time.timeScale and the ad result are static and outlive a test, so they are reset
        // and Start reopened; PlayerPrefs isn't, so record tests set it first.
        Input.touchCount = 0;
        Time.timeScale = 1f;
        Advertisement.result = ShowResult.Finished;
        Player.Open ("Start");
    }

    // Runs the commands and returns the line printed after the last one.
    private static string Play (params string[] commands) {
        string line = null;
        foreach (var command in commands) {
            line = Player.Command (command);
        }
        return line;
    }

    [Fact]
    public void StartShowsEachRecord () {
        PlayerPrefs.SetFloat ("LimitRecord", 0f);
        PlayerPrefs.SetFloat ("UnlimitRecord", 12.5f);
        // A zero record is expected as a bare "0", 12.5 as "12.50".
        Assert.Equal ("Start | LimitRecord 0 | UnlimitRecord 12.50", Player.Open ("Start"));
    }

    [Fact]
    public void MenuOpensEachMode () {
        Assert.Equal ("Menu", Play ("click StartButton"));
        // Both texts are still empty on the first frame, hence the double spaces.
        Assert.Equal ("LimitMode | LimitDistance  | LimitTime  | GameoverPage hidden", Play ("click LimitMode"));
        Assert.Equal ("UnlimitMode | UnlimitDistance  | Warn hidden", Play ("click Leave", "click StartButton", "click UnlimitMode"));
    }

    [Fact]
    public void LimitModeScoresOneFingerDragUntilTimeRunsOut () {
        Play ("click StartButton", "click LimitMode");
        Assert.Equal ("LimitMode | LimitDistance 分數：0.00 | LimitTime 10 | GameoverPage hidden", Play ("touch 1 0 0"));
        // From (0,0) to (300,400) is 500 units, expected as 5.00.
        Assert.Contains ("分數：5.00 | LimitTime 10 |", Play ("touch 1 300 400"));
        // Lifting and touching again at (900,900), then two fingers, add nothing; four seconds
        // take the clock from 10 to 6.
        Assert.Contains ("分數：5.00 | LimitTime 6 |", Play ("touch 0", "touch 1 900 900", "touch 2 0 0", "wait 4"));
        // The clock has run out, yet the page stays hidden until the fingers lift.
        Assert.EndsWith ("GameoverPage hidden", Play ("wait 7"));
        Assert.EndsWith ("GameoverPage shown", Play ("touch 0"));
    }

    [Fact]
    public void LimitModePausesOnEscape () {
        Play ("click StartButton", "click LimitMode", "touch 1 0 0");
        // The pause stops scaled time, so "wait 20" leaves the clock at 10.
        Assert.EndsWith ("LimitTime 10 | GameoverPage shown", Play ("esc", "wait 20"));
        Assert.EndsWith ("LimitTime 10 | GameoverPage hidden", Play ("click BackToGame"));
        Assert.Equal (1f, Time.timeScale);
        // After the clock runs out, with a frame of no time added, BackToGame no longer hides the
        // page.
        Assert.EndsWith ("GameoverPage shown", Play ("wait 11", "wait 0", "click BackToGame"));
    }

    [Fact]
    public void LimitModeLeaveSavesOnlyABetterRoundedScore () {
        PlayerPrefs.SetFloat ("LimitRecord", 5.3f);
        // A 523.4-unit drag scores 5.234; the stored 5.3 is better, so Leave keeps it.
        Play ("click StartButton", "click LimitMode", "touch 1 0 0", "touch 1 0 523.4");
        Assert.StartsWith ("Start | LimitRecord 5.30 |", Play ("esc", "click Leave"));
        Assert.Equal (1f, Time.timeScale);

        PlayerPrefs.SetFloat ("LimitRecord", 5f);
        // Input is static, so "touch 0" lifts the finger left down by the last round.
        Play ("touch 0", "click StartButton", "click LimitMode", "touch 1 0 0", "touch 1 0 523.4");
        // 5.234 rounds to 5.23, which beats 5 and is saved.
        Assert.StartsWith ("Start | LimitRecord 5.23 |", Play ("click Leave"));
        Assert.Equal (5.23f, PlayerPrefs.GetFloat ("LimitRecord"));
    }

    [Fact]
    public void LimitModeContinuesOnlyAfterAWatchedAd () {
        Play ("click StartButton", "click LimitMode", "touch 1 0 0", "touch 1 300 400", "wait 11", "touch 0");
        Advertisement.result = ShowResult.Failed;
        Assert.EndsWith ("GameoverPage shown", Play ("click ShowRewardedAd", "touch 1 0 0"));
        // After game over, a 100-unit drag adds nothing and the clock stays at -1.
        Assert.Contains ("分數：5.00 | LimitTime -1 |", Play ("touch 1 0 100", "touch 0"));

        // Escape (the back key) at game over pauses; the watched ad also ends that pause.
        Advertisement.result = ShowResult.Finished;
        Assert.EndsWith ("GameoverPage hidden", Play ("esc", "click ShowRewardedAd"));
        // The watched ad resumes play with 3 seconds shown; another 100 units take the score from
        // 5 to 6.
        Assert.EndsWith ("分數：6.00 | LimitTime 3 | GameoverPage hidden", Play ("touch 1 0 0", "touch 1 0 100"));
        Assert.EndsWith ("GameoverPage shown", Play ("wait 4", "wait 0"));
    }

    [Fact]
    public void UnlimitModeScoresSecondsHeldPlusDistanceUntilTheFingerLifts () {
        Play ("click StartButton", "click UnlimitMode");
        Assert.EndsWith ("Warn hidden", Play ("wait 3", "wait 0"));
        // Five seconds held plus 1.00 for the 10000-unit drag give 6.00.
        Assert.Equal ("UnlimitMode | UnlimitDistance 分數：6.00 | Warn hidden", Play ("touch 1 0 0", "wait 5", "touch 1 10000 0", "touch 0"));
        // The warning shows on the frame after the lift.
        Assert.EndsWith ("Warn shown", Play ("wait 0"));
    }

    [Fact]
    public void UnlimitModeLeaveSavesOnlyABetterScore () {
        PlayerPrefs.SetFloat ("UnlimitRecord", 7f);
        Play ("click StartButton", "click UnlimitMode", "touch 1 0 0", "wait 5", "touch 1 10000 0");
        // With a second finger down, Leave keeps the stored 7 over the 6 scored.
        Assert.EndsWith ("UnlimitRecord 7.00", Play ("touch 2 0 0", "wait 0", "click Leave"));

        PlayerPrefs.SetFloat ("UnlimitRecord", 2f);
        Play ("click StartButton", "click UnlimitMode", "touch 1 0 0", "wait 5", "touch 1 10000 0");
        Assert.EndsWith ("UnlimitRecord 6.00", Play ("click Leave"));
        Assert.Equal (6f, PlayerPrefs.GetFloat ("UnlimitRecord"));
    }

    [Fact]
    public void UnlimitModeContinuesAfterAWatchedAdThenSavesAndLeaves () {
        PlayerPrefs.SetFloat ("UnlimitRecord", 0f);
        Play ("click StartButton", "click UnlimitMode", "touch 1 0 0", "wait 5", "touch 1 10000 0", "touch 0");
        Advertisement.result = ShowResult.Skipped;
        Assert.EndsWith ("Warn shown", Play ("click ShowRewardedAd"));

        Advertisement.result = ShowResult.Finished;
        Assert.EndsWith ("Warn hidden", Play ("click ShowRewardedAd"));
        // Play resumes from 6; a finger held still at (500,500) for two seconds adds 2.
        Assert.Equal ("UnlimitMode | UnlimitDistance 分數：8.00 | Warn hidden", Play ("touch 1 500 500", "wait 2"));
        // Lifting the finger now saves 8 and returns to Start.
        Assert.EndsWith ("UnlimitRecord 8.00", Play ("touch 0", "wait 0"));
    }
}
