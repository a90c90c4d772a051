/*
 * Registers six scenes with the engine in the order Mainmenu, Shop, Loading, scene1, scene2 and
 * Bike, so their indexes are 0 to 5. Each has a builder that Engine.Load runs after clearing the
 * previous scene's objects. A builder creates objects, which add themselves to Engine.Objects,
 * then attaches the game's script components and fills the public fields those scripts read.
 * Buttons records, for each click handler's name, the object that Program.Press checks before
 * delivering the click; the Shop, level and Bike builders clear it first. Register must run before
 * any scene is opened.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene as its scene file would: objects, tags and the public fields the scripts read.
/// Buttons maps a handler to the object whose state decides whether its button takes a click.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Filled by Button and by direct assignments in Shop; a later entry under the same handler
    /// replaces the earlier one.
    /// </summary>
    public static Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();

    public static void Register()
    {
        Engine.AddScene("Mainmenu", () => Obj("Menu").AddComponent<LevelSelection>());
        Engine.AddScene("Shop", Shop);
        Engine.AddScene("Loading", () => Obj("Loading").AddComponent<Loading>());
        Engine.AddScene("scene1", Level);
        Engine.AddScene("scene2", Level);
        Engine.AddScene("Bike", Bike);
    }

    static GameObject Obj(string name, string tag = "Untagged", bool active = true)
    {
        // The GameObject constructor adds the object to Engine.Objects, so every object built here
        // belongs to the open scene.
        GameObject go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        return go;
    }

    static Text Label(string name)
    {
        return Obj(name).AddComponent<Text>();
    }

    static GameObject Touchable(string name, string tag, bool trigger, float x, float z, bool active = true)
    {
        GameObject go = Obj(name, tag, active);
        // A trigger collider makes Program.Touch send OnTriggerEnter; a solid one makes it send
        // OnCollisionEnter.
        go.AddComponent<Collider>().isTrigger = trigger;
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    static GameObject Button(string name, string handler)
    {
        GameObject go = Obj(name);
        go.AddComponent<Button>();
        Buttons[handler] = go;
        return go;
    }

    static void Shop()
    {
        Buttons.Clear();
        Purchase p = Obj("Shop").AddComponent<Purchase>();
        p.unLocked = new Sprite();
        // Both fields get the same object, and clicks on Fun_Scene2 are allowed or refused by that
        // object's state.
        p.btnScene2 = p.btn_Scene2 = Button("btn_Scene2", "Fun_Scene2");
        p.btnScene2.AddComponent<Image>();
        p.Cnv_SceneChoice = Obj("Cnv_SceneChoice");
        p.Cnv_buy = Obj("Cnv_buy");
        p.Cnv_notEnough = Obj("Cnv_notEnough");
        // Fun_Buy and Fun_DontBuy take clicks only while the Cnv_buy panel is shown;
        // Fun_WatchLater and Watchvi only while Cnv_notEnough is.
        Buttons["Fun_Buy"] = Buttons["Fun_DontBuy"] = p.Cnv_buy;
        Buttons["Fun_WatchLater"] = Buttons["Watchvi"] = p.Cnv_notEnough;
        p.btn_play = Button("btn_play", "Fun_PlayMadlevel");
        p.btn_buy = Button("btn_buy", "Fun_show");
        p.btn_next = Button("btn_next", "Fun_Next");
        p.btn_back = Button("btn_back", "Fun_Back");
        p.btn_home = Button("btn_home", "Fun_Home");
        p.btn_rateus = Button("btn_rateus", "rateUrl");
        p.txtPrice = Label("txtPrice");
        p._totalScore = Label("_totalScore");
        // Prices line up with players by index: Bike 0, Jeep 1500, Truck 4000. The tests buy the
        // Jeep for 1500 and read ownership under the vehicle's name.
        p.heliPrice = new[] { 0, 1500, 4000 };
        p.players = new[] { Obj("Bike"), Obj("Jeep"), Obj("Truck") };
        Obj("VideoAds").AddComponent<GoogleMobileAdsDemoScript>();
    }

    /// <summary>
    /// scene1 and scene2: level n has 1 + n % 3 checkpoints, then its parking spot, all hidden
    /// until ChkPoints shows the chosen level's; its time is 30 + 10 n seconds.
    /// </summary>
    static void Level()
    {
        Buttons.Clear();
        // ChkPoints, GameAntra and LookAt sit on the Player, so one message from Touch reaches all
        // three.
        GameObject player = Obj("Player");
        ChkPoints chk = player.AddComponent<ChkPoints>();
        GameAntra game = player.AddComponent<GameAntra>();
        LookAt look = player.AddComponent<LookAt>();
        // ChkPoints and GameAntra share the same controls canvas and the same on-screen panel
        // object.
        chk.Cnv_controls = game.Cnv_controls = Obj("Cnv_controls");
        chk.pnl_onscreen = game.Pnl_OnScreen = Obj("Pnl_OnScreen");
        game.Pnl_Success = Obj("Pnl_Success");
        game.Pnl_Failure = Obj("Pnl_Failure");
        game.Pnl_Pause = Obj("Pnl_Pause");
        game.gaimplay = Obj("Music").AddComponent<AudioSource>();
        game.totalscoreText = Label("totalscoreText");
        game.failureTotalScoreText = Label("failureTotalScoreText");
        game._time = Label("_time");
        game._scor = Label("_scor");
        // Twenty entries; level n uses index n - 1.
        game.TimeDuration = new float[20];
        look.Arrow = Obj("Arrow").transform;
        for (int n = 1; n <= 20; n++)
        {
            game.TimeDuration[n - 1] = 30 + 10 * n;
            // Level n gets 2 + n % 3 entries, the last being its parking spot. Level 1 has L1.CP1,
            // L1.CP2 and L1.Parking; level 2 has three checkpoints then L2.Parking; level 3 has
            // only L3.CP1 and L3.Parking.
            GameObject[] level = new GameObject[2 + n % 3];
            for (int k = 0; k < level.Length; k++)
            {
                bool parking = k == level.Length - 1;
                // Entries alternate between x 20 and x -20 and lie 50 apart on Z, starting at z
                // 50. For level 1 that puts CP1 at (20, 0, 50), CP2 at (-20, 0, 100) and the
                // parking spot at (20, 0, 150). All start hidden.
                level[k] = Touchable("L" + n + (parking ? ".Parking" : ".CP" + (k + 1)), parking ? "Parking" : "CheckPoint", true, k % 2 == 0 ? 20 : -20, 50 * (k + 1), false);
            }
            // The same array goes into the level field of both ChkPoints and LookAt, so both
            // scripts see the same objects. The fields level1 to level20 must exist on each type.
            typeof(ChkPoints).GetField("level" + n).SetValue(chk, level);
            typeof(LookAt).GetField("level" + n).SetValue(look, level);
        }
        // The only touchable shown at the start: an Enemy trigger at (5, 0, 30).
        Touchable("Enemy", "Enemy", true, 5, 30);
    }

    static GameObject[] Set(string name, int count)
    {
        GameObject[] set = new GameObject[count];
        // Members are named with a zero-based suffix, CarA0 to CarA2 for a set of three, and all
        // start shown.
        for (int i = 0; i < count; i++) set[i] = Obj(name + i);
        return set;
    }

    /// <summary>A road prefab: an asset, not in the scene, with a child named "GameObject" whose Z scale is its length.</summary>
    static GameObject Prefab(string name, float length)
    {
        GameObject prefab = Obj(name);
        GameObject part = Obj("GameObject");
        // X scale 10 and Z scale the piece's length: 30 for RoadStraight, 50 for RoadBridge, 5 for
        // Jumper.
        part.transform.localScale = new Vector3(10, 1, length);
        part.transform.SetParent(prefab.transform);
        // Removed from the scene list, so neither the prefab nor its part is updated, listed or
        // found. Copies made by Instantiate are added back, child included, because Engine.Clone
        // builds them with the GameObject constructor.
        Engine.Objects.Remove(prefab);
        Engine.Objects.Remove(part);
        return prefab;
    }

    static void Bike()
    {
        Buttons.Clear();
        GameObject bike = Obj("Player");
        BikeSystems bs = bike.AddComponent<BikeSystems>();
        Script road = bike.AddComponent<Script>();
        bs.scoreText = Label("scoreText");
        bs.failureTotalScoreText = Label("failureTotalScoreText");
        bs._timetext = Label("_timetext");
        bs.highScore = Label("highScore");
        bs._scorScreen = Label("_scorScreen");
        bs.Pnl_Instructions = Obj("Pnl_Instructions");
        bs.Pnl_Failure = Obj("Pnl_Failure");
        bs.Pnl_Pause = Obj("Pnl_Pause");
        bs.Pnl_OnScreen = Obj("Pnl_OnScreen");
        bs.Cnv_controls = Obj("Cnv_controls");
        GameObject cam = Obj("Camera");
        // BikeCamera keeps its starting offset to the bike, (0, 3, -8) with the bike at the
        // origin. After the bike moves 300 along Z, the camera stands at z 292.
        cam.transform.position = new Vector3(0, 3, -8);
        bs.bikeCam = cam.AddComponent<BikeCamera>();
        bs.bikeCam.target = bike.transform;
        road.cam = cam;
        // The tests find road pieces beyond z 400 once the bike is at z 300.
        road.aheadLimitOffset = 150;
        road.prefab = new[] { Prefab("RoadStraight", 30), Prefab("RoadBridge", 50) };
        road.jumper = Prefab("Jumper", 5);
        road.currentPlanes = new List<GameObject>();
        road.currentJumpers = new List<GameObject>();
        TrafficSystem traffic = Obj("Traffic").AddComponent<TrafficSystem>();
        traffic.vehicles1 = Set("CarA", 3);
        traffic.vehicles2 = Set("CarB", 3);
        traffic.vehicles3 = Set("CarC", 3);
        // The tests expect each of these sets to end up with exactly one member shown.
        Obj("Hurdles").AddComponent<HurdleRandomizer>().hurdleRandomizer = Set("Hurdle", 3);
        Obj("Buildings").AddComponent<Randomizer>().Part2 = Set("Building", 3);
        TrainMover trains = Obj("Trains").AddComponent<TrainMover>();
        trains.trains = Set("Train", 2);
        Rotate windmill = Obj("Windmill").AddComponent<Rotate>();
        windmill.angleXPerSecond = 10;
        windmill.angleYPerSecond = 70;
        // Solid colliders, so touching them sends OnCollisionEnter: the Wall at (6, 0, 0), and a
        // Truck tagged Enemy at (0, 0, 60) that touch Enemy finds by tag.
        Touchable("Wall", "Wall", false, 6, 0);
        Touchable("Truck", "Enemy", false, 0, 60);
        Obj("SampleAd").AddComponent<SampleAd>();
        Obj("VideoAds").AddComponent<GoogleMobileAdsDemoScript>();
    }
}
