using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using L = LanesScript.Lane;

public class CarTests
{
    static CarManager Car => GameObject.FindWithTag("Player").GetComponent<CarManager>();
    static Playerpoints P => GameObject.Find("_Events").GetComponent<Playerpoints>();
    static T Ev<T>() => GameObject.Find("_Events").GetComponent<T>();
    static GameObject Ui(string n) => GameObject.Find("Canvas").transform.Find(n).gameObject;
    static int N => P.EventHolder.transform.childCount;
    /// <summary>
    /// Entries are read in child order, each with its text on the Text of its first child; skipping
    /// the first n leaves just the entries added after N was taken.
    /// </summary>
    static string[] Since(int n) => P.EventHolder.transform.Cast<Transform>().Skip(n).Select(t => t.GetChild(0).GetComponent<Text>().text).ToArray();
    /// <summary>
    /// Counts exact matches over every entry, so a message added twice counts 2, and any change to
    /// a script's text breaks the match.
    /// </summary>
    static int Count(string text) => Since(0).Count(t => t == text);

    /// <summary>
    /// The seed is set after Start, so draws made during Start are not fixed by it; later draws
    /// repeat from run to run, which the expected 130 in SpeedLimitSignsSetTheLimit rests on.
    /// </summary>
    static void Begin() { HighwayScene.Start(); Random.InitState(3); }
    /// <summary>
    /// Each press costs one 0.02 s step, so the scripts see the key in that frame, and every Key
    /// call also moves time on by 0.02 s.
    /// </summary>
    static void Key(KeyCode k) { Engine.Press(k); Engine.Step(0.02f); }
    static void Drive(float s, float v = 1, float h = 0) { Engine.SetAxis("Vertical", v); Engine.SetAxis("Horizontal", h); Engine.Run(s); }
    /// <summary>
    /// Moves the car to x, z at height 0.35, facing y degrees about the vertical axis, then steps
    /// once so scripts and colliders react to the new spot before the test asserts.
    /// </summary>
    static void Put(float x, float z, float y = 0)
    {
        Car.transform.position = new Vector3(x, 0.35f, z);
        Car.transform.eulerAngles = new Vector3(0, y, 0);
        Engine.Step(0.02f);
    }
    /// <summary>
    /// Puts a named object at x 12.5 and the given z with a 4 by 2 by length box; callers may add
    /// the script under test or set a tag on it.
    /// </summary>
    static GameObject Trigger(string name, float z, float length)
    {
        var go = HighwayScene.Obj(name, null, new Vector3(12.5f, 0, z));
        HighwayScene.Box(go, new Vector3(4, 2, length), true);
        return go;
    }

    [Fact]
    public void EngineKeyTSwitchesControllerAudioAndDashboard()
    {
        Begin();
        var engine = Ev<StartEngine>();
        // The dashboard material is set before the first T so its colour can be followed: white
        // once the engine starts, black once it stops.
        var dash = engine.TruchMaterialDashBoard = new Material();
        Drive(1);
        // A second of full throttle leaves the speed at 0 until T starts the engine; after T the
        // same drive must go above 5.
        Assert.Equal(0, Car.speed);
        Key(KeyCode.T);
        Assert.False(engine.STARTENGINEMESSAGE.activeSelf);
        Assert.True(engine.CarControl.enabled);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(Color.white, dash.color);
        Drive(1);
        Assert.True(Car.speed > 5);
        Key(KeyCode.T);
        Assert.False(engine.CarControl.enabled);
        Assert.True(AudioListener.pause);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(Color.black, dash.color);
    }

    static readonly Color Green = new Color(0, 1, 0), Orange = new Color(1, 0.5f, 0), Red = new Color(1, 0, 0);

