/*
 * xUnit tests that play the game by feeding commands to Program.Command, then checking the scene's
 * objects, label texts, PlayerPrefs and the printed log. The static constructor registers the
 * scenes once for the class. The instance constructor, run before each test, clears saved values
 * and resets the static fields that outlive scene loads. Play captures everything printed during
 * its own commands, so a log check sees only those. Parallel runs are switched off because all
 * tests share the engine's scene, the statics and Console output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the jobs of the game through the example's scenes and commands, each from a fresh start.
/// </summary>
public class JobTests
{
    static JobTests()
    {
        Scenes.Register();
    }

    public JobTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        ChkPoints.count = 0;
        GameAntra.completed = GameAntra.isFail = false;
        BikeSystems.count = 0;
        BikeSystems.isFail = false;
        Purchase.SceneSelection = 0;
    }

    static string Play(params string[] lines)
    {
        StringWriter output = new StringWriter();
        // Console output goes to a new writer on each call and stays there. Debug.Log writes to
        // the console, so script logs are captured too.
        Console.SetOut(output);
        foreach (string line in lines) Program.Command(line);
        return output.ToString();
    }

    static GameObject Find(string name)
    {
        // First includes hidden objects and throws when no object has the name.
        return Engine.Objects.First(o => o.name == name);
    }

    static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    static bool Shown(string name)
    {
        return Find(name).activeSelf;
    }

    static string[] ShownOfLevel(int n)
    {
        // The trailing dot keeps level 1 from matching levels 10 to 19: "L10.CP1" does not start
        // with "L1.".
        return Engine.Objects.Where(o => o.activeSelf && o.name.StartsWith("L" + n + ".")).Select(o => o.name).ToArray();
    }

    [Fact]
    public void LevelButtonSavesTheLevelAndOpensLoading()
    {
        // The level is passed as the handler's int, and Press applies the load at once, so Loading
        // is open without any frame being run.
        Play("open Mainmenu", "press Fun_Level 7");
        Assert.Equal(7, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("Loading", Engine.SceneName);
    }

    [Fact]
    public void ShopSellsAVehicleForTheSavedScore()
    {
        PlayerPrefs.SetInt("db_score", 2000);
        // run 0.02 is one frame, which lets Purchase's Start run. The price that Fun_show then
        // offers, 1500, is heliPrice[1], the Jeep's.
        Play("open Shop", "run 0.02", "press Fun_Next", "press Fun_show", "run 0.02");
        Assert.Equal("2000", Text("_totalScore"));
        Assert.False(Find("btn_Scene2").GetComponent<Button>().enabled);
        Assert.Equal("1500", Text("txtPrice"));
        Assert.True(Shown("Cnv_buy"));
        // While the offer is open, Press refuses Fun_Next, so btn_next is hidden or disabled at
        // that point.
        Assert.Contains("takes no click", Play("press Fun_Next"));
        Play("press Fun_Buy");
        // 2000 - 1500 = 500 points remain, and ownership is saved as Jeep = 1.
        Assert.Equal(500, PlayerPrefs.GetInt("db_score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Jeep"));
        Assert.True(Shown("btn_play"));
        // The Truck costs 4000, more than the 500 left, so the not-enough panel opens, and that
        // lets Watchvi and Fun_WatchLater take clicks.
        Play("press Fun_Next", "press Fun_show");
        Assert.True(Shown("Cnv_notEnough"));
        Assert.Contains("[ad] video ad shown", Play("press Watchvi"));
        Assert.Contains("[open url] https://play.google.com/", Play("press Fun_WatchLater", "press rateUrl"));
        Play("press Fun_Home");
        Assert.Equal("Mainmenu", Engine.SceneName);
    }

    [Fact]
    public void ShopBrowsingWrapsAndShowsBuyOrPlayPerOwnership()
    {
        PlayerPrefs.SetInt("Truck", 1);
        // Fun_Back from the first vehicle wraps to the last one, the owned Truck, so play is
        // offered instead of buy.
        Play("open Shop", "run 0.02", "press Fun_Back", "run 0.02");
        Assert.True(Shown("Truck"));
        Assert.True(Shown("btn_play") && !Shown("btn_buy"));
        // Fun_Next from the last vehicle wraps to the Bike, priced 0, which also offers play. The
        // Jeep after it is not owned and offers buy.
        Play("press Fun_Next", "run 0.02");
        Assert.True(Shown("Bike") && !Shown("Truck"));
        Assert.True(Shown("btn_play") && !Shown("btn_buy"));
        Play("press Fun_Next");
        Assert.True(!Shown("btn_play") && Shown("btn_buy"));
    }

    [Fact]
    public void BuyingChecksThePriceAgain()
    {
        PlayerPrefs.SetInt("db_score", 1500);
        Play("open Shop", "run 0.02", "press Fun_Next", "press Fun_show");
        // The offer was made while 1500 was enough. Lowering the score before Fun_Buy must refuse
        // the sale and leave both saved values unchanged.
        PlayerPrefs.SetInt("db_score", 1499);
        Play("press Fun_Buy");
        Assert.True(Shown("Cnv_notEnough"));
        Assert.Equal(1499, PlayerPrefs.GetInt("db_score"));
        Assert.Equal(0, PlayerPrefs.GetInt("Jeep"));
    }

    [Fact]
    public void MapChoiceLoadsItsSceneThroughLoading()
    {
        PlayerPrefs.SetInt("db_score", 5000);
        // With 5000 saved points, the map choice first opens Loading, which opens scene2 one frame
        // later.
        Play("open Shop", "run 0.02", "press Fun_Scene2");
        Assert.Equal("Loading", Engine.SceneName);
        Play("run 0.02");
        Assert.Equal("scene2", Engine.SceneName);
    }

    [Fact]
    public void CheckpointsAreTakenInOrderAndParkingCompletes()
    {
        PlayerPrefs.SetInt("CurrentLevel", 2);
        // Level 2 has three checkpoints and a parking spot. After 0.6 seconds, or 30 frames, time
        // is stopped and only the first checkpoint is shown.
        Play("open scene1", "run 0.6");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "L2.CP1" }, ShownOfLevel(2));
        // Touch finds the hidden parking spot by name, but with checkpoints left it must not
        // complete the level.
        Play("press InstructionOk", "touch L2.Parking");
        Assert.False(GameAntra.completed);
        // touch CheckPoint takes the first shown object with that tag, which is the current
        // checkpoint since the others are hidden. The frame after the touch shows the next one.
        Play("touch CheckPoint", "run 0.02");
        Assert.Equal(new[] { "L2.CP2" }, ShownOfLevel(2));
        Play("touch CheckPoint", "run 0.02", "touch CheckPoint", "run 0.02");
        Assert.Equal(new[] { "L2.Parking" }, ShownOfLevel(2));
        Play("touch Parking");
        Assert.True(GameAntra.completed);
        // Completing the level hides all of its objects, the parking spot included.
        Assert.Empty(ShownOfLevel(2));
    }

    [Fact]
    public void CompletedLevelPaysFourHundredOnce()
    {
        PlayerPrefs.SetInt("CurrentLevel", 3);
        PlayerPrefs.SetInt("db_score", 100);
        // Level 3 lasts 30 + 10 * 3 = 60 seconds and has one checkpoint before its parking spot.
        Play("open scene2", "run 0.6");
        Assert.Equal("60", Text("_time"));
        // The success panel is not yet shown 0.7 seconds after parking; by 0.8 it is, and the 400
        // points raise the saved 100 to 500.
        Play("press InstructionOk", "touch CheckPoint", "run 0.02", "touch Parking", "run 0.7");
        Assert.False(Shown("Pnl_Success"));
        Play("run 0.1");
        Assert.Equal(500, PlayerPrefs.GetInt("db_score"));
        Assert.Equal("500", Text("totalscoreText"));
        Assert.True(Shown("Pnl_Success"));
        Assert.True(Find("Music").GetComponent<AudioSource>().mute);
        // Two more seconds must not pay a second time.
        Play("run 2");
        Assert.Equal(500, PlayerPrefs.GetInt("db_score"));
        Assert.Contains("[open url] https://play.google.com/", Play("press RateUsURL"));
    }

    [Fact]
    public void LevelFailsWhenTheTimeRunsOutOrAnEnemyIsHit()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Play("open scene1", "run 0.6", "press PauseButton");
        Assert.True(Shown("Pnl_Pause"));
        // Level 1 lasts 40 seconds. After a pause and resume, 39.4 seconds (1970 frames) is not
        // yet a failure, while 0.2 more is, and the clock then shows 0.
        Play("press Play_Button", "run 39.4");
        Assert.False(Shown("Pnl_Failure"));
        Play("run 0.2");
        Assert.True(Shown("Pnl_Failure"));
        Assert.Equal("0", Text("_time"));
        Assert.Equal(0, Time.timeScale);

        // Reopening rebuilds the scene. Touching the Enemy trigger at (5, 0, 30) then fails the
        // level within one frame and mutes the music.
        Play("open scene1", "run 0.6", "press InstructionOk", "touch Enemy", "run 0.02");
        Assert.True(Shown("Pnl_Failure"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("Music").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void ArrowTurnsToTheCurrentCheckpoint()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        // The arrow points from the origin at level 1's first checkpoint, (20, 0, 50): atan2(20,
        // 50) is 21.8 degrees.
        Play("open scene1", "run 0.6", "press InstructionOk", "run 0.02");
        Assert.Equal(21.8f, Find("Arrow").transform.eulerAngles.y, 1);
        Play("touch CheckPoint", "run 0.02");
        // The second checkpoint, at (-20, 0, 100), gives atan2(-20, 100) = -11.3 degrees, kept as
        // 348.7.
        Assert.Equal(348.7f, Find("Arrow").transform.eulerAngles.y, 1);
        Play("touch CheckPoint", "run 0.02");
        // Touching an already-passed checkpoint by name must not log an exception, which
        // Engine.Call would print with its type name. The arrow keeps pointing at the parking spot
        // (20, 0, 150): atan2(20, 150) = 7.6 degrees.
        Assert.DoesNotContain("Exception", Play("touch L1.CP2", "run 0.02"));
        Assert.Equal(7.6f, Find("Arrow").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void BikeRunEndsOnAnEnemyAndSavesItsScore()
    {
        PlayerPrefs.SetInt("db_score", 100);
        PlayerPrefs.SetInt("db_highScore", 20);
        // Five frames into the Bike scene, time is stopped behind the instructions; closing them
        // shows a Chartboost interstitial.
        Play("open Bike", "run 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Pnl_Instructions"));
        Assert.Contains("Chartboost", Play("press InstructionOk", "move -3.5", "run 0.02"));
        Assert.Equal("-1", Text("scoreText"));
        Play("move 11.4", "run 0.02");
        Assert.Equal("3", Text("scoreText"));
        // Pausing silences all audio through AudioListener.volume.
        Play("press PauseButton", "run 0.5");
        Assert.Equal(0, AudioListener.volume);
        // After an enemy hit, the failure panel appears between 1.9 and 2.1 seconds later. The
        // run's points raise the saved 100 to 114, and the high score of 20 stays.
        Play("press Play_Button", "move 20.1", "run 0.02", "touch Enemy", "run 1.9");
        Assert.False(Shown("Pnl_Failure"));
        Play("run 0.2");
        Assert.True(Shown("Pnl_Failure"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(114, PlayerPrefs.GetInt("db_score"));
        Assert.Equal(20, PlayerPrefs.GetInt("db_highScore"));
        Assert.Equal("20", Text("highScore"));
        // A second run that moves 50 forward ends with a new high score of 25.
        Play("open Bike", "run 0.02", "press InstructionOk", "move 50", "run 0.02", "touch Enemy", "run 2.1");
        Assert.Equal(25, PlayerPrefs.GetInt("db_highScore"));
        Assert.Contains("https://play.google.com/", Play("press RateUs", "press Mainmenu"));
        Assert.Equal("Mainmenu", Engine.SceneName);
    }

    [Fact]
    public void RestartShowsTheVideoAdOnTheFirstAndEveryFourthAfter()
    {
        Play("open Bike", "run 0.02");
        // Each Play returns only its own output, so logs[i] holds what restart i + 1 printed.
        string[] logs = Enumerable.Range(1, 6).Select(i => Play("press Fun_Restart", "run 0.02", "press InstructionOk")).ToArray();
        Assert.Equal(new[] { true, false, false, false, true, false }, logs.Select(l => l.Contains("video ad")).ToArray());
        Assert.Equal(new[] { false, false, false, true, false, false }, logs.Select(l => l.Contains("Chartboost")).ToArray());
        Assert.Equal("Bike", Engine.SceneName);
    }

    [Theory]
    [InlineData(60, 60)]
    [InlineData(300, 300)]
    [InlineData(200, 0)]
    public void WallHitTurnsTheBikeBackOnlyOutsideForwardHeadings(float heading, float after)
    {
        // turn sets the heading before the solid Wall is touched. Headings 60 and 300 are kept,
        // while 200 is reset to 0.
        Play("open Bike", "run 0.02", "turn " + heading, "touch Wall");
        Assert.Equal(after, Find("Player").transform.eulerAngles.y);
    }

    [Fact]
    public void RoadPiecesAreAddedAheadAndRemovedBehindTheCamera()
    {
        Play("open Bike", "run 0.02", "press InstructionOk", "run 0.2");
        GameObject first = Engine.Objects.First(o => o.name.StartsWith("Road"));
        Assert.True(Engine.Objects.Any(o => o.name.StartsWith("Road") && o.transform.position.z > 100));
        Play("move 300", "run 0.2");
        // The camera keeps its offset of (0, 3, -8), so the bike at z 300 puts it at z 292.
        Assert.Equal(292, Find("Camera").transform.position.z);
        // The first road piece, now far behind the camera, has been destroyed.
        Assert.DoesNotContain(first, Engine.Objects);
        Assert.True(Engine.Objects.Any(o => o.name.StartsWith("Road") && o.transform.position.z > 400));
        Play("press CreateJumper");
        // Instantiate names copies with the (Clone) suffix. The jumper lands at z 310 while the
        // bike is at 300.
        GameObject jumper = Find("Jumper(Clone)");
        Assert.Equal(310, jumper.transform.position.z);
        // A second jumper replaces the first, leaving one copy.
        Play("press CreateJumper");
        Assert.DoesNotContain(jumper, Engine.Objects);
        Assert.Single(Engine.Objects, o => o.name == "Jumper(Clone)");
    }

    [Fact]
    public void EachRandomSetShowsExactlyOne()
    {
        Play("open Bike", "run 0.02");
        foreach (string set in new[] { "CarA", "CarB", "CarC", "Hurdle", "Building", "Train" })
            Assert.Single(Engine.Objects, o => o.activeSelf && o.name.StartsWith(set) && char.IsDigit(o.name[set.Length]));
    }

    [Fact]
    public void TheShownTrainMovesItsWayEachFrame()
    {
        Play("open Bike", "run 0.2");
        GameObject train = Engine.Objects.First(o => o.activeSelf && o.name.StartsWith("Train") && o.name != "Trains");
        // After 0.2 seconds the shown train has moved one unit along X, to +1 for Train0 and to -1
        // for Train1.
        Assert.Equal(train.name == "Train0" ? 1f : -1f, train.transform.position.x, 3);
    }

    [Fact]
    public void SpinnerTurnsByItsRates()
    {
        Play("open Bike", "run 0.02", "press InstructionOk");
        Vector3 before = Find("Windmill").transform.eulerAngles;
        Play("run 1");
        Vector3 angles = Find("Windmill").transform.eulerAngles - before;
        // Rounding to two places absorbs the float error from fifty frame steps.
        Assert.Equal(new[] { 10f, 10f, 20f }, new[] { angles.x, angles.y, angles.z }.Select(a => (float)Math.Round(a, 2)));
    }

    [Fact]
    public void NativeAdImpressionReachesAttachedHandlersOnce()
    {
        // Two handlers log twice for the first ad and none log for the second. Splitting on the
        // phrase gives one more piece than the number of times it occurs.
        string log = Play("impression 2", "impression 0");
        Assert.Equal(2, log.Split("impression logged").Length - 1);
        Assert.Contains("SDK 4.17.0", log);
    }
}
