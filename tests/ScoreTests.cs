/*
 * Scores and game-flow tests that load the highway scene, drive its event objects through
 * SendMessage and direct calls, and check the UI text, lists, colours and global time and audio
 * state that result. Each case rebuilds the world through HighwayScene or Engine before acting,
 * and `Highway` steps one frame before handing back the Playerpoints component on "_Events".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreTests
{
    static Playerpoints Highway()
    {
        HighwayScene.Start();
        Engine.Step(0.02f);
        return GameObject.Find("_Events").GetComponent<Playerpoints>();
    }

    /// <summary>
    /// Reads the Text of the `child`-th child of every direct child of `holder`, one string per
    /// listed item in child order.
    /// </summary>
    static string[] Items(GameObject holder, int child = 0)
    {
        return holder.transform.Cast<Transform>().Select(t => t.GetChild(child).GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void ScoreEventsFillThePointsTextTheItemsAndTheLists()
    {
        var points = Highway();
        // The total becomes -2 - 3 + 10 = 5, which is the "5" expected in the points text.
        points.RemovePoints(2, "A");
        points.RemovePoints(3, "B");
        points.AddPoints(10, "C");
        Engine.Step(0.02f);
        Assert.Equal("5", points.textpoints.text);
        var items = points.EventHolder.transform.Cast<Transform>().ToList();
        Assert.Equal(3, items.Count);
        // The third item's first child holds the name and signed amount, and its second child
        // holds the rank "3. ".
        Assert.Equal("C +10", items[2].GetChild(0).GetComponent<Text>().text);
        Assert.Equal("3. ", items[2].GetChild(1).GetComponent<Text>().text);
        // Penalty items are expected in red and awarded items in green, both with 0.6 alpha.
        Assert.Equal(new Color(1, 0, 0, 0.6f), items[0].GetComponent<Image>().color);
        Assert.Equal(new Color(0, 1, 0, 0.6f), items[2].GetComponent<Image>().color);
        // Events hold only the names, while the plus and minus lists also carry each signed
        // amount.
        Assert.Equal(new[] { "A", "B", "C" }, points.Events.Take(3).Select(t => t.text));
        Assert.Equal(new[] { "C +10" }, points.PLusTexts);
        Assert.Equal(new[] { "A -2", "B -3" }, points.MinusTexts);
    }

    [Fact]
    public void EndScenarioFillsTheFinalScreenAndFreezes()
    {
        var points = Highway();
        points.RemovePoints(2, "A");
        points.RemovePoints(3, "B");
        points.AddPoints(10, "C");
        // After the same events as above, the final screen is expected to show 10 gained, 5 lost
        // (2 + 3 shown unsigned) and 5 overall.
        GameObject.Find("_Events").SendMessage("EndScenario");
        Assert.False(points.UserUI.activeSelf);
        Assert.True(points.FinalScreen.activeSelf);
        Assert.Equal(new[] { "C +10" }, Items(points.CorrectHolder));
        Assert.Equal(new[] { "A -2", "B -3" }, Items(points.WrongHolder));
        Assert.Equal(new Color(1, 0, 0, 0.6f), points.WrongHolder.transform.GetChild(1).GetComponent<Image>().color);
        Assert.Equal(new Color(0, 1, 0, 0.6f), points.CorrectHolder.transform.GetChild(0).GetComponent<Image>().color);
        Assert.Equal(("10", "5", "5"), (points.PlusPOints.text, points.MinuslPOints.text, points.FinalPOints.text));
        // Ending the scenario is expected to pause audio and stop time.
        Assert.True(AudioListener.pause);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TimerCountsDownAndEndsTheScenarioOnce()
    {
        HighwayScene.Start();
        var points = GameObject.Find("_Events").GetComponent<Playerpoints>();
        points.UseTimeToEnd = true;
        // With MaxTime 3, after 0.5 s there are 2.5 s left and the text reads "00:02".
        points.MaxTime = 3;
        Engine.Run(0.5f);
        Assert.Equal("00:02", points.TimeText.text);
        points.AddPoints(1, "A");
        // At 2.9 s the scenario is still running, and by 3.9 s it has ended. A single entry in
        // CorrectHolder shows the one +1 event was listed once and not once per frame after time
        // ran out.
        Engine.Run(2.4f);
        Assert.True(points.UserUI.activeSelf);
        Engine.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Single(Items(points.CorrectHolder));
    }

    [Theory]
    [InlineData(75.25f, "#0:00.00", "1:15.25")]
    [InlineData(75.25f, "00.0", "15:2")]
    [InlineData(75.25f, "#00:00", "01:15")]
    [InlineData(75.25f, "mm:ss", "error")]
    public void FloatToTimeFormatsByItsFormat(float time, string format, string expected)
    {
        Assert.Equal(expected, new GameObject("P").AddComponent<Playerpoints>().FloatToTime(time, format));
    }

    [Theory]
    [InlineData("_Events", "LoadScene", 99)]
    [InlineData("_Events", "LoadScene", 0)]
    [InlineData("Loader", "loadLevel", 0)]
    [InlineData("_Events", "RestareStage", null)]
    public void SceneLoadingBuildsLevelZeroAnewWithTimeRunning(string target, string method, object level)
    {
        var old = Highway();
        new GameObject("Loader").AddComponent<LoadLevel>();
        // Points and a stopped clock are set first, so a "0" text and a timeScale of 1 show that
        // the scene was rebuilt and time was restarted.
        old.Points = 7;
        Time.timeScale = 0;
        // `level` is the SendMessage argument. Both 99 and 0 for LoadScene are expected to end in
        // level zero, and RestareStage gets no value.
        GameObject.Find(target).SendMessage(method, level);
        Engine.Step(0.02f);
        Engine.Step(0.02f);
        // Unity's bool conversion of a destroyed component is false, so this checks that the old
        // scene's Playerpoints is gone.
        Assert.False(old);
        Assert.Equal("0", GameObject.Find("_Events").GetComponent<Playerpoints>().textpoints.text);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RoadEventsAreSentOnceWhenTheCarReachesTheirPiece()
    {
        HighwayScene.Start();
        var roads = GameObject.Find("_RoadManager").GetComponent<RoadManager>();
        // Piece 2 raises the engine error and piece 3 turns on rain. The two status flags start
        // false.
        roads.CustomEvents = new[] { 2, 3 };
        roads.CustomEventsCall = new[] { "ErrorEngine", "EnableAfterTimeV" };
        roads.CustomEventsCallStatus = new bool[2];
        var error = GameObject.Find("_Events").GetComponent<EngineError>();
        var rain = error.GetComponent<EnableRain>();
        var car = GameObject.Find("Kooper").transform;
        Engine.Run(0.04f);
        Assert.True(error.EngineHaveError);
        Assert.False(rain.RainIsOn);
        // The error flag is cleared by hand so that the later check can show piece 2's event does
        // not fire again when the car comes back to z 150.
        error.EngineHaveError = false;
        car.position = new Vector3(HighwayScene.LaneX[1], 0.35f, 250f);
        Engine.Step(0.02f);
        Assert.True(rain.RainIsOn);
        car.position = new Vector3(HighwayScene.LaneX[1], 0.35f, 150f);
        Engine.Step(0.02f);
        Assert.Equal("2", roads.CurrentRoad);
        Assert.False(error.EngineHaveError);
    }

    [Fact]
    public void CustomIntDoesWhatEachIdSays()
    {
        var points = Highway();
        var events = points.gameObject;
        var car = GameObject.Find("Kooper").GetComponent<CarManager>();
        car.CarDamaged = true;
        // These six ids together are expected to add 30 points and record three +10 texts, clear
        // the car damage, set Multi to 130 and store 1 under "DiodiaAccident".
        foreach (var id in new[] { 0, 3, 2, 6, 1, 5 }) events.SendMessage("CustomInt", id);
        Assert.Equal(30, points.Points);
        Assert.False(car.CarDamaged);
        Assert.Equal(130f, car.Multi);
        Assert.Equal(1, PlayerPrefs.GetInt("DiodiaAccident"));
        // PlayerPrefs outlives the test, so the key is reset here.
        PlayerPrefs.SetInt("DiodiaAccident", 0);
        events.GetComponent<StartEngine>().EngineIsOn = true;
        // With the engine on, id 6 lowers the total from 30 to 28 and adds no plus text.
        events.SendMessage("CustomInt", 6);
        Assert.Equal(new[] { "ΤΟ ΕΛΑΣΤΙΚΟ ΕΠΙΔΙΟΡΘΩΤΗΚΕ +10", "Η ΒΛΑΒΗ ΑΠΟΚΑΤΑΣΤΑΘΗΚΕ +10", "Η ΜΠΑΤΑΡΙΑ ΕΠΙΔΙΟΡΘΩΘΗΚΕ +10" }, points.PLusTexts);
        Assert.Equal(28, points.Points);
    }

    [Fact]
    public void AutoMessageShowsAndClosesAndHelpScreenOpensAndCloses()
    {
        Engine.Reset();
        Engine.AddLevel(1, "Messages", () =>
        {
            var canvas = HighwayScene.Obj("Canvas", null, Vector3.zero);
            var message = canvas.AddComponent<AutoMessage>();
            message.messageHolder = HighwayScene.Obj("Holder", canvas, Vector3.zero);
            message.TextMessage = HighwayScene.Label("Text", message.messageHolder);
            message.messages = new[] { "one", "two" };
            message.TimeToClose = 2;
            canvas.AddComponent<HelpScreen>().HelpClone = HighwayScene.Obj("Help", canvas, Vector3.zero);
        });
        Engine.Load(1);
        Engine.Step(0.1f);
        var canvas = GameObject.Find("Canvas");
        var holder = canvas.transform.GetChild(0).gameObject;
        Assert.False(holder.activeSelf);
        // T2 only fills the text with "two". T1 then shows "one" and keeps the holder visible
        // through 1.9 s, and the holder is hidden by 2.1 s because TimeToClose is 2.
        canvas.SendMessage("SendMessageT2");
        Assert.Equal("two", holder.GetComponentInChildren<Text>().text);
        canvas.SendMessage("SendMessageT1");
        Engine.Run(1.9f, 0.1f);
        Assert.True(holder.activeSelf);
        Assert.Equal("one", holder.GetComponentInChildren<Text>().text);
        Engine.Run(0.2f, 0.1f);
        Assert.False(holder.activeSelf);
        // Closing removes "Canvas/Help", and opening brings an object at that path back.
        canvas.SendMessage("cLOSEWindow");
        Assert.False(GameObject.Find("Canvas/Help"));
        canvas.SendMessage("OpenWindow");
        Assert.True(GameObject.Find("Canvas/Help"));
    }
}
