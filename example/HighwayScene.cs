// The highway drive (defensive seminar), built in code from the real scripts with the fields, names and
// tags a scene would give them: the engine's part, since scenes are not written. Tests reuse it.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Start registers the resources and level 0, and Build, registered as that level, makes the
/// objects. Piece and AiCar give their build code to Engine.Prefab instead of building objects
/// directly.
/// </summary>
public static class HighwayScene
{
    /// <summary>
    /// This is the length of a road piece along its local z. NextPart sits this far ahead, and each
    /// lane trigger is this long, centred at z = 50, so it covers z 0 to 100.
    /// </summary>
    public const float PieceLength = 100f;
    /// <summary>
    /// These are the sideways lane centres, 3.5 apart like the lane triggers' width. The left part
    /// negates them, so left Line2 sits at x = -5.5. Index 3 is the emergency or neutral lane,
    /// where SpawnPoint also stands.
    /// </summary>
    public static readonly float[] LaneX = { 2f, 5.5f, 9f, 12.5f };

    // Registers the scene as level 0 with its prefabs and resources, and loads it.
    public static void Start()
    {
        Engine.Reset();
        // These are the four AI car prefabs, each registered under its own name. AiCar gives
        // OtherCar a car-sized body and the three trucks a larger one.
        Engine.AddResource("OtherCar", AiCar("OtherCar"));
        Engine.AddResource("OtherCarTruck", AiCar("OtherCarTruck"));
        Engine.AddResource("OtherCarTruck2", AiCar("OtherCarTruck2"));
        Engine.AddResource("OtherCarTruck3", AiCar("OtherCarTruck3"));
        Engine.AddResource("LinesChecker", Engine.Prefab(() =>
        {
            var lines = Obj("LinesChecker", null, Vector3.zero);
            Box(lines, new Vector3(2.2f, 1f, 0.5f), true);
            lines.AddComponent<Rigidbody>().isKinematic = true;
            lines.AddComponent<CheckLinesBetween>();
            return lines;
        }));
        Engine.AddResource("LinesBetween", new AudioClip { name = "LinesBetween" });
        Engine.AddLevel(0, "Highway", Build);
        // Loading comes last, once every resource and level 0 are registered.
        Engine.Load(0);
    }

