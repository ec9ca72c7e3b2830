/*
 * Drives whole game sessions through the static Player helpers. Each test scripts clicks, key
 * presses, typing and simulated waits with Do, then checks visible objects, UI text, the held item
 * and logged output. Covered here are customer orders, the timed-run leaderboard, endless mode,
 * the timer display, camera easing, quitting, the radio and PNG rendering. The leaderboard tests
 * rebuild the kitchen with Kitchen.Build to show that saved times carry over.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;
using static Player;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so each test begins from a fresh Start.
    /// </summary>
    public GameTests() => Start();

    [Fact]
    public void ServedCustomerWalksOutAndTheNextOneOrders()
    {
        Do("click Endless", "wait 2");
        List<string> order = Order();
        // The bubble name ends in the order's item count, so a two-item order shows Bubble2.
        Assert.True(Shown("Bubble" + order.Count));
        // Clicking the customer while holding an empty cup must leave the order and the held cup
        // unchanged.
        Do("click CupStack", "click Customer");
        Assert.Equal(ItemType.Cup, Hand.heldObjType);
        Assert.Equal(order, Order());

        // The cup goes in the trash first so that Serve starts with an empty hand.
        Do("click Trash");
        Serve(order[0]);
        Assert.Equal(order.Count - 1, Order().Count);
        foreach (string item in order.Skip(1))
            Serve(item);
        Assert.Empty(Order());
        // The served customer is still visible right after the last item; within 3.1 seconds it
        // leaves and the next customer orders.
        Assert.True(Shown("Character1"));
        Do("wait 3.1");
        Assert.False(Shown("Character1"));
        Assert.NotEmpty(Order());
    }

    [Fact]
    public void TimedRunGoesOnTheBoardAndTheBoardIsKeptToTheNextStart()
    {
        // Two entries are already on the board before the first test step runs.
        Assert.Equal("\n1. Alex 02:35\n2. Dana 03:00", Text("BoardText"));
        Do("click Play", "wait 2");
        // After two seconds of play the timer reads 00:02.
        Assert.Equal("00:02", Text("TimerText"));
        for (int customer = 0; customer < 3; customer++)
        {
            // The name entry must stay hidden until the third customer has been served.
            Assert.False(Shown("NameBoard"));
            Order().ForEach(Serve);
            Do("wait 3.1");
        }
        // The final time is the last five characters of the message, in mm:ss form.
        string time = Text("TimeText")[^5..];
        Assert.Equal("You got a time of " + time, Text("TimeText"));
        Do("type Zed", "press Confirm");
        Assert.Equal($"\n1. Zed {time}\n2. Alex 02:35\n3. Dana 03:00", Text("BoardText"));
        Assert.False(Shown("TimerBoard") || Shown("NameBoard"));

        // The assertion expects Do to return false once the game has quit; the kitchen is then
        // rebuilt to show that the board entry persists.
        Assert.False(Do("quit"));
        Kitchen.Build();
        Assert.Equal($"\n1. Zed {time}\n2. Alex 02:35\n3. Dana 03:00", Text("BoardText"));
    }

    [Fact]
    public void EndlessModeOrdersAtRandomWithoutTimer()
    {
        Do("click Endless", "wait 2");
        Assert.InRange(Order().Count, 1, 3);
        // The console output must contain a line of one to three item names, each starting with
        // Langos, Rohlik or Cup.
        Assert.Matches(@"\n((Langos|Rohlik|Cup)\w*){1,3}\r?\n", Output.ToString());
        Assert.False(Shown("TimerBoard"));
    }

    [Fact]
    public void OneServeTakesOneOfTwoIdenticalLinesAndAWrongItemNone()
    {
        // Two identical drink lines check that one matching serve removes only one line, while a
        // wrong drink removes none.
        var order = new Order { orderItems = new List<OrderItem> { new OrderItem { orderType = OrderType.Drink, drinkOrder = ItemType.CupBez }, new OrderItem { orderType = OrderType.Drink, drinkOrder = ItemType.CupBez } } };
        Assert.True(order.CheckForOrder(ItemType.CupBez));
        Assert.False(order.CheckForOrder(ItemType.CupPiv));
        Assert.Single(order.orderItems);
    }

    [Fact]
    public void BoardKeepsFastestFirstEqualTimesBelowAndAtMostEight()
    {
        LeaderBoard board = Object.FindObjectOfType<LeaderBoard>();
        board.AddTime("Eve", 155);
        board.AddTime("Ned", 605);
        foreach (string name in new[] { "A", "B", "C", "D" })
            board.AddTime(name, 700);
        board.AddTime("Zed", 30);
        board.AddTime("Slow", 999);
        board.UpdateBoard();
        // The 155-second time (02:35) ties the existing 02:35 and is placed below it; 605 s shows
        // as 10:05 and 700 s as 11:40. The fourth 700-second entry and the 999-second entry fall
        // off because the board keeps only eight.
        string expected = "\n1. Zed 00:30\n2. Alex 02:35\n3. Eve 02:35\n4. Dana 03:00\n5. Ned 10:05\n6. A 11:40\n7. B 11:40\n8. C 11:40";
        Assert.Equal(expected, Text("BoardText"));

        // Saving PlayerPrefs before the rebuild shows that the board is reloaded from stored
        // preferences.
        PlayerPrefs.Save();
        Kitchen.Build();
        Assert.Equal(expected, Text("BoardText"));
    }

    [Fact]
    public void RunningTimerShowsMinutesAndSeconds()
    {
        // 65.5 seconds shows as 01:05, so fractions are dropped; after 540 more seconds (605.5 in
        // total) the display reads 10:05.
        Do("click Play", "wait 65.5");
        Assert.Equal("01:05", Text("TimerText"));
        Do("wait 540");
        Assert.Equal("10:05", Text("TimerText"));
    }

    [Fact]
    public void SameCharacterNeverComesTwiceInARow()
    {
        CharacterWalkIn walk = Object.FindObjectOfType<CharacterWalkIn>();
        // Single throws unless exactly one character controller is active, so each check also
        // confirms that only one customer is shown.
        string Current() => walk.charControllers.Single(c => c.gameObject.activeSelf).name;
        for (int i = 0; i < 20; i++)
        {
            string before = Current();
            walk.SetCustumer();
            Assert.NotEqual(before, Current());
        }
    }

    [Fact]
    public void CameraEasesToTheKitchenAndBackOnEscape()
    {
        Transform camera = Camera.main.transform;
        // The menu camera sits at x = 20. After 0.7 seconds it is partway to the kitchen at x = 0,
        // and it arrives there within 1.7 seconds.
        Assert.Equal(20, camera.position.x, 3);
        Do("click Play", "wait 0.7");
        Assert.InRange(camera.position.x, 5, 15);
        Do("wait 1");
        Assert.Equal(0, camera.position.x, 3);
        Do("key Escape", "wait 2");
        Assert.Equal(20, camera.position.x, 3);
    }

    [Fact] // with the inspector's skip-menu option on
    public void SkipMenuStartsAndStaysInTheKitchen()
    {
        var controller = Object.FindObjectOfType<MainCameraController>();
        const BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
        // Reflection sets the private skipMenu field and reruns the private Start, since neither
        // is public.
        typeof(MainCameraController).GetField("skipMenu", own).SetValue(controller, true);
        typeof(MainCameraController).GetMethod("Start", own).Invoke(controller, null);
        Do("wait 0.1");
        Assert.Equal(0, Camera.main.transform.position.x, 3);
    }

    [Fact]
    public void QuitOnTheMenuEndsTheGame()
    {
        Assert.True(Do("click Endless"));
        // Escape returns to the menu, where Quit must end the game.
        Assert.False(Do("key Escape", "wait 2", "click Quit"));
    }

    [Fact]
    public void QuitButtonClicksAndEndsTheGame()
    {
        Assert.False(Do("press QuitButton"));
        Assert.Contains("Exited game", Output.ToString());
        Assert.Contains("[audio] QuitButton plays", Output.ToString());
    }

    [Fact]
    public void RadioStepsItsVolumeAndStaticBreaksInForOneClip()
    {
        Do("click Endless", "wait 2");
        AudioSource music = GameObject.Find("RadioMusic").GetComponent<AudioSource>();
        AudioSource noise = GameObject.Find("RadioStatic").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        foreach (float volume in new[] { 1f, 0.3f, 0.01f })
        {
            Do("click Radio");
            Assert.Equal(volume, music.volume);
        }
        // The count starts at 2 to include the initial two-second wait, so it measures the seconds
        // until static begins.
        int waited = 2;
        for (; !noise.isPlaying; waited++)
            Do("wait 1");
        Assert.InRange(waited, 40, 151);
        // While static plays the music is paused, and after 3 seconds the music is back and the
        // static has stopped.
        Assert.False(music.isPlaying);
        Do("wait 3");
        Assert.True(music.isPlaying);
        Assert.False(noise.isPlaying);
    }

    [Fact]
    public void RenderWritesAPngOfTheRenderTexturesSize()
    {
        string folder = Path.Combine(Application.dataPath, "RenderOutput");
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
        Do("render");
        byte[] png = File.ReadAllBytes(Directory.GetFiles(folder).Single());
        // These are the eight bytes of the standard PNG file signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, png[..8]);
        // Bytes 16 to 23 are the IHDR width and height as big-endian 32-bit integers, here 64 by
        // 64.
        Assert.Equal(new byte[] { 0, 0, 0, 64, 0, 0, 0, 64 }, png[16..24]);
        Assert.Contains("Kb was saved as: " + folder, Output.ToString());
    }
}