    [Fact]
    public void FuelDrainsWithSpeedTurnsTheBarOrangeThenRedAndAnEmptyTankEndsTheDrive()
    {
        Begin();
        // A tank of 5 with Multi at 1000 makes the fuel run out within the loop's 500 steps of
        // 0.02 s.
        Car.MyTank._tankCapacity = 5;
        Car.Multi = 1000;
        Key(KeyCode.T);
        Engine.SetAxis("Vertical", 1);
        var seen = new System.Collections.Generic.List<Color>();
        // The loop ends as soon as timeScale drops to 0; seen keeps each bar colour at its first
        // appearance, so the assert checks both the colours and their order.
        for (int i = 0; i < 500 && Time.timeScale > 0; i++)
        {
            Engine.Step(0.02f);
            if (!seen.Contains(Car.FuelBar.color)) seen.Add(Car.FuelBar.color);
        }
        Assert.Equal(new[] { Green, Orange, Red }, seen);
        Assert.EndsWith("lt/h", Car.Consumption.text);
        // A further second after the stop must not add the entry again: it is counted once in all.
        Engine.Run(1);
        Assert.Equal(1, Count("ΜΗ ΟΙΚΟΛΟΓΙΚΗ ΟΔΗΓΗΣΗ -50"));
        Assert.True(Ui("Gas").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>
    /// share is the fuel as a fraction of the tank: 0.4 gives green, 0.39 and 0.2 give orange, and
    /// 0.19 gives red, so the colour changes between 0.39 and 0.4 and between 0.19 and 0.2.
    /// </summary>
    [Theory]
    [InlineData(0.4f, 0f, 1f, 0f)]
    [InlineData(0.39f, 1f, 0.5f, 0f)]
    [InlineData(0.2f, 1f, 0.5f, 0f)]
    [InlineData(0.19f, 1f, 0f, 0f)]
    public void FuelColourThresholds(float share, float r, float g, float b)
    {
        Begin();
        Car.Multi = 0;
        Engine.Step(0.02f);
        Car.MyTank._currentFuel = share * Car.MyTank._tankCapacity;
        Key(KeyCode.T);
        Engine.Run(1.1f);
        // Assert.Equal goes through Color.Equals, which is exact per channel rather than the
        // tolerant ==, so the script must set these values exactly.
        Assert.Equal(new Color(r, g, b), Car.FuelBar.color);
    }

    [Fact]
    public void FillFuelRefuelsAStoppedCarUntilItMoves()
    {
        Begin();
        // The fuel zone sits at z 110; the standing car must go from 10 to 12.5 within 2.1 s, to
        // three decimals, and lose fuel again once it drives.
        Trigger("FillFuel", 110, 60).AddComponent<FillFuel>();
        Engine.Step(0.02f);
        Car.MyTank._currentFuel = 10;
        Engine.Run(2.1f);
        Assert.Equal(12.5f, Car.MyTank._currentFuel, 3);
        Key(KeyCode.T);
        Drive(1);
        float fuel = Car.MyTank._currentFuel;
        Drive(2);
        Assert.True(Car.MyTank._currentFuel < fuel);
    }

    [Fact]
    public void FlashersBlinkEveryDelayTimeAndHazardsBlinkBoth()
    {
        Begin();
        Engine.Step(0.02f);
        var left = Car.LeftFlash; var right = Car.RightFlash;
        // Z starts the left flasher. It must be lit 0.27 s after the press, dark at 0.77 s and lit
        // again at 1.27 s, so it flips every half second while the right one stays dark.
        Key(KeyCode.Z);
        Engine.Run(0.25f);
        Assert.True(left.activeSelf);
        Engine.Run(0.5f);
        Assert.False(left.activeSelf);
        Engine.Run(0.5f);
        Assert.True(left.activeSelf && !right.activeSelf);
        Key(KeyCode.Z);
        Engine.Run(0.6f);
        Assert.False(left.activeSelf);
        // X lights both flashers at once, and they blink together with the same half-second
        // rhythm; a second X leaves both dark.
        Key(KeyCode.X);
        Engine.Run(0.25f);
        Assert.True(left.activeSelf && right.activeSelf);
        Engine.Run(0.5f);
        Assert.False(left.activeSelf || right.activeSelf);
        Engine.Run(0.5f);
        Assert.True(left.activeSelf && right.activeSelf);
        Key(KeyCode.X);
        Engine.Run(1.1f);
        Assert.False(left.activeSelf || right.activeSelf);
    }

    [Fact]
    public void HazardsCostAbove20AndStandingStillWithoutThemCosts()
    {
        Begin();
        // Standing for 9.1 s without hazards gives that entry twice. With X on and the engine
        // started, 10 s of driving adds no more of it and gives the hazards-while-driving entry
        // twice.
        Engine.Run(9.1f);
        Assert.Equal(2, Count("ΔΕΝ ΕΝΕΡΓΟΠΟΙΗΣΑΤΕ ΤΑ ΦΩΤΑ ΕΚΤΑΤΗΣ ΑΝΑΓΚΗΣ -2"));
        Key(KeyCode.X);
        Key(KeyCode.T);
        Drive(10);
        Assert.Equal(2, Count("ΔΕΝ ΕΝΕΡΓΟΠΟΙΗΣΑΤΕ ΤΑ ΦΩΤΑ ΕΚΤΑΤΗΣ ΑΝΑΓΚΗΣ -2"));
        Assert.Equal(2, Count("ΟΔΗΓΗΣΗ ΜΕ ΑΝΑΜΜΕΝΑ ALARM -2"));
    }

    [Fact]
    public void GearsShiftWithinTheRatiosOnlyAfterTheDelay()
    {
        Begin();
        Engine.Step(0.02f);
        var d = Car.GetComponent<Drivetrain>();
        // The first E reaches gear 3. A press 0.62 s later is refused, and one 1.44 s after the
        // shift is taken, so the shift delay is over 0.62 s and at most the 0.82 s spacing of the
        // later presses.
        Key(KeyCode.E);
        Assert.Equal(3, d.gear);
        Engine.Run(0.6f);
        Key(KeyCode.E);
        Assert.Equal(3, d.gear);
        Engine.Run(0.8f);
        Key(KeyCode.E);
        Assert.Equal(4, d.gear);
        // Further presses stop at the last index of gearRatios going up and at 0 going down.
        for (int i = 0; i < 6; i++) { Engine.Run(0.8f); Key(KeyCode.E); }
        Assert.Equal(d.gearRatios.Length - 1, d.gear);
        for (int i = 0; i < 9; i++) { Engine.Run(0.8f); Key(KeyCode.Q); }
        Assert.Equal(0, d.gear);
        // ChangeAutomatic toggles between automatic and shifter; in automatic, Q leaves gear 0 as
        // it is.
        Car.SendMessage("ChangeAutomatic");
        Assert.True(d.automatic && !d.shifter);
        Engine.Run(0.8f);
        Key(KeyCode.Q);
        Assert.Equal(0, d.gear);
        Car.SendMessage("ChangeAutomatic");
        Assert.True(d.shifter && !d.automatic);
    }

    /// <summary>
    /// Thirteen seconds at full throttle break a limit of 30 three times and keep a limit of 100
    /// once; the second assert checks that no entry of the other kind appears.
    /// </summary>
    [Theory]
    [InlineData(30f, "ΠΑΡΑΒΙΑΣΗ ΟΡΙΟΥ ΤΑΧΥΤΗΤΑΣ -2", 3)]
    [InlineData(100f, "ΕΝΤΟΣ ΟΡΙΟΥ ΤΑΧΥΤΗΤΑΣ +3", 1)]
    public void SpeedLimitScoresOverAndWithin(float limit, string text, int count)
    {
        Begin();
        Car.SpeedLimit = limit;
        Key(KeyCode.T);
        // The dashboard shows the limit as limit.ToString(), "30" or "100", once the engine has
        // started.
        Assert.Equal(limit.ToString(), GameObject.Find("SpeedLimit").GetComponent<Text>().text);
        Drive(13);
        Assert.Equal(count, Count(text));
        Assert.Equal(count, Since(0).Count(t => t.StartsWith("ΠΑΡΑΒΙΑΣΗ ΟΡΙΟΥ") || t.StartsWith("ΕΝΤΟΣ ΟΡΙΟΥ")));
    }

    [Fact]
    public void SpeedLimitSignsSetTheLimit()
    {
        Begin();
        var tex = new[] { new Texture(), new Texture(), new Texture(), new Texture() };
        // The fixed sign, turned 180 degrees, sets 80 during the first 4 s. The random sign
        // further on sets 130 with the seed from Begin and shows texture RandomnUMBER on its Sign
        // renderer.
        var fixedSign = Trigger("Limit80", 125, 2).AddComponent<ChangeSpeedLimit>();
        fixedSign.transform.eulerAngles = new Vector3(0, 180, 0);
        fixedSign.newSpeedLimit = 80;
        var random = Trigger("LimitRandom", 150, 2).AddComponent<ChangeSpeedLimit>();
        random.RandomN = true;
        random.SpeedTex = tex;
        random.Sign = HighwayScene.Obj("Sign", random.gameObject, Vector3.zero);
        random.Sign.AddComponent<MeshRenderer>();
        var text = GameObject.Find("SpeedLimit").GetComponent<Text>();
        Key(KeyCode.T);
        Drive(4);
        Assert.Equal("80", text.text);
        Drive(3);
        Assert.Equal("130", text.text);
        Assert.Same(tex[random.RandomnUMBER], random.Sign.GetComponent<Renderer>().material.mainTexture);
    }

    const string Right = "ΑΛΛΑΓΗ ΣΕ ΔΕΞΙΑ ΛΩΡΙΔΑ ΧΩΡIΣ ΦΛΑΣ -1", Left = "ΑΛΛΑΓΗ ΣΕ ΑΡΙΣΤΕΡΗ ΛΩΡΙΔΑ ΧΩΡIΣ ΦΛΑΣ -1";

    [Fact]
    public void LaneTriggersSetTheLaneAndGoingWrong()
    {
        Begin();
        Engine.Step(0.02f);
        Key(KeyCode.Z);
        Key(KeyCode.T);
        // With Z on, steering left then right must end in Lane3, with the +5 entry once and no
        // Left entry.
        Drive(2);
        Drive(1.5f, 1, -0.5f);
        Drive(1.5f, 1, 0.5f);
        Assert.Equal(L.Lane3, Car.MyLane);
        Assert.Equal(1, Count("ΑΣΦΑΛΗΣ ΕΙΣOΔΟΣ ΣΤΟΝ ΑΥΤΟΚΙΝΗΤΟΔΡΟΜΟ +5"));
        Assert.Equal(0, Count(Left));
        Assert.False(Car.GoingWrong);
        // Facing 180 degrees at x 5.5 means Lane2 and GoingWrong; turning to 10 degrees at x 2
        // clears GoingWrong.
        Put(5.5f, 250, 180);
        Assert.Equal(L.Lane2, Car.MyLane);
        Assert.True(Car.GoingWrong);
        Put(2, 250, 10);
        Assert.False(Car.GoingWrong);
    }

    /// <summary>
    /// A move to a larger x scores Right unless C was pressed, and a move to a smaller x scores
    /// Left unless Z was. Z does not excuse a move to a larger x, and leaving x 12.5 at z 150 adds
    /// a second entry.
    /// </summary>
    [Theory]
    [InlineData(12.5f, 150, 9f, null, new[] { Left, "ΜΗ ΑΣΦΑΛΗΣ ΕΙΣOΔΟΣ ΣΤΟΝ ΑΥΤΟΚΙΝΗΤΟΔΡΟΜΟ -8" })]
    [InlineData(2f, 250, 5.5f, null, new[] { Right })]
    [InlineData(2f, 250, 5.5f, KeyCode.C, new string[0])]
    [InlineData(5.5f, 250, 2f, null, new[] { Left })]
    [InlineData(5.5f, 250, 2f, KeyCode.Z, new string[0])]
    [InlineData(9f, 250, 12.5f, KeyCode.Z, new[] { Right })]
    public void LaneChangesScoreTheMatchingFlasher(float from, float z, float to, KeyCode? key, string[] texts)
    {
        Begin();
        Engine.Step(0.02f);
        Put(from, z);
        // N is read after the first Put, so only the entries caused by the key and the second Put
        // are compared, in order.
        int n = N;
        if (key.HasValue) Key(key.Value);
        Put(to, z);
        Assert.Equal(texts, Since(n));
    }

    /// <summary>
    /// At x 2, one entry comes within 5.1 s. At x 12.5, two come within 12.1 s, none with an engine
    /// fault, and the other entry appears when the EmergencyLane script under object 3 is set to
    /// Ereisma. A car named SC Truck pays at x 5.5 but not at x 9.
    /// </summary>
    [Theory]
    [InlineData(2f, null, 5.1f, "Η ΑΡΙΣΤΕΡΗ ΛΩΡΙΔΑ ΣΤΟΝ ΑΥΤΟΚΙΝΙΤΟΔΡΟΜΟ ΕΙΝΑΙ ΜΟΝΟ ΓΙΑ ΠΡΟΣΠΕΡΑΣΗ -2", 1)]
    [InlineData(12.5f, null, 12.1f, "ΚΥΚΛΟΦΟΡΙΑ ΣΤΗ Λ.Ε.Α -3", 2)]
    [InlineData(12.5f, "fault", 12.1f, "ΚΥΚΛΟΦΟΡΙΑ ΣΤΗ Λ.Ε.Α -3", 0)]
    [InlineData(12.5f, "shoulder", 12.1f, "ΟΔΗΓΗΣΗ ΣΤΟ ΕΡΕΙΣΜΑ -2", 2)]
    [InlineData(5.5f, "SC Truck", 4.1f, "ΚΥΚΛΟΦΟΡΙΑ ΣΕ ΛΑΘΟΣ ΛΩΡΙΔΑ -1", 2)]
    [InlineData(9f, "SC Truck", 4.1f, "ΚΥΚΛΟΦΟΡΙΑ ΣΕ ΛΑΘΟΣ ΛΩΡΙΔΑ -1", 0)]
    public void StayingInALaneCosts(float x, string setup, float seconds, string text, int count)
    {
        Begin();
        Engine.Step(0.02f);
        if (setup == "fault") Ev<EngineError>().ErrorEngine();
        if (setup == "shoulder") GameObject.Find("3").transform.Find("RightPart/EmergencyLane").GetComponent<LanesScript>().MyLane = L.Ereisma;
        if (setup == "SC Truck") Car.name = setup;
        Put(x, 250);
        Engine.Run(seconds);
        Assert.Equal(count, Count(text));
    }

    [Fact]
    public void RainWithoutLightsCostsUntilTheLightsGoOn()
    {
        Begin();
        var rain = Ev<EnableRain>();
        rain.EnableAfterTime = true;
        // Rain is set to start 2 s in. 8.1 s without lights gives the rain entry twice, and 6 s
        // more after L add none.
        rain.TimeToStart = 2;
        Engine.Run(8.1f);
        Assert.True(rain.Rain.activeSelf);
        Assert.Equal(2, Count("ΟΔΗΓΗΣΗ ΜΕ ΒΡΟΧΗ ΧΩΡΙΣ ΦΩΤΑ -2"));
        Key(KeyCode.L);
        Engine.Run(6);
        Assert.Equal(2, Count("ΟΔΗΓΗΣΗ ΜΕ ΒΡΟΧΗ ΧΩΡΙΣ ΦΩΤΑ -2"));
    }

    [Fact]
    public void DrivingBackTooFarFreezesTimeAndWarnsOnce()
    {
        Begin();
        // Two Q presses 0.82 s apart, past the shift delay, come before the engine starts. The
        // warning must appear between 4 and 7 s of driving, with the car still below z 80.
        Key(KeyCode.Q);
        Engine.Run(0.8f);
        Key(KeyCode.Q);
        Key(KeyCode.T);
        Drive(4);
        Assert.False(Car.DangerousDriveMessage.activeSelf);
        Drive(3);
        Assert.True(Car.DangerousDriveMessage.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Car.transform.position.z < 80);
        // Once the warning is dismissed and time restored, another second of driving must not show
        // it again.
        Car.DangerousDriveMessage.SetActive(false);
        Time.timeScale = 1;
        Drive(1);
        Assert.False(Car.DangerousDriveMessage.activeSelf);
    }

    [Fact]
    public void EngineLeftRunningWhileStoppedCosts()
    {
        Begin();
        Key(KeyCode.T);
        // With the engine running and the car still, 6.1 s gives the entry twice; after T stops
        // the engine, 6 s more add none.
        Engine.Run(6.1f);
        Assert.Equal(2, Count("ΜΗ ΚΛΕΙΣΙΜΟ ΜΗΧΑΝΗΣ -2"));
        Key(KeyCode.T);
        Engine.Run(6);
        Assert.Equal(2, Count("ΜΗ ΚΛΕΙΣΙΜΟ ΜΗΧΑΝΗΣ -2"));
    }

    [Fact]
    public void SafeAreaStretchesToTheStoppingDistance()
    {
        Begin();
        Key(KeyCode.T);
        Drive(3);
        // Speed is in km/h, so v = speed / 3.6, and the stopping distance is v²/(2·0.66·9.81) plus
        // 1.5·v. At 36 km/h, v = 10, and 100 / 12.95 ≈ 7.72 plus 15 gives 22.72, so the area is
        // 22.72 long and centred at 2 + 11.36 = 13.36.
        float v = Car.speed / 3.6f, total = v * v / (2 * 0.66f * 9.81f) + 1.5f * v;
        var area = Car.SafeAreaObject.transform;
        Assert.True(area.gameObject.activeSelf);
        Assert.Equal(total, area.localScale.z, 3);
        Assert.Equal(2 + total / 2, area.localPosition.z, 3);
        // Four seconds with the vertical axis at -1 must hide the area.
        Drive(4, -1);
        Assert.False(area.gameObject.activeSelf);
    }

    /// <summary>
    /// Steering left at -0.5 after a second of driving costs once unless Z was pressed first; C and
    /// X do not excuse it.
    /// </summary>
    [Theory]
    [InlineData(null, 1)]
    [InlineData(KeyCode.Z, 0)]
    [InlineData(KeyCode.C, 1)]
    [InlineData(KeyCode.X, 1)]
    public void TurningWithoutTheFlasherCosts(KeyCode? key, int count)
    {
        Begin();
        Key(KeyCode.T);
        if (key.HasValue) Key(key.Value);
        Drive(1);
        Drive(1.5f, 1, -0.5f);
        Assert.Equal(count, Count("ΣΤΡΟΦΗ ΧΩΡΙΣ FLASH -4"));
    }

    [Theory]
    [InlineData(12.5f, "ΣΤΑΜΑΤΗΣΕΣ ΣΕ ΝΟΜΙΜΟ ΣΗΜΕΙΟ +10")]
    [InlineData(9f, "ΣΤΑΜΑΤΗΣΕΣ ΠΑΡΑΝΟΜΑ -10")]
    public void DamagedCarStopsAndGoesOnWithDoubledConsumptionUntilTheEnd(float x, string text)
    {
        Begin();
        Engine.Step(0.02f);
        // Starting at x 12.5 the stop counts as the legal one, and at x 9 as the illegal one.
        Put(x, 250);
        Key(KeyCode.T);
        Drive(3);
        var car = Car;
        // Setting CarDamaged and then braking for 4 s must open SecondWindow, disable CarManager
        // and Drivetrain, and score the stop once.
        car.CarDamaged = true;
        Drive(4, -1);
        Assert.True(MyUIController.UIController.SecondWindow.activeSelf);
        Assert.False(car.enabled || car.GetComponent<Drivetrain>().enabled);
        Assert.Equal(1, Count(text));
        int n = N;
        // Twelve seconds of standing must add no entry starting with either excluded prefix.
        Engine.Run(12, 1);
        Assert.DoesNotContain(Since(n), t => t.StartsWith("ΔΕΝ ΕΝΕΡΓΟΠΟΙΗΣΑΤΕ") || t.StartsWith("ΜΗ ΚΛΕΙΣΙΜΟ"));
        car.SendMessage("IncreaseFuelLoss");
        Assert.True(car.enabled && car.GetComponent<Drivetrain>().enabled);
        // IncreaseFuelLoss enables both scripts again and sets Multi to 200, twice the 100 seen
        // with the air conditioning off in AirConditioningRaisesConsumptionAndCosts.
        Assert.Equal(200, car.Multi);
        Key(KeyCode.T);
        // There is no final screen within 190 s. After 411 s more, the drive has ended: one stop
        // entry still, the -2 entry at least four times, the car disabled and time frozen.
        Engine.Run(190, 1);
        Assert.False(P.FinalScreen.activeSelf);
        Engine.Run(411, 1);
        Assert.Equal(1, Count(text));
        Assert.True(Count("ΒΛΑΒΗ ΣΤΟΝ ΚΙΝΗΤΗΡΑ -2") >= 4);
        Assert.False(car.enabled);
        Assert.True(P.FinalScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void BatteryDamageWarnsOnceInLaneOneOrTwo()
    {
        Begin();
        Engine.Step(0.02f);
        var warning = MyUIController.UIController.WarningImage;
        // The warning stays off for 2 s at the start spot, appears after moving to x 5.5, and once
        // hidden stays off at x 2.
        Car.SendMessage("BatteryDamaged");
        Engine.Run(2);
        Assert.False(warning.activeSelf);
        Put(5.5f, 250);
        Engine.Run(1);
        Assert.True(warning.activeSelf);
        warning.SetActive(false);
        Put(2f, 250);
        Engine.Run(2);
        Assert.False(warning.activeSelf);
    }

    [Fact]
    public void RedLightSidewalkAndRotationCheckTriggers()
    {
        Begin();
        // Three zones along z: 120 with length 50, then 125, then 135, the last tagged
        // RotationCheck with a check of 30.
        Trigger("CarCollider", 120, 50);
        Trigger("Pezodromio", 125, 2);
        var rot = Trigger("Rotation", 135, 2);
        rot.tag = "RotationCheck";
        rot.AddComponent<CheckCarRotatio>().RotationCheck = 30;
        Key(KeyCode.T);
        Drive(5);
        // Entries with the excluded prefix are skipped, so the sidewalk entry must come first
        // among the rest, and RotateDifference must equal the 30 set above.
        Assert.Equal("ΠΑΤΗΣΕΣ ΠΕΖΟΔΡΟΜΙΟ -10", Since(0).First(t => !t.StartsWith("ΔΕΝ ΕΝ")));
        Assert.Equal(30, Car.RotateDifference, 3);
        Drive(5);
        // Five more seconds give the red-light entry once and end the drive with the final screen
        // and timeScale 0.
        Assert.Equal(1, Count("ΠΕΡΑΣΕΣ ΜΕ ΚΟΚΚΙΝΟ -20"));
        Assert.True(P.FinalScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AirConditioningRaisesConsumptionAndCosts()
    {
        Begin();
        Engine.Step(0.02f);
        var air = Ev<AirCondition>().AirC;
        Key(KeyCode.I);
        Assert.True(air.activeSelf);
        Assert.Equal(130, Car.Multi, 3);
        Key(KeyCode.I);
        Assert.False(air.activeSelf);
        Assert.Equal(100, Car.Multi, 3);
        Assert.Equal(1, Count("Ο ΚΛΙΜΑΤΙΣΜΟΣ ΑΥΞΑΝΕΙ ΤΗΝ ΚΑΤΑΝΑΛΩΣΗ ΚΑΥΣΙΜΟΥ -2"));
    }

    /// <summary>
    /// motoError true selects the second message. The window opens only once the car drives or
    /// reaches x 9, which freezes time, and the entry is scored once.
    /// </summary>
    [Theory]
    [InlineData(false, false, "ΟΔΗΓΗΣΗ ΧΩΡΙΣ ΖΩΝΗ ΑΣΦΑΛΕΙΑΣ -10")]
    [InlineData(true, false, "ΟΔΗΓΗΣΗ ΧΩΡΙΣ ΚΡΑΝΟΣ -10")]
    [InlineData(false, true, "ΟΔΗΓΗΣΗ ΧΩΡΙΣ ΖΩΝΗ ΑΣΦΑΛΕΙΑΣ -10")]
    public void SeatBeltCheckOpensTheWindowAndCosts(bool moto, bool drive, string text)
    {
        Begin();
        var belt = Ev<SeatBelt>();
        belt.motoError = moto;
        Engine.Step(0.02f);
        Key(KeyCode.H);
        Assert.True(belt.SeatBeltIcon.activeSelf);
        Engine.Run(1);
        Assert.False(belt.WindowErroSeat.activeSelf);
        if (drive) { Key(KeyCode.T); Drive(2); } else Put(9, 250);
        Engine.Step(0.02f);
        Assert.True(belt.WindowErroSeat.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count(text));
    }

    /// <summary>
    /// Cycle parameters of the Sky Dome object; tests set Hour through it, 12 or 20, before the
    /// light checks.
    /// </summary>
    static TOD_CycleParameters Sky => GameObject.Find("Sky Dome").GetComponent<TOD_Sky>().Cycle;

    [Fact]
    public void HeadlightsToggleAndAiLightsFollowTheHour()
    {
        Begin();
        var lights = Ev<LightsController>();
        var ai = HighwayScene.Obj("AiCar", null, Vector3.zero).AddComponent<LightsAIcONTROLLER>();
        ai.lightss = HighwayScene.Obj("AiLights", ai.gameObject, Vector3.zero);
        Engine.Step(0.02f);
        Assert.False(lights.LightsObject.activeSelf || ai.lightss.activeSelf);
        // L toggles LightsObject and LightObj together; at hour 20 the AI car's lights come on
        // after one step.
        Key(KeyCode.L);
        Assert.True(lights.LightsObject.activeSelf && lights.LightObj.activeSelf);
        Key(KeyCode.L);
        Assert.False(lights.LightsObject.activeSelf || lights.LightObj.activeSelf);
        Sky.Hour = 20;
        Engine.Step(0.02f);
        Assert.True(ai.LightsOn && ai.lightss.activeSelf);
        // Reaching x 9 at hour 20 with the lights off opens the error window and freezes time;
        // once it is closed, x 5.5 does not reopen it.
        Put(9, 250);
        Assert.True(lights.ErrorWindow.activeSelf);
        Assert.Equal(0, Time.timeScale);
        lights.ErrorWindow.SetActive(false);
        Time.timeScale = 1;
        Put(5.5f, 250);
        Assert.False(lights.ErrorWindow.activeSelf);
    }

    /// <summary>
    /// Nothing opens before the car reaches x 9. The window then opens at hour 20 without lights,
    /// or with MotoCheckLight at hour 12 without lights, and only that last case scores.
    /// </summary>
    [Theory]
    [InlineData(false, 20, false, true, 0)]
    [InlineData(false, 20, true, false, 0)]
    [InlineData(false, 12, false, false, 0)]
    [InlineData(true, 12, false, true, 1)]
    [InlineData(true, 12, true, false, 0)]
    public void LightsCheckOnTheHighwayLanes(bool moto, float hour, bool lightsOn, bool window, int cost)
    {
        Begin();
        var lights = Ev<LightsController>();
        lights.MotoCheckLight = moto;
        Sky.Hour = hour;
        Engine.Step(0.02f);
        if (lightsOn) Key(KeyCode.L);
        Engine.Run(1);
        Assert.False(lights.ErrorWindow.activeSelf);
        Put(9, 250);
        Engine.Run(1);
        Assert.Equal(window, lights.ErrorWindow.activeSelf);
        Assert.Equal(cost, Count("ΕΚΚΙΝΗΣΑΤΕ ΧΩΡΙΣ ΦΩΤΑ -20"));
    }

    [Fact]
    public void EngineFaultOffersTheChoiceAndFixingScoresOnce()
    {
        Begin();
        var error = Ev<EngineError>();
        // With TimeToShow at 2, nothing shows at 1.9 s, and the fault, icons and choice window are
        // up at 2.1 s. FixEngine clears them, and fixing a second fault does not score again.
        error.TimeToShow = 2;
        Engine.Run(1.9f);
        Assert.False(error.EngineErrorIconUI.activeSelf || error.UIENDGAME.activeSelf);
        Engine.Run(0.2f);
        Assert.True(error.EngineHaveError && error.EngineErrorIcon.activeSelf && error.EngineErrorIconUI.activeSelf);
        Assert.True(error.UIENDGAME.activeSelf);
        P.SendMessage("FixEngine");
        Assert.False(error.EngineHaveError || error.UIENDGAME.activeSelf || error.EngineErrorIconUI.activeSelf);
        error.ErrorEngine();
        P.SendMessage("FixEngine");
        Assert.Equal(1, Count("Η ΒΛΑΒΗ ΑΠΟΚΑΤΑΣΤΑΘΗΚΕ +10"));
    }

    [Theory]
    [InlineData(-1, false)]
    [InlineData(1, true)]
    public void UnfixedEngineFaultEndsAfterAMinute(int show, bool fatal)
    {
        Begin();
        var error = Ev<EngineError>();
        // TimeToShow -1 gives no fault, while 1 gives one by 1.1 s. After DoNotFixEngine the fatal
        // icon is still off at 60.5 s and on by 61.5 s, with time frozen.
        error.TimeToShow = show;
        Engine.Run(1.1f);
        Assert.Equal(fatal, error.UIENDGAME.activeSelf);
        if (fatal) P.SendMessage("DoNotFixEngine");
        Assert.False(error.UIENDGAME.activeSelf);
        Assert.Equal(fatal, error.EngineHaveError);
        Engine.Run(59.4f, 0.1f);
        Assert.False(error.EngineErrorIconUIFatal.activeSelf);
        Engine.Run(1, 0.1f);
        Assert.Equal(fatal, error.EngineErrorIconUIFatal.activeSelf);
        Assert.Equal(fatal ? 0 : 1, Time.timeScale);
    }
}