    public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
    {
        var go = new GameObject(name);
        // Passing false keeps localPosition relative to the parent. With no parent the object
        // stays at the root, and localPosition is its world position.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPosition;
        return go;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    public static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent, Vector3.zero).AddComponent<Text>();
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        var go = Obj(name, parent, Vector3.zero);
        // The object is created inactive, and scripts show it later, as MyUIController's
        // EnableSecondWindow does for SecondWindow.
        go.SetActive(false);
        return go;
    }

    // A road piece: RightPart and LeftPart with their lanes (triggers along the piece), NextPart at its end.
    static GameObject Piece(string name, float turn, bool entrance, string marker)
    {
        return Engine.Prefab(() =>
        {
            var piece = Obj(name, null, Vector3.zero);
            // NextPart marks the far end, turned by turn degrees about y: 0 for straights, and -15
            // or 15 for the curves Build makes.
            var next = Obj("NextPart", piece, new Vector3(0, 0, PieceLength));
            next.transform.localRotation = Quaternion.Euler(0, turn, 0);
            // A marker is a bare named child with no components (STROFI, EmergencyStop or Tolls in
            // Build).
            if (marker != null) Obj(marker, piece, Vector3.zero);
            foreach (var side in new[] { "RightPart", "LeftPart" })
            {
                var part = Obj(side, piece, Vector3.zero);
                var lanes = part.AddComponent<HighwayLanes>();
                // dir mirrors the right part to the left: lane x is multiplied by it, and the left
                // lanes face 180 degrees round.
                float dir = side == "RightPart" ? 1f : -1f;
                // Only the right part of an entrance piece gets a Neutral fourth lane; every other
                // fourth lane is EmergencyLane.
                var kinds = new[] { LanesScript.Lane.Lane1, LanesScript.Lane.Lane2, LanesScript.Lane.Lane3,
                    entrance && dir > 0 ? LanesScript.Lane.Neutral : LanesScript.Lane.EmergencyLane };
                var made = new GameObject[4];
                for (int i = 0; i < 4; i++)
                {
                    var lane = Obj(i < 3 ? "Line" + (i + 1) : kinds[i] == LanesScript.Lane.Neutral ? "NeutralLane" : "EmergencyLane",
                        part, new Vector3(dir * LaneX[i], 0, PieceLength / 2));
                    lane.transform.localRotation = Quaternion.Euler(0, dir > 0 ? 0 : 180, 0);
                    // The trigger is 3.5 wide to match the lane spacing and PieceLength long, so,
                    // centred at z = 50, it runs the full piece.
                    Box(lane, new Vector3(3.5f, 2f, PieceLength), true);
                    var script = lane.AddComponent<LanesScript>();
                    script.MyLane = kinds[i];
                    // MainParent is the piece root, not the RightPart or LeftPart that holds the
                    // lane.
                    script.MainParent = piece;
                    made[i] = lane;
                }
                // The EmergencyLane field takes the fourth lane even when that lane is the
                // NeutralLane.
                lanes.Lane1 = made[0]; lanes.Lane2 = made[1]; lanes.Lane3 = made[2]; lanes.EmergencyLane = made[3];
                // On a curve each lane's end turns the AI cars: onto the next piece (right), into this one (left).
                var turns = turn == 0 ? null : Obj(dir > 0 ? "RIGHTTURN" : "LEFTTURNS", piece, Vector3.zero);
                // The turns != null test skips straights, and only the three driving lanes get an
                // exit, not the fourth.
                for (int i = 0; turns != null && i < 3; i++)
                {
                    // Each exit sits 2 before the piece end, at z = 98, on its lane's x, for
                    // example -9 for left Line3.
                    var exit = Obj("ExitTurn", turns, new Vector3(dir * LaneX[i], 0, PieceLength - 2f));
                    Box(exit, new Vector3(1f, 2f, 1f), true);
                    exit.AddComponent<CarAiRotation>().ExitTurn = true;
                }
            }
            return piece;
        });
    }

    // An AI car as the Resources prefabs hold it: CarAi on a solid body, its CheckPLayer trigger ahead.
    static GameObject AiCar(string name)
    {
        return Engine.Prefab(() =>
        {
            var car = Obj(name, null, Vector3.zero);
            car.tag = "Car";
            // OtherCar's box is 1.8 x 1.4 x 4.2, the same as the player's; the trucks get 2.5 x 3
            // x 10.
            Box(car, name == "OtherCar" ? new Vector3(1.8f, 1.4f, 4.2f) : new Vector3(2.5f, 3f, 10f), false);
            car.AddComponent<Rigidbody>();
            car.AddComponent<CarAi>();
            // The 8-long trigger centred 6 ahead spans z 2 to 10 for OtherCar, just inside its
            // nose at 2.1. Centred 9 ahead, it spans 5 to 13 for a truck, starting at the truck's
            // nose.
            var check = Obj("CheckPLayer", car, new Vector3(0, 0, name == "OtherCar" ? 6f : 9f));
            Box(check, new Vector3(1.5f, 1f, 8f), true);
            check.AddComponent<CheckAI>();
            return car;
        });
    }

    /// <summary>
    /// The canvas and UserUI come first, because CarManager, Playerpoints and the event scripts
    /// take their children. The car comes before _Events and _RoadManager, which take references to
    /// it.
    /// </summary>
    static void Build()
    {
        var canvas = Obj("Canvas", null, Vector3.zero);
        Obj("STARTENGINEMESSAGE", canvas, Vector3.zero);
        Hidden("Gas", canvas);
        Label("Text", Hidden("CrashAccident", canvas));
        Label("Text", Hidden("OikoExitCheckHighWay", canvas));
        Hidden("DiodiaCrash", canvas);
        Hidden("DiodiaCrash-Pre", canvas);
        var ui = canvas.AddComponent<MyUIController>();
        ui.WarningImage = Hidden("WarningImage", canvas);
        ui.SecondWindow = Hidden("SecondWindow", canvas);
        var userUI = Obj("UserUI", canvas, Vector3.zero);
        Label("SpeedLimit", userUI);
        var fuelImage = Obj("Fuel", userUI, Vector3.zero).AddComponent<Image>();
        var final = Hidden("FinalScreen", canvas);

        // The MainCamera tag matters: Camera.main in this engine returns only an active, enabled
        // Camera with that tag.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().gameObject.AddComponent<AudioListener>();
        new GameObject("Sky Dome").AddComponent<TOD_Sky>();

        // The Player tag is how Program.Report finds this car's CarManager.
        var car = Obj("Kooper", null, Vector3.zero);
        car.tag = "Player";
        Box(car, new Vector3(1.8f, 1.4f, 4.2f), false);
        var body = car.AddComponent<Rigidbody>();
        // DashBoard sits on its own object and reads this Rigidbody's speed, turned into km/h by
        // the factor 3.6.
        new GameObject("DashBoard").AddComponent<DashBoard>().car = body;
        var drivetrain = car.AddComponent<Drivetrain>();
        var axles = car.AddComponent<Axles>();
        // Only the front wheels are set, and Axles steers from these two alone.
        axles.frontAxle.leftWheel = Obj("WheelFL", car, new Vector3(-0.8f, 0, 1.3f)).AddComponent<Wheel>();
        axles.frontAxle.rightWheel = Obj("WheelFR", car, new Vector3(0.8f, 0, 1.3f)).AddComponent<Wheel>();
        var tank = car.AddComponent<FuelTank>();
        car.AddComponent<AxisCarController>();
        car.AddComponent<CarDamage>();
        // The FrontCar trigger sits at z = 2.2, just past the body's front at 2.1.
        var front = Obj("FrontCar", car, new Vector3(0, 0, 2.2f));
        front.tag = "FrontCar";
        Box(front, new Vector3(1.5f, 1f, 0.5f), true);
        // The 20-long safety zone, centred 14 ahead, covers z 4 to 24 in front of the car.
        var safe = Obj("CheckRoadDistanceSafety", car, new Vector3(0, 0, 14f));
        Box(safe, new Vector3(2.5f, 2f, 20f), true);
        // Asking for material gives this renderer its own copy, so the translucent green touches
        // no other renderer.
        safe.AddComponent<MeshRenderer>().material.color = new Color(0, 1, 0, 0.4f);
        safe.AddComponent<SafeDistance>();
        var manager = car.AddComponent<CarManager>();
        manager.MyTank = tank;
        manager.FuelBar = fuelImage;
        manager.SafeAreaObject = Obj("SafeArea", car, new Vector3(0, 0, 2));
        manager.LeftFlash = Hidden("LeftFlash", car);
        manager.RightFlash = Hidden("RightFlash", car);
        manager.Consumption = Label("Consumption", userUI);
        manager.WarningImage = ui.WarningImage;
        manager.DangerousDriveMessage = Hidden("DangerousDrive", canvas);
        manager.MaxDistanceDriveBack = 30f;
        manager.Multi = 100f;
        manager.SpeedLimit = 100f;
        // The starting lane Neutral matches SpawnPoint below, which stands on the fourth lane's x;
        // that lane is Neutral only on an entrance piece's right part.
        manager.MyLane = LanesScript.Lane.Neutral;
        var truck = Obj("SC Truck", null, Vector3.zero);
        truck.SetActive(false);

        // Program finds this object by the name _Events to read Playerpoints.
        var events = new GameObject("_Events");
        var points = events.AddComponent<Playerpoints>();
        points.textpoints = Label("Points", userUI);
        points.EventHolder = Obj("EventHolder", userUI, Vector3.zero);
        points.EventAuto = Engine.Prefab(() =>
        {
            var item = Obj("EventAuto", null, Vector3.zero);
            item.AddComponent<Image>();
            // Text is added before Number because Program.Report reads the Text on the first child
            // of each EventHolder item.
            Label("Text", item);
            Label("Number", item);
            return item;
        });
        points.Events = new Text[5];
        for (int i = 0; i < points.Events.Length; i++) points.Events[i] = Label("Event" + i, userUI);
        points.TimeText = Label("TimeText", userUI);
        points.UserUI = userUI;
        points.FinalScreen = final;
        points.CorrectHolder = Obj("CorrectHolder", final, Vector3.zero);
        points.WrongHolder = Obj("WrongHolder", final, Vector3.zero);
        points.PointsFinal = Label("PointsFinal", final);
        points.FinalPOints = Label("FinalPoints", final);
        points.PlusPOints = Label("PlusPoints", final);
        points.MinuslPOints = Label("MinusPoints", final);
        points.FinalTextPrefab = Engine.Prefab(() =>
        {
            var item = Obj("FinalText", null, Vector3.zero);
            item.AddComponent<Image>();
            Label("Text", item);
            return item;
        });
        events.AddComponent<StartEngine>().CarAudio = car.AddComponent<AudioSource>();
        var rain = events.AddComponent<EnableRain>();
        rain.Rain = Obj("Rain", null, Vector3.zero);
        rain.Thunder = Obj("Thunder", null, Vector3.zero);
        var lights = events.AddComponent<LightsController>();
        lights.LightsObject = Obj("Lights", car, Vector3.zero);
        lights.LightObj = Obj("LightIcon", userUI, Vector3.zero);
        lights.ErrorWindow = Hidden("LightsError", canvas);
        lights.StartClosedLights = true;
        var error = events.AddComponent<EngineError>();
        error.EngineErrorIcon = Obj("EngineErrorIcon", car, Vector3.zero);
        error.EngineErrorIconUI = Obj("EngineErrorIconUI", userUI, Vector3.zero);
        error.UIENDGAME = Obj("EngineChoice", canvas, Vector3.zero);
        error.EngineErrorIconUIFatal = Obj("EngineFatal", canvas, Vector3.zero);
        error.TimeToShow = -1;
        var belt = events.AddComponent<SeatBelt>();
        belt.SeatBeltIcon = Obj("SeatBeltIcon", userUI, Vector3.zero);
        belt.WindowErroSeat = Obj("SeatBeltError", canvas, Vector3.zero);
        events.AddComponent<AirCondition>().AirC = Obj("AirC", userUI, Vector3.zero);
        var view = events.AddComponent<HideView>();
        view.bASEhiDE = Obj("HideBase", canvas, Vector3.zero);
        view.LeftArrow = Hidden("LeftArrow", canvas);
        view.RightArrow = Hidden("RightArrow", canvas);
        view.BackArrow = Hidden("BackArrow", canvas);
        events.AddComponent<CrashPlayer>().PlayerIsCrashedWindow = Hidden("CrashWindow", canvas);
        events.AddComponent<LinesAndFrontControllerSound>();

        var roads = new GameObject("_RoadManager").AddComponent<RoadManager>();
        roads.SelectedTypeOfRoad = RoadManager.TypeOfRoads.Αυτοκινητοδρομος;
        roads.SelectedSeminar = RoadManager.MainSeminars.ΑυτοκινητοδρομοςΑμυντικα;
        // These are six piece prefabs: the curves turn NextPart 15 degrees either way, and STROFI,
        // EmergencyStop and Tolls are bare marker children.
        roads.StraightHighway = Piece("StraightHighway", 0f, false, null);
        roads.LeftHighWay = Piece("LeftHighWay", -15f, false, "STROFI");
        roads.RightHighWay = Piece("RightHighWay", 15f, false, "STROFI");
        roads.HighwayEntrance = Piece("HighwayEntrance", 0f, true, null);
        roads.HighWayEmergencyStop = Piece("HighWayEmergencyStop", 0f, false, "EmergencyStop");
        roads.HighWayTolls = Piece("HighWayTolls", 0f, false, "Tolls");
        roads.CustomParts = new[] { roads.HighwayEntrance };
        roads.CustomPartsInt.Add("1");
        roads.CustomEvents = new int[0];
        roads.CustomEventsCall = new string[0];
        roads.CustomEventsCallStatus = new bool[0];
        roads.Car = car;
        roads.tRUCK = truck;
        // SpawnPoint stands at x = LaneX[3] = 12.5, y = 0.35, z = PieceLength + 10 = 110.
        roads.SpawnPoint = Obj("SpawnPoint", null, new Vector3(LaneX[3], 0.35f, PieceLength + 10f));
    }
}
