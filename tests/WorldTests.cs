using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static HighwayScene;

public class WorldTests
{
    static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }
    static void Run(float s, float dt = 0.1f) { Engine.Run(s, dt); }
    static GameObject Car() { return GameObject.Find("Kooper"); }
    static void Level(System.Action build) { Engine.Reset(); Engine.AddLevel(9, "T", build); Engine.Load(9); }
    static Animation Anim(GameObject go, params string[] clips)
    {
        var a = go.AddComponent<Animation>();
        foreach (var c in clips) a.AddState(c);
        return a;
    }

    static void Chained(List<GameObject> r)
    {
        Assert.Equal(26, r.Count);
        for (int i = 1; i < 26; i++)
        {
            var n = r[i - 1].transform.Find("NextPart");
            Assert.True(n.position == r[i].transform.position && n.rotation == r[i].transform.rotation);
        }
    }

    [Fact]
    public void HighwayChainsItsPiecesAndRecyclesTheOldestWhenTheCarGoesOn()
    {
        Random.InitState(1);
        HighwayScene.Start();
        Engine.Step(0.02f);
        var r = RoadManager.MyRoad.Roads;
        Chained(r);
        Assert.NotNull(r[1].transform.Find("RightPart/NeutralLane"));
        Assert.Contains(r, p => p.transform.eulerAngles.y > 0);
        var old = r.Take(3).ToList();
        Car().transform.position = r[11].transform.TransformPoint(V(5.5f, 0.35f, 50));
        Run(0.1f);
        Assert.All(old, p => Assert.False(p));
        Assert.Equal(new[] { "4", "29" }, new[] { r[0].name, r[25].name });
        Chained(r);
    }

    [Fact]
    public void LanesSpawnResourceCarsOfTheirLanesKindTurnedRoundOnTheLeft()
    {
        Random.InitState(2);
        HighwayScene.Start();
        Run(1.2f, 0.05f);
        var cars = Object.FindObjectsOfType(typeof(CarAi)).Cast<CarAi>().ToList();
        Assert.NotEmpty(cars);
        foreach (var c in cars)
        {
            var lane = c.CurrentLane.GetComponent<LanesScript>();
            Assert.Equal(lane.MyLane, c.CarLane);
            Assert.True(c.name == "OtherCar(Clone)" || c.CarLane != LanesScript.Lane.Lane1 && (c.name == "OtherCarTruck(Clone)" || c.CarLane == LanesScript.Lane.Lane3), c.name);
            Assert.Equal(lane.transform.parent.name == "LeftPart" ? 180 : 0, Vector3.Angle(c.transform.forward, lane.transform.forward), 1);
        }
    }

    [Fact]
    public void AiCarsKeepTheirLaneSpeedStopBehindTheCarTurnAndGoWithTheirRoad()
    {
        Random.InitState(1);
        HighwayScene.Start();
        Engine.Step(0.02f);
        var r = RoadManager.MyRoad.Roads;
        CarAi Ai(string n, int piece, float x, float z, float turn = 0)
        {
            var t = r[piece].transform;
            return ((GameObject)Object.Instantiate(Resources.Load(n), t.TransformPoint(V(x, 0.35f, z)), t.rotation * Quaternion.Euler(0, turn, 0))).GetComponent<CarAi>();
        }
        var cars = new[] { Ai("OtherCar", 1, 2, 20), Ai("OtherCar", 1, 5.5f, 20), Ai("OtherCarTruck", 1, 9, 20), Ai("OtherCar", 13, 5.5f, 85), Ai("OtherCar", 14, -5.5f, 10, 180) };
        Car().transform.position = V(5.5f, 0.35f, 150);
        Run(1.2f, 0.05f);
        Assert.Equal(new[] { 30f, 0f, 15f, 24f, 24f }, cars.Select(c => c.curSpeed));
        Assert.InRange(cars[1].transform.position.z, 130, 146);
        Assert.Equal(0, Quaternion.Angle(cars[3].transform.rotation, r[14].transform.rotation), 1);
        Assert.Equal(180, Quaternion.Angle(cars[4].transform.rotation, r[13].transform.rotation), 1);
        Car().transform.position = r[11].transform.TransformPoint(V(5.5f, 0.35f, 50));
        Run(0.7f, 0.05f);
        Assert.Equal(new[] { false, false, false, true, true }, cars.Select(c => (bool)c));
    }

    static EDTrafficLight Ed(Vector3 p, EDTrafficLight.StartStage start)
    {
        var e = Obj("Light", null, p).AddComponent<EDTrafficLight>();
        e.LightGreen1 = Obj("G", e.gameObject, Vector3.zero);
        e.LightOrange1 = Obj("O", e.gameObject, Vector3.zero);
        e.LightRed1 = Obj("R", e.gameObject, Vector3.zero);
        e.LightGreenPedestrian1 = Obj("PG", e.gameObject, Vector3.zero);
        e.LightRedPedestrian1 = Obj("PR", e.gameObject, Vector3.zero);
        e.ColliderCars = Obj("CarCollider", e.gameObject, Vector3.zero);
        Box(e.ColliderCars, V(8, 2, 1), true).enabled = false;
        e.TimeStayGreen = 1;
        e.TimeStayRed = 3;
        e.StartStageEnum = start;
        return e;
    }

    static string Lights(EDTrafficLight e)
    {
        return e.CurStage + ":" + string.Concat(new[] { e.LightGreen1, e.LightOrange1, e.LightRed1, e.LightGreenPedestrian1, e.LightRedPedestrian1 }.Select(l => l.activeSelf ? 1 : 0))
            + (e.ColliderCars.GetComponent<Collider>().enabled ? "+" : "-");
    }

    [Fact]
    public void TrafficLightsCycleTheWalkerCrossesOnTheirGreenAndACarOnTheCrossingCostsTwoOnce()
    {
        HighwayScene.Start();
        var ed = Ed(V(50, 0, 0), EDTrafficLight.StartStage.On);
        var tl = Obj("TrafficLight", null, V(30, 0, 0)).AddComponent<TrafficSystemTrafficLight>();
        tl.transform.rotation = Quaternion.Euler(0, 180, 0);
        tl.m_greenDuration = tl.m_yellowDuration = 1;
        tl.m_redDuration = 3;
        var cross = Obj("Crossing", tl.gameObject, Vector3.zero);
        Box(cross, V(6, 2, 6), true);
        var p = cross.AddComponent<PedestrianLight>();
        p.TrafficLight = tl;
        p.Man = Obj("Man", null, V(40, 0, 0));
        p.PointA = Obj("A", null, V(40, 0, 0));
        p.PointB = Obj("B", null, V(42, 0, 0));
        p.RedLight = Obj("Red", null, Vector3.zero);
        p.GreenLight = Obj("Green", null, Vector3.zero);
        Run(0.5f);
        Assert.Equal("Green:10001-", Lights(ed));
        Assert.True(p.RedLight.activeSelf && !p.GreenLight.activeSelf);
        Run(1.4f);
        Random.InitState(6);
        Run(0.3f);
        Assert.True(p.GreenLight.activeSelf && !p.RedLight.activeSelf);
        Assert.Equal("Orange:01001-", Lights(ed));
        Run(2.3f);
        Assert.Equal(V(42, 0, 0), p.Man.transform.position);
        Run(1);
        tl.transform.position = Car().transform.position;
        Run(1);
        Assert.Equal("Red:00110+", Lights(ed));
        Run(2);
        Assert.Equal("Green:10001-", Lights(ed));
        Assert.Equal(V(42, 0, 0), p.Man.transform.position);
        Assert.Single(GameObject.Find("_Events").GetComponent<Playerpoints>().MinusTexts, t => t.StartsWith("ΕΙΣΑΙ ΠΑΝΩ ΣΕ ΔΙΑΒΑΣΗ"));
    }

    [Fact]
    public void CityCarsComeFromTheSpawnerWaitAtTheRedAndAreCleared()
    {
        GameObject player = null, still = null, temp = null;
        Level(() =>
        {
            player = Obj("Player", null, V(20, 0, 0));
            player.tag = "Player";
            Obj("Spawn", null, Vector3.zero).tag = "SpawnPointCar";
            var car = Obj("Car", null, Vector3.zero);
            car.tag = "Car";
            Box(car, V(2, 1.5f, 4), true);
            car.AddComponent<Rigidbody>().isKinematic = true;
            car.AddComponent<CarAiCity>().SpeedCar = 10;
            car.SetActive(false);
            var s = Obj("Spawner", null, Vector3.zero).AddComponent<SpawnCarCustomCity>();
            s.CarsToSpawn = new[] { car };
            s.SpawnTimeFrom = s.SpawnTimeT = 0.5f;
            s.MaxNumberOfCars = 1;
            s.EnableSpawn = true;
            Ed(V(0, 0, 50), EDTrafficLight.StartStage.Off);
            var zone = Obj("Zone", null, V(0, 0, 30));
            Box(zone, V(10, 4, 66), true);
            zone.AddComponent<DestroyCarsCity>();
            zone.AddComponent<DestroyAllAiCars>();
            still = Obj("Still", null, V(20, 0, 0));
            still.AddComponent<Rigidbody>();
            var d = still.AddComponent<DestroyByDistance>();
            d.ReachDistance = 5;
            temp = Obj("Temp", null, Vector3.zero);
            temp.AddComponent<DestroyAfterTime>().TimeToDestroy = 1;
        });
        Run(1.2f);
        Assert.False(temp);
        var first = GameObject.FindWithTag("Car");
        Run(5);
        Assert.True(first.GetComponent<CarAiCity>().StopMovement);
        Assert.InRange(first.transform.position.z, 45, 48);
        player.transform.position = V(100, 0, 0);
        Run(3.5f);
        Assert.False(first);
        Assert.False(still);
        var cars = GameObject.FindGameObjectsWithTag("Car");
        Assert.Single(cars);
        GameObject.Find("Zone").SendMessage("DestroyCars");
        Run(0.1f);
        Assert.False(cars[0]);
    }

    [Fact]
    public void CurveCarsWaitAtTheRedLightThenSteerOnAndPeopleWalkTheSameCurves()
    {
        laneC lane = null;
        pedestrianLane ped = null;
        Random.InitState(3);
        Level(() =>
        {
            var pts = new[] { V(0, 0, 0), V(0, 0, 30), V(30, 0, 60) }.Select(p => Obj("W", null, p).transform).ToArray();
            var empty = Engine.Prefab(() => Obj("Empty", null, Vector3.zero));
            var go = Obj("Lanes", null, Vector3.zero);
            lane = go.AddComponent<laneC>();
            lane.emptyPrefab = lane.midPrefab = empty;
            lane.wp = new[] { 0, 1 }.Select(i => new Waypoints(pts[i], null, null, pts[i + 1], -1, -1)).ToArray();
            ped = go.AddComponent<pedestrianLane>();
            ped.emptyPrefab = ped.midPrefab = empty;
            ped.HumanPrefab = empty;
            ped.wp = new[] { 0, 1 }.Select(i => new Waypoints(pts[i], null, null, pts[i + 1], i, i + 1)).ToArray();
            ped.roadCrossingIndicator = pts[0];
            ped.crossTime = 1e9f;
            var d = go.AddComponent<DistributeCarsPeople>();
            d.laneScript = lane;
            d.noOfCars = 1;
            d.noOfPeoplePerLane = 3;
            d.carPrefab = Engine.Prefab(() =>
            {
                var c = Obj("AiCar", null, Vector3.zero);
                Box(c, V(1.8f, 1.4f, 4), false);
                c.AddComponent<Rigidbody>();
                c.AddComponent<wheelAI>().wheel = new[] { 0, 1, 2, 3 }.Select(i => Obj("Wheel", c, Vector3.zero).AddComponent<WheelCollider>()).ToArray();
                return c;
            });
            var light = Obj("Light", null, V(0, 0, 30));
            var t = light.AddComponent<trafficLightControl>();
            t.lightTime = new[] { 5f, 5f, 5f };
            t.lightObjects = new[] { 0, 1, 2 }.Select(i => Obj("Lamp", light, Vector3.zero).transform).ToArray();
            Box(Obj("Stop", light, V(0, 0.75f, -5)), V(6, 1.5f, 10), true);
        });
        wheelAI w = null;
        float brake = 0;
        var humans = new Vector3[3];
        // The engine's wheels: motor less brake torque speeds the body up, the front wheels turn it.
        void Drive(float s)
        {
            for (float t = 0; t < s; t += 0.05f)
            {
                w = (wheelAI)Object.FindObjectOfType(typeof(wheelAI));
                if (w)
                {
                    var b = w.GetComponent<Rigidbody>();
                    float v = Mathf.Max(0, b.velocity.magnitude + (w.wheel[2].motorTorque - w.wheel[2].brakeTorque) * 0.01f);
                    w.transform.Rotate(0, w.wheel[0].steerAngle * v * 0.02f, 0);
                    b.velocity = w.transform.forward * v;
                    brake = Mathf.Max(brake, w.wheel[2].brakeTorque);
                }
                Engine.Step(0.05f);
            }
        }
        Drive(0.5f);
        for (int i = 0; i < 3; i++) humans[i] = ped.transform.GetChild(i).position;
        Drive(4);
        Assert.Equal(0, w.currentWay);
        Assert.Equal(2 * w.maxTorque, brake);
        Assert.InRange(w.transform.position.z, 20, 25);
        Drive(4);
        Assert.Equal(1, w.currentWay);
        Assert.True(Enumerable.Range(0, 101).Min(k => Vector3.Distance(lane.cb[1].GetPosition(k / 100f), w.transform.position - V(0, 2, 0))) < 2);
        for (int i = 0; i < 2; i++) Assert.True(lane.cb[i].midPoint1 == ped.cb[i].midPoint1 && lane.cb[i].midPoint2 == ped.cb[i].midPoint2);
        for (int i = 0; i < 3; i++)
        {
            var h = ped.transform.GetChild(i).position;
            Assert.InRange(Vector3.Distance(h, humans[i]), 0.01f, 2);
            Assert.True(ped.cb.Min(c => Enumerable.Range(0, 101).Min(k => Vector3.Distance(c.GetPosition(k / 100f), h))) < 3);
        }
    }

    [Fact]
    public void WalkerTurnsBackDogFleesThePlayerAndTheGateStartsItsAnimation()
    {
        GameObject player = null, dog = null, man = null, door = null;
        Level(() =>
        {
            player = Obj("Player", null, V(0, 0, -50));
            player.tag = "Player";
            Box(player, V(2, 2, 4), false);
            player.AddComponent<Rigidbody>().isKinematic = true;
            man = Obj("Man", null, V(20, 0, 0));
            Anim(man, "Idle", "Walk");
            man.AddComponent<WalkingMan>().MaxDistance = 3;
            dog = Obj("Dog", null, Vector3.zero);
            Anim(dog, "Idled", "Walk", "Run");
            var d = dog.AddComponent<DogController>();
            d.DistanceToRun = 5;
            d.DistanceToWalk = 20;
            d.RunSpeed = 4;
            d.MoveSpeed = 1;
            var gate = Obj("Gate", null, V(0, 0, -30));
            Box(gate, V(4, 2, 2), true);
            door = Obj("Door", null, Vector3.zero);
            Anim(door, "Open");
            gate.AddComponent<EnableAnimation>().AnimationHolder = door;
        });
        string Play(GameObject g) { return g.GetComponent<Animation>().playing; }
        Run(3.2f, 0.05f);
        Assert.Equal(new[] { "Idle", "Idled", null }, new[] { Play(man), Play(dog), Play(door) });
        Assert.InRange(man.transform.position.z, 3, 3.1f);
        player.transform.position = V(0, 0, -30);
        Run(2.2f, 0.05f);
        Assert.Equal(new[] { "Walk", "Idled", "Open" }, new[] { Play(man), Play(dog), Play(door) });
        Assert.Equal(180, Vector3.Angle(man.transform.forward, Vector3.forward), 2);
        player.transform.position = V(0, 0, -10);
        Run(1, 0.05f);
        Assert.Equal("Walk", Play(dog));
        Assert.Equal(-1, dog.transform.position.x, 1);
        player.transform.position = V(-1, 0, -2);
        Run(0.5f, 0.05f);
        Assert.Equal("Run", Play(dog));
        Assert.Equal(-3, dog.transform.position.x, 1);
    }

    [Fact]
    public void CameraKeysEnableOneCameraAndCarTwoGetsItsCameraAndListener()
    {
        HighwayScene.Start();
        var car = Car();
        car.GetComponent<CarManager>().enabled = car.GetComponent<Drivetrain>().enabled = false;
        Camera Cam(bool on)
        {
            var c = Obj("Cam", null, Vector3.zero).AddComponent<Camera>();
            c.enabled = c.gameObject.AddComponent<AudioListener>().enabled = on;
            return c;
        }
        string On(params Behaviour[] b) { return string.Concat(b.Select(x => x.enabled ? 1 : 0)); }
        var sel = Obj("Selector", null, Vector3.zero);
        var sw = sel.AddComponent<CamSwitcher>();
        sw.MenuCam = Cam(true);
        sw.CarCam1 = Cam(false);
        sw.CarCam2 = Cam(false);
        var cs = sel.AddComponent<CarSelector>();
        cs.Car2 = car;
        cs.Car2Dashboard = Obj("Dash", null, Vector3.zero);
        cs.Car2Dashboard.SetActive(false);
        cs.Canvas = GameObject.Find("Canvas");
        var sc = sel.AddComponent<SelectCamera>();
        sc.cam = new[] { Cam(true), Cam(true), Cam(true) };
        var map = Obj("Map", null, V(0, 50, 0));
        map.AddComponent<FollowCarPosMap>();
        Engine.Step(0.1f);
        Assert.Equal("100", On(sc.cam));
        Assert.Equal(car.transform.position + V(0, 49.65f, 0), map.transform.position);
        Engine.Press(KeyCode.Alpha3);
        Engine.Step(0.1f);
        Assert.Equal("001", On(sc.cam));
        Engine.Press(KeyCode.Alpha2);
        Engine.Step(0.1f);
        Assert.Equal("010", On(sc.cam));
        var cams = new[] { sw.MenuCam, sw.CarCam1, sw.CarCam2 };
        Assert.Equal("001001", On(cams) + On(cams.Select(c => c.GetComponent<AudioListener>()).ToArray()));
        Assert.True(car.GetComponent<CarManager>().enabled && car.GetComponent<Drivetrain>().enabled && cs.Car2Dashboard.activeSelf);
    }

    [Fact]
    public void EffectsStopAndRemoveParticlesBlinkSpawnAndBuildTheirParts()
    {
        GameObject fx = null, bl = null, dec = null, h = null, rd = null, cog = null, dust = null;
        Level(() =>
        {
            Obj("Sun", null, Vector3.zero).AddComponent<Light>().color = new Color(0.5f, 1, 1);
            Box(Obj("Ground", null, Vector3.zero), V(50, 1, 50), false);
            fx = Obj("Fx", null, V(0, 5, 0));
            fx.AddComponent<ParticleSystem>();
            fx.AddComponent<CFX_AutoStopLoopedEffect>().effectDuration = 0.8f;
            fx.AddComponent<CFX_AutoDestructShuriken>();
            fx.AddComponent<CFX_Demo_Translate>();
            bl = Obj("Bl", null, Vector3.zero);
            bl.AddComponent<blinkers>();
            Obj("Blinker", bl, Vector3.zero);
            Obj("Lamp", bl, Vector3.zero);
            dec = Obj("Decals", null, Vector3.zero);
            dec.AddComponent<DS_Decals>();
            dec.AddComponent<DS_SkinnedDecals>();
            var s = Obj("Spawner", null, Vector3.zero).AddComponent<SpawnObjects>();
            s.ObjectToSpawn = Engine.Prefab(() => Obj("Spawned", null, Vector3.zero));
            s.Interval = 0.2f;
            s.NumObjects = 2.5f;
            h = Obj("H", null, V(0, 9, 0));
            h.AddComponent<SetHeightUpdate>().SetHeight = 2;
            rd = Obj("Rd", null, V(3, 5, 3));
            rd.AddComponent<RaycastDown>();
            cog = Obj("Cog", null, V(0, 9, 0));
            cog.AddComponent<Rigidbody>();
            cog.AddComponent<CenterOfGravity>().Cog = V(0, -1, 0);
            dust = Obj("Dust", null, V(0, 9, 0));
            dust.AddComponent<MeshRenderer>();
            dust.AddComponent<DustElement>();
        });
        Run(0.6f, 0.05f);
        Assert.Equal("01", string.Concat(bl.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf ? 1 : 0)));
        Assert.Equal(3, Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "Spawned(Clone)"));
        Assert.Equal(new[] { 2f, 0.5f }, new[] { h.transform.position.y, rd.transform.position.y });
        Assert.Equal(V(0, -1, 0), cog.GetComponent<Rigidbody>().centerOfMass);
        Assert.Equal(new Color(0.25f, 0.5f, 0.5f, 1), dust.GetComponent<Renderer>().material.GetColor("_TintColor"));
        Assert.NotNull(dec.GetComponentInChildren<DS_DecalsMeshRenderer>());
        Assert.NotNull(dec.GetComponentInChildren<DS_SkinnedDecalsMeshRenderer>());
        Assert.True(fx.GetComponent<ParticleSystem>().isPlaying);
        Run(0.35f, 0.05f);
        Assert.False(fx.GetComponent<ParticleSystem>().isPlaying || fx.GetComponent<CFX_Demo_Translate>().enabled);
        Run(0.2f, 0.05f);
        Assert.False(fx);
    }
}
