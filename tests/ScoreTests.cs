using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreTests
{
    [Fact]
    public void ScoreEventsFillThePointsTextTheItemsAndTheLists()
    {
        HighwayScene.Start();
        Engine.Step(0.02f);
        var points = GameObject.Find("_Events").GetComponent<Playerpoints>();
        points.RemovePoints(2, "A");
        points.RemovePoints(3, "B");
        points.AddPoints(10, "C");
        Engine.Step(0.02f);
        Assert.Equal("5", points.textpoints.text);
        var items = points.EventHolder.transform.Cast<Transform>().ToList();
        Assert.Equal(3, items.Count);
        Assert.Equal("C +10", items[2].GetChild(0).GetComponent<Text>().text);
        Assert.Equal("3. ", items[2].GetChild(1).GetComponent<Text>().text);
        Assert.Equal(new Color(1, 0, 0, 0.6f), items[0].GetComponent<Image>().color);
        Assert.Equal(new Color(0, 1, 0, 0.6f), items[2].GetComponent<Image>().color);
        Assert.Equal(new[] { "A", "B", "C" }, points.Events.Take(3).Select(t => t.text));
        Assert.Equal(new[] { "C +10" }, points.PLusTexts);
        Assert.Equal(new[] { "A -2", "B -3" }, points.MinusTexts);
    }
}
