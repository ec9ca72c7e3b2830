// Plays the example's own scene through its typed commands, as a player does.
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's scene from tests by feeding text commands to Kitchen.Run, after Start has
/// cleared PlayerPrefs, seeded Random, captured the console in Output and built the scene. Helpers
/// chain commands: Serve reads an item name, as produced by Order, builds it and clicks the
/// customer. Shown, Text and Order look scene objects up by name. The state is static, and the
/// assembly attribute runs tests one at a time.
/// </summary>
static class Player
{
    public static StringWriter Output { get; private set; }

    /// <summary>A fresh scene with empty PlayerPrefs and a seeded Random.</summary>
    public static void Start()
    {
        PlayerPrefs.DeleteAll();
        // Saving right after clearing overwrites the file, so prefs left on disk by an earlier run
        // are gone too.
        PlayerPrefs.Save();
        UnityEngine.Random.InitState(7);
        Output = new StringWriter();
        // Debug.Log writes to Console, so every log line lands in Output.
        Console.SetOut(Output);
        Kitchen.Build();
    }

    /// <summary>Runs the commands; false once the game has quit.</summary>
    public static bool Do(params string[] commands)
    {
        bool running = true;
        // Only the last command's result is kept.
        foreach (string command in commands)
            running = Kitchen.Run(command);
        return running;
    }

    public static HoldingManager Hand => HoldingManager.instance;
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

    public static void PlaceDoneDough() => Do("click DoughBowl", "click Frier", "wait 3.5", "click Frier", "click PrepStation");
    public static void PlaceDoneRoll() => Do("click RollBag", "click Cooker", "wait 2.5", "click Cooker", "click PrepStation");

    public static void MakeLangos(bool mayo, bool cheese, bool ketchup)
    {
        PlaceDoneDough();
        Add(mayo, "MayoStand");
        Add(cheese, "CheeseBowl");
        Add(ketchup, "KetchupStand");
        Do("click PrepStation");
    }

    public static void MakeParek(bool parek, bool mustard, bool ketchup)
    {
        PlaceDoneRoll();
        Add(parek, "SausageBox");
        Add(mustard, "MustardStand");
        Add(ketchup, "KetchupStand");
        Do("click PrepStation");
    }

    static void Add(bool topping, string dispenser)
    {
        // A topping takes two clicks, the dispenser and then the station.
        if (topping)
            Do("click " + dispenser, "click PrepStation");
    }

    /// <summary>The bubble's shown layers, one string an ordered item.</summary>
    public static List<string> Order() => Enumerable.Range(1, 3)
        .Select(n => GameObject.Find("Image" + n).transform)
        .Select(image => string.Join(" ", Enumerable.Range(0, image.childCount).Select(image.GetChild).Where(l => l.gameObject.activeSelf).Select(l => l.name)))
        .Where(item => item != "").ToList();

    public static void Serve(string item)
    {
        // Layer names are matched by substring, so "LangMayo LangKetchup" gives MakeLangos(true,
        // false, true); a parek always gets the sausage and never mustard, and any other item
        // names its tap by what follows its fifth character.
        if (item.StartsWith("Lang"))
            MakeLangos(item.Contains("LangMayo"), item.Contains("LangCheese"), item.Contains("LangKetchup"));
        else if (item.StartsWith("Par"))
            MakeParek(true, false, item.Contains("ParKetchup"));
        else
            Do("click CupStack", "click Tap" + item[5..], "wait 5.5", "click Tap" + item[5..]);
        Do("click Customer");
    }
}
