/*
 * Runs the highway scene under a scripted engine and checks scoring and game-flow rules. Each test
 * calls Scene(), builds trigger boxes or solid cars around the player car with At and Solid,
 * advances simulated time, and then asserts on Playerpoints texts, points, UI objects and
 * Time.timeScale. Penalties are counted by exact text with N. Tests that install effects writing
 * the static Configurations fields wrap their body in try/finally and call Clear, because those
 * statics outlive the scene.
 */
using System.Linq;
using DelayedResponsesMode;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;
using static HighwayScene;

public class CheckTests
{
    /// <summary>
    /// Expression-bodied, so the lookup runs again on every access and always reaches the component
    /// of the scene currently started.
    /// </summary>
    static Playerpoints P => GameObject.Find("_Events").GetComponent<Playerpoints>();
    static GameObject Car => GameObject.Find("Kooper");
    static CarManager CM => Car.GetComponent<CarManager>();
    /// <summary>
    /// Read fresh on each use, so offsets built after the car has moved are relative to where it is
    /// at that moment.
    /// </summary>
    static Vector3 Pos => Car.transform.position;
    /// <summary>
    /// Counts exact matches across the minus and plus lists together: a text logged twice gives 2,
    /// and a text that differs by one character gives 0.
    /// </summary>
    static int N(string e) => P.MinusTexts.Concat(P.PLusTexts).Count(t => t == e);
    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
    /// <summary>
    /// Created at the origin and switched off, so a test can later assert that the code under test
    /// switched it on.
    /// </summary>
    static GameObject Off(string name) { var g = Obj(name, null, Vector3.zero); g.SetActive(false); return g; }

    /// <summary>
    /// Restores zero input delay, input allowed and game type 0 on the static Configurations.
    /// </summary>
    static void Clear() { Configurations.InputDelay = 0; Configurations.AllowInput = true; Configurations.selectedGameType = 0; }
    /// <summary>
    /// Seeding Random with 3 makes random-driven effects such as blur wander repeat the same way on
    /// every run; one 0.02 s frame runs before the test adds its objects.
    /// </summary>
    static void Scene() { HighwayScene.Start(); Random.InitState(3); Engine.Step(0.02f); }
    /// <summary>
    /// Presses T, steps one frame, then holds the vertical axis at v; Go(0) leaves the axis at
    /// zero.
    /// </summary>
    static void Go(float v = 1) { Engine.Press(KeyCode.T); Engine.Step(0.02f); Engine.SetAxis("Vertical", v); }
    // A trigger box on the player's road, dz ahead of it (or under a parent at a local place).
    static GameObject At(string name, float dz, float len = 2, GameObject parent = null, float x = 0)
    {
        // A null parent converts to false, so the box is placed at the car's current position plus
        // (x, 0, dz); for example, dz 8 puts its centre 8 units ahead along world z.
        var g = Obj(name, parent, parent ? new Vector3(x, 0, dz) : Pos + new Vector3(x, 0, dz));
        Box(g, new Vector3(2, 2, len), true);
        return g;
    }
    /// <summary>
    /// A non-trigger car-sized box tagged "Car". The kinematic Rigidbody keeps it from falling or
    /// being pushed, while moving its transform, as the blind-spot test does, still changes which
    /// triggers it overlaps.
    /// </summary>
    static GameObject Solid(string name, Vector3 at)
    {
        var g = Obj(name, null, at);
        g.tag = "Car";
        Box(g, new Vector3(1.8f, 1.4f, 4.2f), false);
        Add<Rigidbody>(g).isKinematic = true;
        return g;
    }

