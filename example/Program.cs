// The start: a console host that plays the engine's part, running the highway scene on typed commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// This is the seconds per simulated frame: wait runs in these steps, and a key press runs
    /// exactly one.
    /// </summary>
    const float Step = 0.02f;

    public static void Main()
    {
        HighwayScene.Start();
        Console.WriteLine("Highway drive. Commands: a key (T, Z, C, X, E, Q, L, H, I, V, ...), axis NAME VALUE, send OBJECT METHOD [NUMBER], wait SECONDS");
        int seen = 0;
        string line;
        // Input is read until it ends, and only then is the final score printed.
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            float number;
            // Numbers parse with the invariant culture, so 0.5 needs a dot whatever the machine's
            // locale.
            if (words[0] == "axis" && words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                Engine.SetAxis(words[1], number);
            else if (words[0] == "send" && words.Length >= 3)
            {
                // A whole number is sent as an int and any other as a float: send X M 3 passes int
                // 3, and 2.5 passes float 2.5. With no number, or one that does not parse, the
                // message has no argument.
                var target = GameObject.Find(words[1]);
                if (target == null) Console.WriteLine("no object " + words[1]);
                else if (words.Length > 3 && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    target.SendMessage(words[2], (int)number == number ? (object)(int)number : number);
                else target.SendMessage(words[2]);
            }
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                Engine.Run(number, Step);
                // Report prints only the events scored since the previous wait and returns the new
                // count.
                seen = Report(seen);
            }
            else if (words.Length == 1 && Enum.TryParse(words[0], true, out KeyCode key))
            {
                // Any other single word is tried as a KeyCode name, ignoring case, and one press
                // is followed by one step.
                Engine.Press(key);
                Engine.Step(Step);
            }
            else Console.WriteLine("unknown command: " + line);
        }
        var points = GameObject.Find("_Events").GetComponent<Playerpoints>();
        Console.WriteLine("points " + points.Points);
        Console.WriteLine("plus: " + string.Join("; ", points.PLusTexts));
        Console.WriteLine("minus: " + string.Join("; ", points.MinusTexts));
    }

    // One line: time, speed, lane, fuel, points, and each event scored since the last report.
    static int Report(int seen)
    {
        var car = GameObject.FindWithTag("Player").GetComponent<CarManager>();
        var points = GameObject.Find("_Events").GetComponent<Playerpoints>();
        var events = points.EventHolder.transform;
        Console.Write(string.Format(CultureInfo.InvariantCulture, "t={0:0.0}s speed={1}km/h lane={2} fuel={3:0.00}lt points={4}",
            Time.time, car.speed, car.MyLane, car.MyTank._currentFuel, points.Points));
        // Printing starts at index seen, and the returned child count becomes seen next time: with
        // 3 seen and 5 now, items 3 and 4 are printed.
        for (int i = seen; i < events.childCount; i++) Console.Write(" | " + events.GetChild(i).GetChild(0).GetComponent<UnityEngine.UI.Text>().text);
        Console.WriteLine();
        return events.childCount;
    }
}
