// Does Unity's part for the game: builds the scene the scripts expect, as Unity's scene loader
// would, runs the frames, and turns typed commands into clicks, keys, waits and UI presses.
using System.Globalization;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Kitchen
{
    /// <summary>
    /// Fixed length of every frame in seconds. wait divides by it, so wait 2.5 runs 2.5 / 0.02 =
    /// 125 frames.
    /// </summary>
    public const float Frame = 0.02f;
    public const string Commands = "click NAME, key NAME, wait SECONDS, type TEXT, press NAME, look [NAME], render, quit";

    /// <summary>
    /// Each name is a field of BubleImage, set by reflection in BubleImage(). It also names a child
    /// object, with its first letter raised, so "langDone" gives a child "LangDone".
    /// </summary>
    static readonly string[] layers = { "langDone", "langMayo", "langCheese", "langKetchup", "parRohlik", "parParek", "parKetchup", "drinkBez", "drinkMal", "drinkPiv" };

    /// <summary>
    /// The kitchen lies in front of the game view and the menu 20 units away in front of the menu
    /// view; every clickable object is within 5 units of its own view. Art is a named placeholder.
    /// </summary>
    public static void Build()
    {
        // Clears the objects, scheduled calls, clock, quit flag and input, so a second Build
        // starts from an empty scene and doesn't add to the first.
        EngineLoop.Reset();
        GameObject gameView = Obj("GameView", null, 0, 1.5f);
        GameObject menuView = Obj("MenuView", null, 20, 1.5f);
        GameObject menuCanvas = Obj("MenuCanvas", null, 20, 2.5f, 3);
        GameObject camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        // Add matches field names by reflection, so each must be spelled exactly as the script
        // declares it.
        Add<MainCameraController>(camera, ("gamePosition", gameView.transform), ("menuPosition", menuView.transform), ("menuCanvas", menuCanvas));
        Obj("InteractionManager").AddComponent<InteractionManager>();

        // Prefabs are kept out of sight, under an inactive object.
        GameObject prefabs = Obj("Prefabs");
        // An inactive parent makes every child inactive in the hierarchy. GameObject.Find, Look
        // and the frame loop skip the prefab originals, while Instantiate can still copy them.
        prefabs.SetActive(false);
        GameObject holdPlane = Obj("HoldPlane", null, 0, 1.5f, 1.5f);
        // Turns the plane -90 degrees about x, so its up vector (0, 1, 0) becomes (0, 0, -1),
        // pointing back toward the views at z 0.
        holdPlane.transform.rotation = Quaternion.Euler(-90, 0, 0);
        // [..16] takes the first 16 names, DoughBall through Mustard, so the prefab at index i is
        // named after ItemType i. FinalLangos, FinalParek and other get no prefab.
        Add<HoldingManager>(Obj("HoldingManager"), ("holdPlane", holdPlane.transform), ("holdItemPrefabs", Prefabs(prefabs, Enum.GetNames<ItemType>()[..16])));

        Dispenser("DoughBowl", -2.4f, 2.4f, ItemType.DoughBall);
        Dispenser("RollBag", -1.6f, 2.4f, ItemType.RohlikRaw);
        Dispenser("SausageBox", -0.8f, 2.4f, ItemType.Parek);
        Dispenser("CheeseBowl", 0, 2.4f, ItemType.Cheese);
        // Only the stands pass a bottle, which is made as a child and set as objToHide. The other
        // dispensers get null there.
        Dispenser("MayoStand", 0.8f, 2.4f, ItemType.Mayo, "MayoBottle");
        Dispenser("KetchupStand", 1.6f, 2.4f, ItemType.Ketchup, "KetchupBottle");
        Dispenser("MustardStand", 2.4f, 2.4f, ItemType.Mustard, "MustardBottle");
        Dispenser("CupStack", -2.4f, 1.6f, ItemType.Cup);
        Tap("TapBez", -1.6f, ItemType.CupBez);
        Tap("TapMal", -0.8f, ItemType.CupMal);
        Tap("TapPiv", 0, ItemType.CupPiv);

        GameObject frier = Clickable("Frier", -2, 0.8f);
        Add<Frier>(frier, ("FryPosition", Obj("FryPan", frier).transform), ("audioSource", frier.AddComponent<AudioSource>()));
        GameObject cooker = Clickable("Cooker", -1, 0.8f);
        // Each spike holds a raw and a done child of the cooker, named Spike1Raw, Spike1Done and
        // so on.
        Add<RohlikCooker>(cooker, ("spikes", new[] { Spike(cooker, 1), Spike(cooker, 2) }));
        GameObject prep = Clickable("PrepStation", 0.4f, 0.8f);
        Add<PrepStation>(prep, ("prepPointLangos", Obj("LangosPoint", prep, -0.1f).transform), ("prepPointParek", Obj("ParekPoint", prep, 0.1f).transform),
            ("langosIngredientPrefabs", Prefabs(prefabs, "LangosDough", "LangosMayo", "LangosCheese", "LangosKetchup", "LangosServe", "LangosPlate")),
            ("parekIngredientPrefabs", Prefabs(prefabs, "ParekRohlik", "ParekSausage", "ParekMustard", "ParekKetchup", "ParekServe", "ParekPlate")));

        GameObject radio = Clickable("Radio", 0.8f, 1.6f);
        AudioSource radioStatic = Obj("RadioStatic", radio).AddComponent<AudioSource>();
        radioStatic.clip = new AudioClip { length = 3 };
        Add<Radio>(radio, ("sourceRadio", Obj("RadioMusic", radio).AddComponent<AudioSource>()), ("sourceStatic", radioStatic));
        // The bin carries the test interactable too, so one click reaches both.
        GameObject trash = Clickable("Trash", 1.6f, 1.6f);
        Add<TrashInteractable>(trash, ("audioSource", trash.AddComponent<AudioSource>()));
        trash.AddComponent<TestInteractable>();

        GameObject customer = Clickable("Customer", 2, 0.8f);
        GameObject bubble = Obj("Bubble", customer, 0, 1.2f);
        // A lazy query: n runs from 1 to 3 and set n gets n points, Point{n}.{i} at x 0.3 times i.
        // So set 2 holds Point2.1 at 0.3 and Point2.2 at 0.6. The objects are made only when the
        // query runs, here once by ToArray below. Running it twice would make the points twice.
        var points = Enumerable.Range(1, 3).Select(n => new BubleImagePoints { points = Enumerable.Range(1, n).Select(i => Obj($"Point{n}.{i}", bubble, 0.3f * i).transform).ToArray() });
        Add<CustumerBuble>(bubble, ("bubles", Enumerable.Range(1, 3).Select(n => Obj("Bubble" + n, bubble)).ToArray()),
            ("bubleImages", Enumerable.Range(1, 3).Select(n => BubleImage("Image" + n, bubble)).ToArray()), ("imagePoints", points.ToArray()));
        // Three orders: a langos; a parek with a drink; and a langos, a parek and a drink.
        Add<CustomerInteractable>(customer, ("custumerBuble", bubble.GetComponent<CustumerBuble>()),
            ("customOrders", new[] { Order(OrderType.Langos), Order(OrderType.Parek, OrderType.Drink), Order(OrderType.Langos, OrderType.Parek, OrderType.Drink) }));
        GameObject walk = Obj("Walk", customer, 0, 0, 0.5f);
        Animator[] characters = Enumerable.Range(1, 3).Select(n => Obj("Character" + n, walk).AddComponent<Animator>()).ToArray();
        characters[1].gameObject.SetActive(false);
        characters[2].gameObject.SetActive(false);
        Animator walker = walk.AddComponent<Animator>();
        // Event times count from the trigger. WalkOut calls StartWalk in the same frame and the
        // two other methods 1.5 s later. Due calls are sorted by time in a stable order, so
        // SetCustumer runs before StartWalkIn. Each call goes by name to every MonoBehaviour on
        // Walk.
        walker.AddClip("WalkOut", (0, "StartWalk"), (1.5f, "SetCustumer"), (1.5f, "StartWalkIn"));
        walker.AddClip("WalkIn", (1.5f, "StopWalk"), (1.5f, "CallReadyToOrder"));
        Add<CharacterWalkIn>(walk, ("charControllers", characters), ("walkController", walker));

        GameObject timer = Obj("Timer", null, 0, 3, 3);
        GameObject timerBoard = Obj("TimerBoard", timer);
        Add<Timer>(timer, ("TimerBoard", timerBoard), ("text", Obj("TimerText", timerBoard).AddComponent<TextMeshProUGUI>()));
        // The leaderboard stands at x 18, near the menu view at x 20 and far from the game view at
        // x 0.
        GameObject board = Obj("LeaderBoard", null, 18, 2.5f, 3);
        GameObject nameBoard = Obj("NameBoard", board);
        Button confirm = Obj("Confirm", nameBoard).AddComponent<Button>();
        LeaderBoard leaderBoard = Add<LeaderBoard>(board, ("lbText", Obj("BoardText", board).AddComponent<TextMeshProUGUI>()), ("nameBoard", nameBoard),
            ("timeText", Obj("TimeText", nameBoard).AddComponent<TextMeshProUGUI>()), ("inputField", Obj("NameInput", nameBoard).AddComponent<TMP_InputField>()));
        confirm.onClick.AddListener(leaderBoard.ConfirmName);

        Add<MainMenuInteractable>(Clickable("Play", 19, 1.5f), ("menuAction", MainMenuInteractable.MenuActions.Play));
        Add<MainMenuInteractable>(Clickable("Endless", 20, 1.5f), ("menuAction", MainMenuInteractable.MenuActions.Endless));
        Add<MainMenuInteractable>(Clickable("Quit", 21, 1.5f), ("menuAction", MainMenuInteractable.MenuActions.Quit));
        MainMenu mainMenu = menuCanvas.AddComponent<MainMenu>();
        GameObject quitButton = Obj("QuitButton", menuCanvas);
        quitButton.AddComponent<Button>().onClick.AddListener(mainMenu.QuitGame);
        Add<PlayAudioOnClick>(quitButton, ("audioSource", quitButton.AddComponent<AudioSource>()));

        Add<PrerenderingOrders>(Obj("Prerenderer"), ("rt", new RenderTexture(64, 64)));
        // This frame runs Start on every active script before the first command. Add has already
        // set the fields by then.
        EngineLoop.Step(Frame);
    }

    /// <summary>Runs one typed command and at least one frame; false once the game has quit.</summary>
    public static bool Run(string line)
    {
        // Splits at the first space only, so "type a b" gives the command "type" and the argument
        // "a b". An empty line gives the command "" and lands in default.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        int frames = 1;
        switch (words[0])
        {
            case "click":
                GameObject target = Find(arg);
                if (target != null)
                {
                    // Puts the mouse where the camera sees the target's position and presses
                    // button 0. The press lasts only the frame run below, because Step clears
                    // presses at its end.
                    Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
                    Input.PressMouseButton(0);
                }
                break;
            case "key":
                // Enum.TryParse is case-sensitive, so "key space" fails while "key Space" works. A
                // number also parses.
                if (Enum.TryParse(arg, out KeyCode key))
                    Input.PressKey(key);
                else
                    Console.WriteLine("no key named " + arg);
                break;
            case "wait":
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    frames = Math.Max(1, (int)MathF.Round(seconds / Frame));
                else
                    Console.WriteLine("wait takes seconds, e.g. wait 2.5");
                break;
            case "type":
                // Takes the first object, in creation order, that is active in the hierarchy and
                // has a TMP_InputField. In this scene only NameInput has one, so type works only
                // while NameBoard and LeaderBoard are active.
                TMP_InputField field = EngineLoop.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<TMP_InputField>()).FirstOrDefault(f => f != null);
                if (field != null)
                    field.text = arg;
                else
                    Console.WriteLine("no input field is visible");
                break;
            case "press":
                GameObject pressed = Find(arg);
                Button button = pressed?.GetComponent<Button>();
                // Invokes the listeners directly, with no raycast, so any active named button
                // works whatever the camera faces.
                if (button != null)
                    button.onClick.Invoke();
                else if (pressed != null)
                    Console.WriteLine(arg + " is no button");
                break;
            case "look":
                Look(arg);
                break;
            case "render":
                // Finds the instance method marked with the context menu item "Render" and calls
                // it on the scene's PrerenderingOrders, as choosing that menu item in Unity would.
                typeof(PrerenderingOrders).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .First(m => m.GetCustomAttribute<UnityEngine.ContextMenu>()?.menuItem == "Render").Invoke(Object.FindObjectOfType<PrerenderingOrders>(), null);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (" + Commands + ")");
                break;
        }
        for (int i = 0; i < frames; i++)
            EngineLoop.Step(Frame);
        // Application.Quit sets hasQuit, so either the quit command or a script that quits ends
        // Program's loop.
        return !EngineLoop.hasQuit;
    }

    static GameObject Find(string name)
    {
        // Returns the first active object of that name in creation order, so among duplicate names
        // only the earliest active one is reached. A miss is reported, and callers skip the null.
        GameObject obj = GameObject.Find(name);
        if (obj == null)
            Console.WriteLine("nothing visible is named " + name);
        return obj;
    }

    static void Look(string name)
    {
        // With no name, prints every root and its subtree. With a name, prints only that object,
        // or nothing when Find fails.
        var tops = name == "" ? EngineLoop.objects.Where(o => o.transform.parent == null) : new[] { Find(name) };
        foreach (GameObject top in tops.Where(o => o != null))
            Print(top.transform, "");
        HoldingManager hold = HoldingManager.instance;
        string kind = hold.heldObjType == ItemType.FinalLangos ? " " + hold.finalLangosType : hold.heldObjType == ItemType.FinalParek ? " " + hold.finalParekType : "";
        Console.WriteLine("held: " + (hold.heldObj == null ? "nothing" : $"{hold.heldObj.name} ({hold.heldObjType}{kind})"));
    }

    static void Print(Transform t, string indent)
    {
        // Checks activeSelf only. Because an inactive object stops the recursion, its whole
        // subtree is left out too.
        if (!t.gameObject.activeSelf)
            return;
        // Input field text is used only when there is no TextMeshProUGUI. Line breaks become " | "
        // so each object stays on one line.
        string text = t.GetComponent<TextMeshProUGUI>()?.text ?? t.GetComponent<TMP_InputField>()?.text;
        Console.WriteLine(indent + t.name + " " + t.position + (text == null ? "" : ": \"" + text.Replace("\n", " | ") + "\""));
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), indent + "  ");
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        // worldPositionStays false keeps the given coordinates local to the parent; a null parent
        // leaves a root.
        obj.transform.SetParent(parent?.transform, false);
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    static GameObject Clickable(string name, float x, float y)
    {
        GameObject obj = Obj(name, null, x, y, 3);
        obj.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        return obj;
    }

    /// <summary>Adds the script and sets its serialized fields, private ones too.</summary>
    static T Add<T>(GameObject obj, params (string field, object value)[] fields) where T : Component, new()
    {
        // AddComponent runs Awake before the loop sets the fields, so Awake sees their defaults
        // and Start sees the values. Private fields of a base class aren't found. A misspelled
        // name makes GetField return null, and SetValue then throws.
        T component = obj.AddComponent<T>();
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }

    static GameObject[] Prefabs(GameObject under, params string[] names) => names.Select(n => Obj(n, under)).ToArray();

    static void Dispenser(string name, float x, float y, ItemType item, string bottle = null)
    {
        GameObject dispenser = Clickable(name, x, y);
        Add<ItemDispenser>(dispenser, ("itemToGive", item), ("objToHide", bottle == null ? null : Obj(bottle, dispenser)));
    }

    static void Tap(string name, float x, ItemType drink)
    {
        GameObject tap = Clickable(name, x, 1.6f);
        Add<Pipa>(tap, ("drintType", drink), ("fillStages", Enumerable.Range(0, 4).Select(i => Obj(name + "Stage" + i, tap)).ToArray()), ("audioSource", tap.AddComponent<AudioSource>()));
    }

    static RohlikSpike Spike(GameObject cooker, int n) =>
        new RohlikSpike { uncookedRohlik = Obj($"Spike{n}Raw", cooker), doneRohlik = Obj($"Spike{n}Done", cooker) };

    static BubleImage BubleImage(string name, GameObject bubble)
    {
        GameObject image = Obj(name, bubble);
        // For "langDone" this sets field langDone to a new child LangDone. The cast to object
        // makes each tuple fit Add's params.
        return Add<BubleImage>(image, layers.Select(l => (l, (object)Obj(char.ToUpper(l[0]) + l[1..], image))).ToArray());
    }

    static CustomOrder Order(params OrderType[] items) => new CustomOrder { orderItems = items.ToList() };
}