    [Fact]
    public void BlindSpotArrowsFollowCarsAndABikesBlindSpotCosts()
    {
        Scene();
        var view = GameObject.Find("_Events").GetComponent<HideView>();
        // After V and one frame, the base view must be hidden before any arrow is checked.
        Engine.Press(KeyCode.V);
        Engine.Step(0.02f);
        Assert.False(view.bASEhiDE.activeSelf);
        foreach (var s in new[] { "Left", "Right", "Back" })
        {
            // These are child boxes of the car, each 2×2×2: Left centred at local x -4, Right at x
            // 4, Back at z -6, so Back spans z -7 to -5 behind the car.
            var t = At(s, s == "Back" ? -6 : 0, 2, Car, s == "Left" ? -4 : s == "Right" ? 4 : 0);
            Add<MeshRenderer>(t);
            Add<BlindSpotTriggers>(t);
        }
        // At x -4 the other car overlaps only the Left box, so only LeftArrow may light.
        var other = Solid("Other", Pos + new Vector3(-4, 0, 0));
        Engine.Step(0.02f);
        Assert.True(view.LeftArrow.activeSelf);
        Assert.False(view.RightArrow.activeSelf || view.BackArrow.activeSelf);
        // Moved to z -7 relative to the car, it leaves Left and touches only the Back box.
        other.transform.position = Pos + new Vector3(0, 0, -7);
        Engine.Step(0.02f);
        Assert.False(view.LeftArrow.activeSelf);
        Assert.True(view.BackArrow.activeSelf);
        // A bike blind-spot trigger centred on the player, so the car sits inside it from the
        // first frame.
        var bike = At("Bike", 0);
        Add<MeshRenderer>(bike);
        Add<BlindSpotTriggers>(bike).BikeBlind = true;
        // No -5 text at 4.9 s and exactly two by 7.1 s together pin when the repeated blind-spot
        // penalty fires.
        Engine.Run(4.9f);
        Assert.Equal(0, N("ΠΑΡΑΜΟΝΗ ΣΕ ΤΥΦΛΟ ΣΗΜΕΙΟ -5"));
        Engine.Run(2.2f);
        Assert.Equal(2, N("ΠΑΡΑΜΟΝΗ ΣΕ ΤΥΦΛΟ ΣΗΜΕΙΟ -5"));
    }

