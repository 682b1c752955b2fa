/*
 * World-behaviour tests that build scenes either from the highway setup or from a custom level 9
 * made in a callback. Each test then moves the player or objects by hand and steps the engine,
 * checking roads, traffic, lights, walkers, cameras and effects. Short helpers create objects,
 * advance time and turn lists of flags into 1/0 strings so that a whole set of states can be
 * compared in one assertion. `Level` resets the engine before each build, so objects from earlier
 * tests do not carry over into the custom scenes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static HighwayScene;
using static LanesScript;

public class WorldTests
{
    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
    static GameObject O(string n, GameObject p = null, Vector3 at = default(Vector3)) { return Obj(n, p, at); }
    static void Run(float s, float dt = 0.1f) { Engine.Run(s, dt); }
    static GameObject Car() { return GameObject.Find("Kooper"); }
    static void Level(System.Action build) { Engine.Reset(); Engine.AddLevel(9, "T", build); Engine.Load(9); }
    static void Anim(GameObject go, params string[] clips) { var a = go.AddComponent<Animation>(); foreach (var c in clips) a.AddState(c); }
    static string Play(GameObject go) { return go.GetComponent<Animation>().playing; }
    /// <summary>
    /// Maps each flag to a digit, so true, false, true becomes "101".
    /// </summary>
    static string On(IEnumerable<bool> b) { return string.Concat(b.Select(x => x ? 1 : 0)); }

    /// <summary>
    /// Requires 26 pieces in which each piece's "NextPart" child has exactly the position and
    /// rotation of the following piece.
    /// </summary>
    static void Chained(List<GameObject> r)
    {
        Assert.Equal(26, r.Count);
        for (int i = 1; i < 26; i++)
            Assert.True(r[i - 1].transform.Find("NextPart").position == r[i].transform.position && r[i - 1].transform.Find("NextPart").rotation == r[i].transform.rotation);
    }

    [Fact]
    public void HighwayChainsPiecesAndRecyclesTheOldest()
    {
        // A fixed seed makes the random road layout and spawns the same on every run.
        Random.InitState(1);
        HighwayScene.Start();
        Engine.Step(0.02f);
        var r = RoadManager.MyRoad.Roads;
        Chained(r);
        Assert.NotNull(r[1].transform.Find("RightPart/NeutralLane"));
        Assert.Contains(r, p => p.transform.eulerAngles.y > 0);
        var old = r.Take(3).ToList();
        // The car is placed 50 units into piece 11 in the right-hand lanes. After 0.1 s the three
        // oldest pieces must be destroyed, and the list must run from the piece named 4 to the one
        // named 29 while staying chained.
        Car().transform.position = r[11].transform.TransformPoint(V(5.5f, 0.35f, 50));
        Run(0.1f);
        Assert.All(old, p => Assert.False(p));
        Assert.Equal("4-29", r[0].name + "-" + r[25].name);
        Chained(r);
    }

    [Fact]
    public void LanesSpawnTheirKindOfCarsTurnedRoundOnTheLeft()
    {
        Random.InitState(2);
        HighwayScene.Start();
        Run(0.05f, 0.05f);
        // Turning every piece 90° after the first step makes the facing check below depend on each
        // piece's own forward and not on the world axes.
        foreach (var p in RoadManager.MyRoad.Roads) p.transform.Rotate(0, 90, 0);
        Run(1.15f, 0.05f);
        var cars = Object.FindObjectsOfType(typeof(CarAi)).Cast<CarAi>().ToList();
        Assert.NotEmpty(cars);
        foreach (var c in cars)
        {
            var lane = c.CurrentLane.GetComponent<LanesScript>();
            Assert.Equal(lane.MyLane, c.CarLane);
            // Plain cars may use any lane and trucks any lane except Lane1. Any other spawned kind
            // may only use Lane3.
            Assert.True(c.name == "OtherCar(Clone)" || c.CarLane != Lane.Lane1 && (c.name == "OtherCarTruck(Clone)" || c.CarLane == Lane.Lane3));
            // Cars in a "LeftPart" lane must face against the road piece, within 1°, and be marked
            // as opposite traffic.
            Assert.Equal(lane.transform.parent.name == "LeftPart" ? 180 : 0, Vector3.Angle(c.transform.forward, lane.transform.parent.parent.forward), 1);
            Assert.Equal(lane.transform.parent.name == "LeftPart", c.Opposide);
        }
    }

    [Fact]
    public void AiCarsKeepLaneSpeedStopBehindTurnAndGoWithTheirRoad()
    {
        Random.InitState(1);
        HighwayScene.Start();
        Engine.Step(0.02f);
        var r = RoadManager.MyRoad.Roads;
        // Instantiates a Resources prefab at a local point of a road piece, turned by `turn`
        // degrees relative to that piece.
        CarAi Ai(int piece, float x, float z, float turn = 0, string n = "OtherCar")
        {
            var t = r[piece].transform;
            return ((GameObject)Object.Instantiate(Resources.Load(n), t.TransformPoint(V(x, 0.35f, z)), t.rotation * Quaternion.Euler(0, turn, 0))).GetComponent<CarAi>();
        }
        // Cars are placed as follows: three side by side on piece 1 (the truck at x 9), one late
        // on piece 13, and one on piece 14's left side facing back.
        var cars = new[] { Ai(1, 2, 20), Ai(1, 5.5f, 20), Ai(1, 9, 20, 0, "OtherCarTruck"), Ai(13, 5.5f, 85), Ai(14, -5.5f, 10, 180) };
        Car().transform.position = V(5.5f, 0.35f, 150);
        Run(1.2f, 0.05f);
        // The expected speeds are 30, 0 and 15 for the piece-1 cars, with the middle one blocked,
        // and 24 for the two cars that cross pieces.
        Assert.Equal(new[] { 30f, 0f, 15f, 24f, 24f }, cars.Select(c => c.curSpeed));
        // The middle car stops between 4 and 20 units short of the player at z 150 in the same
        // lane.
        Assert.InRange(cars[1].transform.position.z, 130, 146);
        // Crossing a piece boundary is expected to turn each car with the new piece, or exactly
        // against it for the opposite-direction car.
        Assert.Equal(0, Quaternion.Angle(cars[3].transform.rotation, r[14].transform.rotation), 1);
        Assert.Equal(180, Quaternion.Angle(cars[4].transform.rotation, r[13].transform.rotation), 1);
        // Moving the player to piece 11 recycles piece 1, as in the first test. Only the two cars
        // that left it survive, which gives "00011".
        Car().transform.position = r[11].transform.TransformPoint(V(5.5f, 0.35f, 50));
        Run(0.7f, 0.05f);
        Assert.Equal("00011", On(cars.Select(c => (bool)c)));
    }

    /// <summary>
    /// Builds a light with car and pedestrian lamps and a car trigger that starts disabled. It
    /// stays green for 1 s and red for 3 s.
    /// </summary>
    static EDTrafficLight Ed(Vector3 at, EDTrafficLight.StartStage start)
    {
        var go = O("Light", null, at);
        var e = go.AddComponent<EDTrafficLight>();
        e.LightGreen1 = O("G", go); e.LightOrange1 = O("O", go); e.LightRed1 = O("R", go);
        e.LightGreenPedestrian1 = O("PG", go); e.LightRedPedestrian1 = O("PR", go);
        e.ColliderCars = O("CarCollider", go);
        Box(e.ColliderCars, V(8, 2, 1), true).enabled = false;
        e.TimeStayGreen = 1; e.TimeStayRed = 3; e.StartStageEnum = start;
        return e;
    }

    /// <summary>
    /// Returns the stage name followed by six digits: green, orange, red, pedestrian green,
    /// pedestrian red and the car trigger.
    /// </summary>
    static string Lights(EDTrafficLight e)
    {
        return e.CurStage + On(new[] { e.LightGreen1, e.LightOrange1, e.LightRed1, e.LightGreenPedestrian1, e.LightRedPedestrian1 }.Select(l => l.activeSelf)
            .Append(e.ColliderCars.GetComponent<Collider>().enabled));
    }

    [Fact]
    public void LightsCycleWalkerCrossesAndACarOnTheCrossingCostsTwoOnce()
    {
        HighwayScene.Start();
        var ed = Ed(V(50, 0, 0), EDTrafficLight.StartStage.On);
        var tl = O("TrafficLight", null, V(30, 0, 0)).AddComponent<TrafficSystemTrafficLight>();
        tl.transform.Rotate(0, 180, 0);
        tl.m_greenDuration = tl.m_yellowDuration = 1; tl.m_redDuration = 3;
        var p = O("Crossing", tl.gameObject).AddComponent<PedestrianLight>();
        Box(p.gameObject, V(6, 2, 6), true);
        p.TrafficLight = tl;
        p.Man = O("Man", null, V(40, 0, 0)); p.PointA = O("A", null, V(40, 0, 0)); p.PointB = O("B", null, V(42, 0, 0));
        p.RedLight = O("Red"); p.GreenLight = O("Green");
        // The three digits are pedestrian red, pedestrian green, and whether the man has reached
        // PointB.
        string Walk() { return On(new[] { p.RedLight.activeSelf, p.GreenLight.activeSelf, p.Man.transform.position == p.PointB.transform.position }); }
        Run(0.5f);
        // At 0.5 s the car lamp is green, pedestrians see red and the trigger is off. The walker
        // stays at A.
        Assert.Equal("Green100010" + "100", Lights(ed) + Walk());
        Run(1.4f);
        Random.InitState(6);
        Run(0.3f);
        // At 2.2 s the car lamp is orange, pedestrians get green and the man has started but not
        // arrived. By 4.5 s he is at B.
        Assert.Equal("Orange010010" + "010", Lights(ed) + Walk());
        Run(2.3f);
        Assert.Equal("011", Walk());
        Run(1);
        // The crossing trigger is a child of the traffic light, so moving the light onto the
        // player car puts the car inside the crossing.
        tl.transform.position = Car().transform.position;
        Run(1);
        // Red shows pedestrian green and enables the car trigger.
        Assert.Equal("Red001101", Lights(ed));
        Run(2);
        Assert.Equal("Green100010" + "011", Lights(ed) + Walk());
        // The car stays in the crossing across several frames, yet exactly one minus text
        // mentioning the crossing may be recorded.
        Assert.Single(GameObject.Find("_Events").GetComponent<Playerpoints>().MinusTexts, t => t.Contains("ΔΙΑΒΑΣΗ"));
    }

    [Fact]
    public void CityCarsSpawnWaitAtTheRedAndAreCleared()
    {
        GameObject player = null, still = null, temp = null;
        Level(() =>
        {
            (player = O("Player", null, V(20, 0, 0))).tag = "Player";
            O("Spawn").tag = "SpawnPointCar";
            var car = O("Car");
            Box(car, V(2, 1.5f, 4), true).tag = "Car";
            car.AddComponent<Rigidbody>().isKinematic = true;
            car.AddComponent<CarAiCity>().SpeedCar = 10;
            car.SetActive(false);
            var s = O("Spawner").AddComponent<SpawnCarCustomCity>();
            s.CarsToSpawn = new[] { car };
            // Equal bounds give a fixed 0.5 s spawn interval, and at most one car exists at a
            // time.
            s.SpawnTimeFrom = s.SpawnTimeT = 0.5f; s.MaxNumberOfCars = 1; s.EnableSpawn = true;
            Ed(V(0, 0, 50), EDTrafficLight.StartStage.Off);
            // The zone spans about z -3 to 63, which covers the spawned cars' path and the red
            // light at z 50.
            var zone = Box(O("Zone", null, V(0, 0, 30)), V(10, 4, 66), true).gameObject;
            zone.AddComponent<DestroyCarsCity>(); zone.AddComponent<DestroyAllAiCars>();
            still = O("Still", null, V(20, 0, 0));
            // The player starts at this object's spot, so it stays only while the player is within
            // 5 units.
            still.AddComponent<Rigidbody>(); still.AddComponent<DestroyByDistance>().ReachDistance = 5;
            (temp = O("Temp")).AddComponent<DestroyAfterTime>().TimeToDestroy = 1;
        });
        Run(1.2f);
        Assert.False(temp);
        var first = GameObject.FindWithTag("Car");
        Run(5);
        Assert.True(first.GetComponent<CarAiCity>().StopMovement);
        // The light starts Off, and the first car must stop 2 to 5 units before it.
        Assert.InRange(first.transform.position.z, 45, 48);
        player.transform.position = V(100, 0, 0);
        Run(3.5f);
        // Once the player is 80 units away, both the waiting car and the distance-bound object
        // must be gone, and the spawner must refill to its single car.
        Assert.False(first || still);
        var cars = GameObject.FindGameObjectsWithTag("Car");
        Assert.Single(cars);
        // "DestroyCars" sent to the zone must remove the remaining car.
        GameObject.Find("Zone").SendMessage("DestroyCars");
        Run(0.1f);
        Assert.False(cars[0]);
    }

    [Fact]
    public void CurveCarsWaitAtTheRedThenSteerOnAndPeopleWalkTheCurves()
    {
        laneC lane = null; pedestrianLane ped = null;
        Random.InitState(3);
        Level(() =>
        {
            var pts = new[] { V(0, 0, 0), V(0, 0, 30), V(30, 0, 60), V(30, 0, 66) }.Select(p => O("W", null, p).transform).ToArray();
            var empty = Engine.Prefab(() => O("Empty"));
            var go = O("Lanes");
            lane = go.AddComponent<laneC>();
            lane.emptyPrefab = lane.midPrefab = empty;
            // Car waypoints link each point to the next with -1 indices. Pedestrian waypoints use
            // the indices i and i + 1, so the lanes form three curve segments.
            lane.wp = new[] { 0, 1, 2 }.Select(i => new Waypoints(pts[i], null, null, pts[i + 1], -1, -1)).ToArray();
            ped = go.AddComponent<pedestrianLane>();
            ped.emptyPrefab = ped.midPrefab = ped.HumanPrefab = empty;
            ped.wp = new[] { 0, 1, 2 }.Select(i => new Waypoints(pts[i], null, null, pts[i + 1], i, i + 1)).ToArray();
            ped.roadCrossingIndicator = pts[0];
            // A very large crossTime is set for the pedestrians.
            ped.crossTime = 1e9f;
            var d = go.AddComponent<DistributeCarsPeople>();
            d.laneScript = lane; d.noOfCars = 1; d.noOfPeoplePerLane = 3;
            d.carPrefab = Engine.Prefab(() =>
            {
                var c = Box(O("AiCar"), V(1.8f, 1.4f, 4), false).gameObject;
                c.AddComponent<Rigidbody>().mass = 10;
                c.AddComponent<wheelAI>().wheel = new[] { 0, 1, 2, 3 }.Select(i => O("Wheel", c).AddComponent<WheelCollider>()).ToArray();
                return c;
            });
            var t = O("Light", null, V(0, 0, 30)).AddComponent<trafficLightControl>();
            t.lightTime = new[] { 5f, 5f, 5f };
            t.lightObjects = new[] { 0, 1, 2 }.Select(i => O("Lamp", t.gameObject).transform).ToArray();
            // The stop trigger sits 5 units before the light at z 30, spanning roughly z 20 to 30.
            // The light's three phases last 5 s each.
            Box(O("Stop", t.gameObject, V(0, 0.75f, -5)), V(6, 1.5f, 10), true);
        });
        // Drive steps in 0.05 s frames. It records every brake torque on wheel 2 and sets `back`
        // if the car's curve parameter ever decreases within one segment.
        wheelAI w = null; var brakes = new HashSet<float>(); int way = -1; float pl = 0; bool back = false;
        void Drive(float s)
        {
            for (float t = 0; t < s; t += 0.05f, Engine.Step(0.05f))
                if (w = (wheelAI)Object.FindObjectOfType(typeof(wheelAI)))
                {
                    brakes.Add(w.wheel[2].brakeTorque);
                    back |= w.currentWay == way && w.parameterL < pl;
                    way = w.currentWay; pl = w.parameterL;
                }
        }
        // Distance from a point to the nearest of the curves, each sampled at 101 evenly spaced
        // parameters from 0 to 1.
        float Off(CubicBezier[] cs, Vector3 at) { return cs.Min(c => Enumerable.Range(0, 101).Min(k => Vector3.Distance(c.GetPosition(k / 100f), at))); }
        Drive(0.5f);
        var humans = ped.transform.Cast<Transform>().Select(h => h.position).ToList();
        Drive(4);
        // By 4.5 s the car waits on segment 0 inside the stop area, and has braked at twice its
        // maxTorque.
        Assert.Equal(0, w.currentWay);
        Assert.Equal(2 * w.maxTorque, brakes.Max());
        Assert.InRange(w.transform.position.z, 20, 25);
        Drive(4);
        // By 8.5 s it has moved on to segment 1. Along the way it has braked at 10 and never moved
        // backwards. It also stays within 2 units of a curve, measured 2 below its position.
        Assert.Equal(1, w.currentWay);
        Assert.Contains(10, brakes);
        Assert.InRange(Off(lane.cb, w.transform.position - V(0, 2, 0)), 0, 2);
        Assert.False(back);
        // Car and pedestrian curves built from the same points must share both mid points.
        for (int i = 0; i < 3; i++) Assert.True(lane.cb[i].midPoint1 == ped.cb[i].midPoint1 && lane.cb[i].midPoint2 == ped.cb[i].midPoint2);
        for (int i = 0; i < 3; i++)
        {
            var h = ped.transform.GetChild(i).position;
            // Each person must have moved a little (0.01 to 2 units) since 0.5 s and must stay
            // within 3 units of the walking curves.
            Assert.InRange(Vector3.Distance(h, humans[i]), 0.01f, 2);
            Assert.InRange(Off(ped.cb, h), 0, 3);
        }
        // Switching to double lanes 3 wide must make the car change `laneSide` between 1 and 8
        // times in 25 s.
        foreach (var p in lane.wp) { p.doubleLane = true; p.laneWidth = 3; }
        int flips = 0;
        for (float side = w.laneSide, t = 0; t < 25; t += 0.05f, Engine.Step(0.05f))
            if (w.laneSide != side) { flips++; side = w.laneSide; }
        Assert.InRange(flips, 1, 8);
    }

    [Fact]
    public void WalkerTurnsBackDogFleesAndGateStartsAnimation()
    {
        GameObject player = null, dog = null, man = null, door = null;
        Level(() =>
        {
            player = O("Player", null, V(0, 0, -50));
            Box(player, V(2, 2, 4), false).tag = "Player";
            player.AddComponent<Rigidbody>().isKinematic = true;
            Anim(man = O("Man", null, V(20, 0, 0)), "Idle", "Walk");
            man.AddComponent<WalkingMan>().MaxDistance = 3;
            Anim(dog = O("Dog"), "Idled", "Walk", "Run");
            var d = dog.AddComponent<DogController>();
            d.DistanceToRun = 5; d.DistanceToWalk = 20; d.RunSpeed = 4; d.MoveSpeed = 1;
            Anim(door = O("Door"), "Open");
            Box(O("Gate", null, V(0, 0, -30)), V(4, 2, 2), true).gameObject.AddComponent<EnableAnimation>().AnimationHolder = door;
        });
        // Returns the man's, dog's and door's playing clips, followed by the dog's x rounded to a
        // whole unit.
        string Seen() { return Play(man) + Play(dog) + Play(door) + dog.transform.position.x.ToString("0"); }
        Run(3.2f, 0.05f);
        Assert.Equal("IdleIdled0", Seen());
        // With MaxDistance 3 the man walks out to about z 3 and then idles.
        Assert.InRange(man.transform.position.z, 3, 3.1f);
        // Entering the gate's trigger plays the door's Open clip. At the same time the man walks
        // back, facing -z.
        player.transform.position = V(0, 0, -30);
        Run(2.2f, 0.05f);
        Assert.Equal("WalkIdledOpen0", Seen());
        Assert.Equal(180, Vector3.Angle(man.transform.forward, Vector3.forward), 2);
        player.transform.position = V(0, 0, -10);
        Run(1, 0.05f);
        // At 10 units the dog is between its run (5) and walk (20) distances, so it walks away at
        // speed 1 and reaches x -1 after 1 s.
        Assert.Equal("IdleWalkOpen-1", Seen());
        player.transform.position = V(-1, 0, -2);
        Run(0.5f, 0.05f);
        // About 2.2 units away, the dog runs at speed 4 and moves a further 2 units in 0.5 s.
        Assert.Equal("IdleRunOpen-3", Seen());
        Run(1.5f, 0.05f);
        Assert.Equal(0, Vector3.Angle(man.transform.forward, Vector3.forward), 2);
    }

    [Fact]
    public void CameraKeysAndCarTwoEnableTheirCameraAndListener()
    {
        HighwayScene.Start();
        var car = Car();
        // The car's driving components are turned off so that the camera-2 switch can be seen
        // turning them back on.
        car.GetComponent<CarManager>().enabled = car.GetComponent<Drivetrain>().enabled = false;
        Camera Cam(bool on) { var c = O("Cam").AddComponent<Camera>(); c.enabled = c.gameObject.AddComponent<AudioListener>().enabled = on; return c; }
        var sel = O("Selector");
        var sw = sel.AddComponent<CamSwitcher>();
        sw.MenuCam = Cam(true); sw.CarCam1 = Cam(false); sw.CarCam2 = Cam(false);
        var cs = sel.AddComponent<CarSelector>();
        cs.Car2 = car; cs.Canvas = GameObject.Find("Canvas");
        (cs.Car2Dashboard = O("Dash")).SetActive(false);
        var sc = sel.AddComponent<SelectCamera>();
        sc.cam = new[] { Cam(true), Cam(true), Cam(true) };
        var truck = O("Truck");
        truck.transform.Rotate(0, 90, 0);
        // The first selectable camera is placed under a truck turned 90°. The test later expects
        // its local rotation to return to identity.
        sc.cam[0].transform.SetParent(truck.transform, false);
        sc.IsTruck = true;
        var map = O("Map", null, V(0, 50, 0)).AddComponent<FollowCarPosMap>();
        string Cams() { return On(sc.cam.Select(c => c.enabled)); }
        Engine.Step(0.1f);
        Assert.Equal("100", Cams());
        // The map must stay 49.65 above the car's position.
        Assert.Equal(car.transform.position + V(0, 49.65f, 0), map.transform.position);
        // Key 3 must leave only the third camera on, and key 2 only the second.
        foreach (var (k, on) in new[] { (KeyCode.Alpha3, "001"), (KeyCode.Alpha2, "010") }) { Engine.Press(k); Engine.Step(0.1f); Assert.Equal(on, Cams()); }
        var cams = new[] { sw.MenuCam, sw.CarCam1, sw.CarCam2 };
        // After key 2, the switcher must leave only CarCam2 and its listener on. It must also
        // re-enable the car and show its dashboard.
        Assert.Equal("001001", On(cams.Select(c => c.enabled).Concat(cams.Select(c => c.GetComponent<AudioListener>().enabled))));
        Assert.True(car.GetComponent<CarManager>().enabled && car.GetComponent<Drivetrain>().enabled && cs.Car2Dashboard.activeSelf);
        Engine.Run(1.1f, 0.1f);
        Assert.True(sc.cam[0].transform.localRotation == Quaternion.identity);
    }

    [Fact]
    public void EffectsStopRemoveBlinkSpawnAndBuildTheirParts()
    {
        GameObject fx = null, bl = null, dec = null, h = null, rd = null, cog = null, dust = null;
        Level(() =>
        {
            O("Sun").AddComponent<Light>().color = new Color(0.5f, 1, 1);
            Box(O("Ground"), V(50, 1, 50), false);
            fx = O("Fx");
            fx.AddComponent<ParticleSystem>(); fx.AddComponent<CFX_AutoDestructShuriken>(); fx.AddComponent<CFX_Demo_Translate>();
            fx.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 0.8f;
            (bl = O("Bl")).AddComponent<blinkers>();
            O("Blinker", bl); O("Lamp", bl);
            (dec = O("Decals")).AddComponent<DS_Decals>();
            dec.AddComponent<DS_SkinnedDecals>();
            var s = O("Spawner").AddComponent<SpawnObjects>();
            s.ObjectToSpawn = Engine.Prefab(() => O("Spawned"));
            // With a 0.2 s interval and NumObjects 2.5, three spawns are expected by 0.6 s.
            s.Interval = 0.2f; s.NumObjects = 2.5f;
            (h = O("H", null, V(0, 9, 0))).AddComponent<SetHeightUpdate>().SetHeight = 2;
            (rd = O("Rd", null, V(3, 5, 3))).AddComponent<RaycastDown>();
            (cog = O("Cog")).AddComponent<Rigidbody>();
            cog.AddComponent<CenterOfGravity>().Cog = V(0, -1, 0);
            (dust = O("Dust")).AddComponent<MeshRenderer>();
            dust.AddComponent<DustElement>();
            var wheel = O("Wheel").AddComponent<AutoRotationWheels>();
            wheel.Xaxis = wheel.Yaxis = wheel.Zaxis = true;
        });
        Engine.Step(0.05f);
        // One 0.05 s frame must rotate the wheel to (3, 10, 10) on the three enabled axes.
        Assert.True(GameObject.Find("Wheel").transform.localEulerAngles == V(3, 10, 10));
        Run(0.55f, 0.05f);
        Assert.Equal("01", On(bl.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf)));
        Assert.Equal(3, Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "Spawned(Clone)"));
        // Expected heights: SetHeight pins H at 2, and the downward raycast lands Rd at 0.5 on the
        // 1-unit-thick ground.
        Assert.Equal(new[] { 2f, 0.5f }, new[] { h.transform.position.y, rd.transform.position.y });
        Assert.Equal(V(0, -1, 0), cog.GetComponent<Rigidbody>().centerOfMass);
        // Dust tint is expected to be half the sun colour (0.5, 1, 1), that is (0.25, 0.5, 0.5),
        // with alpha 1.
        Assert.Equal(new Color(0.25f, 0.5f, 0.5f, 1), dust.GetComponent<Renderer>().material.GetColor("_TintColor"));
        Assert.Equal(2, dec.GetComponentsInChildren<DS_DecalsMeshRenderer>().Length + dec.GetComponentsInChildren<DS_SkinnedDecalsMeshRenderer>().Length);
        Assert.True(fx.GetComponent<ParticleSystem>().isPlaying);
        Run(0.35f, 0.05f);
        // By 0.95 s the looped effect must have stopped and its translation must be disabled. By
        // 1.15 s the whole object must be destroyed.
        Assert.False(fx.GetComponent<ParticleSystem>().isPlaying || fx.GetComponent<CFX_Demo_Translate>().enabled);
        Run(0.2f, 0.05f);
        Assert.False(fx);
    }
}