    [Fact]
    public void FatigueDrainsRefillsAtRestPulsesTheVignetteAndEndsAtZero()
    {
        Scene();
        var rest = Add<DriverRest>(Obj("Rest", null, Vector3.zero));
        rest.ImageBar = Add<Image>(Obj("Bar", rest.gameObject, Vector3.zero));
        rest.Black = Add<Image>(Obj("Black", rest.gameObject, Vector3.zero));
        rest.vig = Add<Vignetting>(Camera.main.gameObject);
        rest.FinalWindow = Off("Tired");
        // A non-default tiredP makes the bar move measurably within a few seconds of driving.
        rest.tiredP = 0.01f;
        Go();
        Engine.Run(3);
        float drained = rest.ImageBar.fillAmount;
        Assert.True(drained < 0.99f);
        // Holding the axis at -1 for 3 s must raise the fill above the drained value and turn the
        // bar pure green.
        Engine.SetAxis("Vertical", -1);
        Engine.Run(3);
        Assert.True(rest.ImageBar.fillAmount > drained);
        Assert.Equal(new Color(0, 1, 0), rest.ImageBar.color);
        // Forcing the fill to 0.21 starts the run near the low end. Over the next 13 s in 0.1 s
        // steps, the vignette must peak above 340 yet end below 50, which shows it pulses rather
        // than holds.
        rest.ImageBar.fillAmount = 0.21f;
        Engine.SetAxis("Vertical", 1);
        float max = 0;
        for (int i = 0; i < 130; i++) { Engine.Step(0.1f); max = Mathf.Max(max, rest.vig.intensity); }
        Assert.True(max > 340 && rest.vig.intensity < 50);
        Assert.Equal(new Color(1, 0, 0), rest.ImageBar.color);
        // Ten more seconds must give exactly one -30 text, both end windows, and timeScale 0.
        Engine.Run(10, 0.1f);
        Assert.Equal(1, N("ΥΠΕΡΒΟΛΙΚΗ ΚΟΠΩΣΗ -30"));
        Assert.True(rest.FinalWindow.activeSelf && P.FinalScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>
    /// Both effects go on the main camera, so the controller under test and the vignette it drives
    /// share one object.
    /// </summary>
    static (VignetteAndChromaticAberration, T) Effect<T>() where T : MonoBehaviour
    {
        var cam = Camera.main.gameObject;
        return (Add<VignetteAndChromaticAberration>(cam), Add<T>(cam));
    }

    [Fact]
    public void AlcoholBlurWandersWithinItsBoundsAndTheCarAnswersASecondLate()
    {
        Scene();
        var (v, d) = Effect<DruggedController>();
        d.TypeSet = GameType.Alcohol_5;
        try
        {
            Go();
            // The delay is already set right after Go, before any time is run.
            Assert.Equal(1f, Configurations.InputDelay);
            Engine.Run(0.9f);
            // With a 1 s delay, speed is still 0 at 0.9 s and positive by 1.2 s.
            Assert.Equal(0, CM.speed);
            Engine.Run(0.3f);
            Assert.True(CM.speed > 0);
            var seen = new System.Collections.Generic.HashSet<float>();
            // Over 15 s the blur spread must stay within [0.1, 2] and take more than five distinct
            // values, so it wanders instead of sitting at a bound.
            for (int i = 0; i < 150; i++)
            {
                Engine.Step(0.1f);
                Assert.InRange(v.blurSpread, 0.1f, 2f);
                seen.Add(v.blurSpread);
            }
            Assert.True(seen.Count > 5);
        }
        finally { Clear(); }
    }

    [Theory]
    [InlineData(GameType.Alcohol_3, 0.5f, 0f, 1f)]
    [InlineData(GameType.Alcohol_8, 1.5f, 0f, 3f)]
    [InlineData(GameType.Drugged, 3f, 10f, 5f)]
    public void EachGameTypeSetsItsDelayIntensityAndBlurCeiling(GameType type, float delay, float intensity, float ceiling)
    {
        Scene();
        var (v, d) = Effect<DruggedController>();
        d.TypeSet = type;
        try
        {
            float max = 0;
            // 700 steps of 0.1 s give the wander 70 s to reach its ceiling. The third argument of
            // Assert.Equal compares after rounding to 3 decimals; for example, Alcohol_8 must peak
            // at 3 with delay 1.5 and intensity 0.
            for (int i = 0; i < 700; i++) { Engine.Step(0.1f); max = Mathf.Max(max, v.blurSpread); }
            Assert.Equal(delay, Configurations.InputDelay);
            Assert.Equal(intensity, v.intensity);
            Assert.Equal(ceiling, max, 3);
        }
        finally { Clear(); }
    }

    [Fact]
    public void MicrosleepBlacksOutForASecondWithThrottleInputIgnored()
    {
        Scene();
        var (v, m) = Effect<MicroSleepController>();
        m.blackScreen = Off("BlackScreen");
        var drive = Car.GetComponent<Drivetrain>();
        try
        {
            Go();
            // Waits at most 3000 frames of 0.02 s (60 s) for the first blackout.
            for (int i = 0; i < 3000 && !m.blackScreen.activeSelf; i++) Engine.Step(0.02f);
            Assert.True(m.blackScreen.activeSelf);
            Assert.Equal(100000f, v.blur);
            // At 0.9 s the screen is still black and throttle stays 0 even though the axis is held
            // at 1. By 1.04 s the screen has cleared and throttle is back to 1.
            Engine.Run(0.9f);
            Assert.True(m.blackScreen.activeSelf);
            Assert.Equal(0, drive.throttle);
            Engine.Run(0.14f);
            Assert.False(m.blackScreen.activeSelf);
            Assert.Equal(1, drive.throttle);
        }
        finally { Clear(); }
    }

    [Fact]
    public void MicrosleepInfoShowsItsPagesInTurnThenLoadsTheDelayedResponsesLevel()
    {
        Scene();
        // Registers level 1 under the exact name that the last ShowNext is expected to load.
        Engine.AddLevel(1, "Εθνικη-delayed responses", () => { });
        var info = Add<MicrosleepInfo>(Obj("Info", null, Vector3.zero));
        info.menu = Obj("Menu", null, Vector3.zero);
        info.info = Obj("Pages", null, Vector3.zero);
        info.texts = new[] { Obj("A", info.info, Vector3.zero), Obj("B", info.info, Vector3.zero), Obj("C", info.info, Vector3.zero) };
        // One frame must leave the pages hidden before ShowInfo is sent.
        Engine.Step(0.02f);
        Assert.False(info.info.activeSelf);
        info.SendMessage("ShowInfo");
        // ShowInfo hides the menu, shows the pages and shows only the first of the three texts.
        Assert.Equal(new[] { false, true, true, false, false }, new[] { info.menu, info.info }.Concat(info.texts).Select(g => g.activeSelf));
        info.SendMessage("ShowNext");
        info.SendMessage("ShowNext");
        Assert.Equal(new[] { false, false, true }, info.texts.Select(g => g.activeSelf));
        try
        {
            // A ShowNext past the last page loads the level after a frame and sets the game type
            // to Microsleep; the finally block resets the type.
            info.SendMessage("ShowNext");
            Engine.Step(0.02f);
            Assert.Equal("Εθνικη-delayed responses", Application.loadedLevelName);
            Assert.Equal(GameType.Microsleep, Configurations.selectedGameType);
        }
        finally { Clear(); }
    }

    [Fact]
    public void SafeDistanceIsRedWithACarAheadAndTheAlarmSoundsWhileRed()
    {
        Scene();
        var alarm = Add<CarDistanceOthersAlarm>(Obj("Alarm", null, Vector3.zero));
        var sound = alarm.AlarmSoundSource = Add<AudioSource>(alarm.gameObject);
        var box = GameObject.Find("CheckRoadDistanceSafety").GetComponent<Renderer>().material;
        Engine.Step(0.02f);
        // Green at alpha 0.4 with no car ahead.
        Assert.Equal(new Color(0, 1, 0, 0.4f), box.color);
        // A car 10 units ahead must turn the box red within 0.04 s and start the alarm.
        Object.Instantiate(Resources.Load("OtherCar"), Pos + new Vector3(0, 0, 10), Quaternion.identity);
        Engine.Run(0.04f);
        Assert.Equal(new Color(1, 0, 0, 0.4f), box.color);
        Assert.True(sound.isPlaying);
        Engine.Run(0.5f);
        // A playback time above 0.4 after 0.5 s shows the clip plays on and is not restarted every
        // frame.
        Assert.True(sound.time > 0.4f);
        Engine.Run(2.5f);
        // By 3.04 s in all, the box is green again and the alarm has stopped.
        Assert.Equal(new Color(0, 1, 0, 0.4f), box.color);
        Assert.False(sound.isPlaying);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void StraddlingTwoLanesSoundsWhenEnabledAndCostsTwoAfterThreeSeconds(bool enabled)
    {
        Scene();
        GameObject.Find("_Events").GetComponent<LinesAndFrontControllerSound>().LinesEnabled = enabled;
        // Cleared first so that only clips played during this run are seen.
        AudioSource.LastClipAtPoint = null;
        // Places the car midway between lanes 1 and 2 and 20 units further on.
        Car.transform.position = new Vector3((LaneX[1] + LaneX[2]) / 2, 0.35f, Pos.z + 20);
        Engine.Run(0.2f);
        Assert.Equal(enabled, AudioSource.LastClipAtPoint?.name == "LinesBetween");
        // No -2 text at 3.0 s and exactly one at 3.1 s, whether or not the sound is enabled.
        Engine.Run(2.8f);
        Assert.Equal(0, N("ΚΙΝΗΣΗ ΜΕΤΑΞΥ 2 ΛΩΡΙΔΩΝ ΚΥΚΛΟΦΟΡΙΑΣ -2"));
        Engine.Run(0.1f);
        Assert.Equal(1, N("ΚΙΝΗΣΗ ΜΕΤΑΞΥ 2 ΛΩΡΙΔΩΝ ΚΥΚΛΟΦΟΡΙΑΣ -2"));
    }

    [Fact]
    public void OvertakingOnTheRightCostsTwoAtMostOnceInTwoSeconds()
    {
        Scene();
        // The AI car sits one lane to the right (x +4) and 15 units ahead.
        var ai = (GameObject)Object.Instantiate(Resources.Load("OtherCar"), Pos + new Vector3(4, 0, 15), Quaternion.identity);
        // A child of the AI car at local x -4, so the check box lies in the player's lane beside
        // it.
        Add<CarAICheckUserOverSpeed>(At("Check", 0, 2, ai, -4)).multiplyer = 0.5f;
        Go();
        // Cumulative times are 3, 4, 5.5 and 6.5 s. After the first penalty, the car is put 6
        // units behind the check at 3 s and again at 5.5 s. The pass at 3 s is still held to one
        // at 4 s and at 5.5 s, while the pass at 5.5 s adds the second by 6.5 s.
        foreach (var (wait, count) in new[] { (3f, 1), (1f, 1), (1.5f, 1), (1f, 2) })
        {
            Engine.Run(wait);
            Assert.Equal(count, N("ΠΡΟΣΠΕΡΑΣΗ ΑΠΟ ΤΑ ΔΕΞΙΑ -2"));
            if (wait != 1) Car.transform.position = ai.transform.position + new Vector3(-4, 0, -6);
        }
    }

    /// <summary>
    /// Looked up under Canvas on each access, so activeInHierarchy reflects the current state.
    /// </summary>
    static Text CrashText => GameObject.Find("Canvas").transform.Find("CrashAccident/Text").GetComponent<Text>();

    [Fact]
    public void SignsCostWhenDrivenThroughAndTheStopCheckEndsTheGame()
    {
        Scene();
        // Boxes 8, 14, 20 and 26 ahead are met in that order, and the expected texts follow the
        // same order. NoEntry and Stop are turned 180° about y; the next test shows an unturned
        // NoEntry costs nothing.
        Add<BumbRoad>(At("Bump", 8));
        Add<NoEntry>(At("NoEntry", 14)).transform.rotation = Quaternion.Euler(0, 180, 0);
        Add<StopSign>(At("Stop", 20)).transform.rotation = Quaternion.Euler(0, 180, 0);
        Add<StopCheckSign>(At("StopCheck", 26));
        Go();
        Engine.Run(6);
        Assert.Equal(new[] { "ΚΥΚΛΟΦΟΡΙΑ ΣΤΗΝ ΑΚΡΗ ΤΟΥ ΟΔΟΣΤΡΩΜΑΤΟΣ -2", "ΠΕΡΑΣΕΣ ΑΠΑΓΟΡΕΥΜΕΝΗ ΠΕΡΙΟΧΗ -8", "ΠΑΡΑΒΙΑΣΗ STOP -3", "ΠΑΡΑΒΙΑΣΗ STOP -20" }, P.MinusTexts);
        Assert.True(CrashText.gameObject.activeInHierarchy);
        Assert.StartsWith("ΔΕΝ ΣΤΑΜΑΤΗΣΑΤΕ", CrashText.text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void StoppingAtTheSignsOrFacingAwayFromNoEntryCostsNothingAndALaterPassIsJudgedAlone()
    {
        Scene();
        var at = Pos;
        // Both stop boxes are centred on the car and 6 long, so waiting 3.2 s with no throttle
        // counts as stopping inside them.
        Add<StopSign>(At("Stop", 0, 6)).transform.rotation = Quaternion.Euler(0, 180, 0);
        Add<StopCheckSign>(At("StopCheck", 0, 6));
        Add<NoEntry>(At("NoEntry", 14));
        Go(0);
        Engine.Run(3.2f);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(3);
        Assert.Empty(P.MinusTexts);
        Assert.False(CrashText.gameObject.activeInHierarchy);
        // Moves the car 8 to the left and turns it to face +x for a second approach. Only one STOP
        // text, the -20 one, may appear after it.
        Car.transform.position = at - new Vector3(8, 0, 0);
        Car.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Run(3);
        Assert.Equal(new[] { "ΠΑΡΑΒΙΑΣΗ STOP -20" }, P.MinusTexts.Where(t => t.Contains("STOP")));
    }

    [Fact]
    public void StopCheckSignHoldsACityCarWhileThePlayerIsNearAndCostsWhenLeftWithItInside()
    {
        Scene();
        // The check box starts 2 behind the car, is 10 long and has DistanceCheck 20.
        Add<StopCheckSign>(At("StopCheck", -2, 10)).DistanceCheck = 20;
        // The city car starts 5 left and 5 behind, turned to face +x, driving at speed 5.
        var city = Solid("City", Pos + new Vector3(-5, 0, -5));
        city.transform.rotation = Quaternion.Euler(0, 90, 0);
        Add<CarAiCity>(city).SpeedCar = 5;
        Go(0);
        Engine.Run(1);
        // Its position must not change between 1 s and 2 s while the player waits.
        var held = city.transform.position;
        Engine.Run(1);
        Assert.Equal(held, city.transform.position);
        Engine.SetAxis("Vertical", 1);
        // Driving away with the city car held gives exactly one -20 text.
        Engine.Run(3);
        Assert.Equal(new[] { "ΠΑΡΑΒΙΑΣΗ STOP -20" }, P.MinusTexts);
    }

    [Theory]
    [InlineData(true, 0, 5)]
    [InlineData(false, 0, -50)]
    [InlineData(true, 1, -50)]
    public void HighwayEntranceScoresOnceTwoSecondsAfterEntry(bool flash, int crashes, int points)
    {
        Scene();
        // Points stay 0 at 3 s and are set only by 6 s. A Z press with no crashes gives +5, no Z
        // gives -50, and one crash gives -50 even with Z.
        Add<EventController>(At("Entrance", 6)).EntrerHighway = true;
        Car.GetComponent<CarDamage>().NumberOfCrashes = crashes;
        if (flash) Engine.Press(KeyCode.Z);
        Go();
        Engine.Run(3);
        Assert.Equal(0, P.Points);
        Engine.Run(3);
        Assert.Equal(points, P.Points);
    }

    [Theory]
    [InlineData(true, 50)]
    [InlineData(false, -50)]
    public void ExitCheckerScoresShowsItsTextAndFreezesTime(bool correct, int points)
    {
        Scene();
        var exit = Add<EndScenarioExitChecker>(At("Exit", 6));
        exit.isCorrect = correct;
        exit.TextShow = "T";
        Go();
        // Two seconds of driving reach the box 6 ahead and give ±50, the window shows text "T",
        // and time freezes.
        Engine.Run(2);
        Assert.Equal(points, P.Points);
        Assert.True(exit.WindowTextShow.activeSelf);
        Assert.Equal("T", exit.WindowTextShow.transform.Find("Text").GetComponent<Text>().text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CityFinishAddsTwentyAndEndsTheScenario()
    {
        Scene();
        // The box is centred on the car, so a single frame applies +20 and the final screen.
        Add<FinishScenarioCity>(At("Finish", 0));
        Engine.Step(0.02f);
        Assert.Equal(20, P.Points);
        Assert.True(P.FinalScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData(new[] { 1, 1, 1, 0 }, 1)]
    [InlineData(new[] { 0, 0, 0, 1 }, -1)]
    public void TaxiDialogueAsksFourQuestionsInTurnAndEndsThreeSecondsAfterTheLast(int[] answers, int sign)
    {
        Scene();
        var taxi = Add<DialogueController>(Obj("TAXI_DIALOGUE", null, Vector3.zero));
        // One question object per answer; the finish finds the dialogue already set up one frame
        // earlier.
        taxi.Questions = answers.Select(i => Obj("Q", taxi.gameObject, Vector3.zero)).ToArray();
        Engine.Step(0.02f);
        Add<FinishScenarioCity>(At("Finish", 0)).QuestionShow = true;
        Engine.Step(0.02f);
        Assert.Equal(0, Time.timeScale);
        // Running totals give weights of 10, 10, 4 and 10 per question. The first row's answers
        // gain them, and the opposite answers lose them, ending at ±34.
        var sums = new[] { 10, 20, 24, 34 };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i, taxi.Questions.ToList().FindIndex(q => q.activeSelf));
            Assert.Equal(0, Time.timeScale);
            taxi.SendMessage("CheckAnswer", answers[i]);
            Assert.Equal(sign * sums[i], P.Points);
        }
        Assert.DoesNotContain(taxi.Questions, q => q.activeSelf);
        // Nothing ends at 2.9 s. By 3.1 s the finish's +20 is added, for example -34 + 20 = -14,
        // and the final screen shows.
        Engine.Run(2.9f);
        Assert.False(P.FinalScreen.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal(sign * 34 + 20, P.Points);
        Assert.True(P.FinalScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TollCrashShowsThePreMessageStoppedInsideAndTheMessageTwentySecondsAfterTheEvent()
    {
        Scene();
        // The 10-long box is centred on the car, so the pre-message shows within one frame.
        var toll = Add<Diodia_CrashEvent>(At("Toll", 0, 10));
        toll.CrashOpe = Obj("Crash", null, Vector3.zero);
        Engine.Step(0.02f);
        Assert.True(toll.ShowPreMessage.activeSelf);
        // After CustomInt 5 reaches _Events, the message is still hidden at 19.9 s and shown by
        // 20.2 s, with the crash object hidden.
        GameObject.Find("_Events").SendMessage("CustomInt", 5);
        Engine.Run(19.9f, 0.1f);
        Assert.False(toll.ShowMessage.activeSelf);
        Engine.Run(0.3f);
        Assert.True(toll.ShowMessage.activeSelf);
        Assert.False(toll.CrashOpe.activeSelf);
    }

    [Fact]
    public void TollCallOpenRoadClearsTheCrashAndShowsTheMessage()
    {
        Scene();
        // Placed 30 ahead so the player is not inside, and neither message shows until
        // CallOpenRoad is sent directly.
        var toll = Add<Diodia_CrashEvent>(At("Toll", 30, 10));
        toll.CrashOpe = Obj("Crash", null, Vector3.zero);
        Engine.Step(0.02f);
        Assert.False(toll.ShowPreMessage.activeSelf || toll.ShowMessage.activeSelf);
        toll.SendMessage("CallOpenRoad");
        Assert.True(toll.ShowMessage.activeSelf);
        Assert.False(toll.CrashOpe.activeSelf);
    }

    [Theory]
    [InlineData(typeof(CrashSpeedCheck))]
    [InlineData(typeof(Diodia_CrashEvent))]
    public void AccidentAndTollRemoveAiCarsAndLetASlowPlayerPass(System.Type type)
    {
        Scene();
        // A 6-long zone 8 ahead, with an AI car spawned at the same point.
        var zone = At("Zone", 8, 6);
        zone.AddComponent(type);
        if (zone.GetComponent<CrashSpeedCheck>() is CrashSpeedCheck c) c.EnableOils = true;
        var ai = Object.Instantiate(Resources.Load("OtherCar"), Pos + new Vector3(0, 0, 8), Quaternion.identity);
        Go();
        Engine.Run(3);
        // Unity's implicit bool is false once the AI car has been destroyed.
        Assert.False(ai);
        Assert.Empty(P.MinusTexts);
        Assert.True(Car.GetComponent<Axles>().frontAxle.leftWheel.grip);
    }

    [Fact]
    public void OilAboveSeventyMakesTheBikeSlideAndCrashFiveSecondsLater()
    {
        Scene();
        var axle = Car.GetComponent<Axles>().frontAxle;
        // Attached to the player car and given its front wheels, so the slip acts on the same
        // wheels the final assert reads.
        var bike = Add<BikeTiresSlip>(Car);
        bike.Tires1 = axle.leftWheel;
        bike.Tires2 = axle.rightWheel;
        Car.GetComponent<Drivetrain>().power = 5;
        Go();
        Engine.Run(1);
        Engine.Press(KeyCode.E);
        // Up to 500 frames (10 s) are allowed to reach a speed above 72; only then is the oil box
        // placed 5 ahead, so the car enters it at speed.
        for (int i = 0; i < 500 && CM.speed <= 72; i++) Engine.Step(0.02f);
        Add<CrashSpeedCheck>(At("Oil", 5)).EnableOils = true;
        Engine.Run(0.5f);
        // Within 0.5 s both texts appear in this order and both front wheels lose grip.
        Assert.Equal(new[] { "ΠΕΡΑΣΜΑ ΑΠΟ ΑΤΥΧΗΜΑ ΜΕ ΥΠΕΡΒΟΛΙΚΗ ΤΑΧΥΤΗΤΑ -2", "ΠΑΤΗΣΑΤΕ ΛΑΔΙΑ ΚΑΙ ΧΑΣΑΤΕ ΤΟΝ ΕΛΕΝΧΟ ΤΗΣ ΜΗΧΑΝΗΣ -20" }, P.MinusTexts);
        Assert.False(axle.leftWheel.grip || axle.rightWheel.grip);
        var window = GameObject.Find("_Events").GetComponent<CrashPlayer>().PlayerIsCrashedWindow;
        // The crash window is still hidden 4.8 s after the oil and shown by 5.2 s.
        Engine.Run(4.3f);
        Assert.False(window.activeSelf);
        Engine.Run(0.4f);
        Assert.True(window.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    static BikeCityEventsController BikeCity(float dz)
    {
        // The controller box is 6 long at dz. The light's car collider is 300 ahead, well away
        // from the player. Red and green times of 100 s keep the light's own timer from switching
        // it within these tests.
        var c = Add<BikeCityEventsController>(At("BikeCity", dz, 6));
        var light = Add<EDTrafficLight>(Obj("Light", null, Vector3.zero));
        light.ColliderCars = At("Cars", 300);
        light.LightGreen1 = Off("Green");
        light.TimeStayRed = light.TimeStayGreen = 100;
        c.tRAFFIClIGHT = light.gameObject;
        Add<Animation>(c.AnimateTruck = Obj("Truck", null, Vector3.zero)).AddState("truck2");
        c.EndScenarioWrong = Off("Wrong");
        return c;
    }

    [Fact]
    public void BikeStoppedInTheWrongAreaTurnsTheLightGreenThenLosesTenAndEnds()
    {
        Scene();
        var c = BikeCity(0);
        var light = c.tRAFFIClIGHT.GetComponent<EDTrafficLight>();
        var truck = c.AnimateTruck.GetComponent<Animation>();
        // The car is never started, so it stops inside the area. Nothing changes at 5.9 s, but by
        // 6.2 s the light is green and "truck2" plays.
        Engine.Run(5.9f);
        Assert.False(light.LightGreen1.activeSelf || truck.isPlaying);
        Engine.Run(0.3f);
        Assert.Equal(EDTrafficLight.CurrentStage.Green, light.CurStage);
        Assert.True(light.LightGreen1.activeSelf && truck.IsPlaying("truck2"));
        // The -10 text, the end window and timeScale 0 appear between 9.0 s and 9.3 s in all.
        Engine.Run(2.8f);
        Assert.False(c.EndScenarioWrong.activeSelf);
        Engine.Run(0.3f);
        Assert.Equal(1, N("Σταματήσατε σε τυφλό σημειο -10"));
        Assert.True(c.EndScenarioWrong.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void BikeStoppedOutsideTheAreaThenPassingItGainsTen()
    {
        Scene();
        var c = BikeCity(10);
        var light = c.tRAFFIClIGHT.GetComponent<EDTrafficLight>();
        // Short timings let the light go green within 7 s and reach orange 2.5 s later, while the
        // car waits 10 units short of the area.
        light.TimeStayGreen = 2;
        light.TimeStayRed = 5;
        Go(0);
        Engine.Run(7);
        Assert.True(light.LightGreen1.activeSelf);
        Engine.Run(2.5f);
        Assert.Equal(EDTrafficLight.CurrentStage.Orange, light.CurStage);
        Engine.SetAxis("Vertical", 1);
        Engine.Run(5);
        Assert.Equal(1, N("Σταματήσατε σε σωστό σημειο +10"));
        Assert.Equal(0, N("Σταματήσατε σε τυφλό σημειο -10"));
        Assert.False(c.EndScenarioWrong.activeSelf);
    }

    [Fact]
    public void BikeDrivenThroughTheAreaThenStoppedBeyondItGainsTen()
    {
        Scene();
        // With the area 6 ahead, 2.5 s of throttle carries the car through it before braking for
        // 10 s; only the +10 text must appear.
        var c = BikeCity(6);
        Go();
        Engine.Run(2.5f);
        Engine.SetAxis("Vertical", -1);
        Engine.Run(10);
        Assert.Equal(1, N("Σταματήσατε σε σωστό σημειο +10"));
        Assert.Equal(0, N("Σταματήσατε σε τυφλό σημειο -10"));
        Assert.False(c.EndScenarioWrong.activeSelf);
    }
}
