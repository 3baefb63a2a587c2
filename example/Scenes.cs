// The start: the host's part that Unity plays here, and no more. It builds StartScene and the levels in code with
// the objects, scripts and inspector values that the game's scripts look up, loads StartScene, runs the clock and
// sends typed clicks from standard input, one a line: "<object name or path> <method> [value]" or "wait <seconds>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    // Floors of the hint map: each room with its items.
    static readonly string[][] floors = {
        new[] { "Room1:FSAccessCard,Key", "Room2:Screwdriver" },
        new[] { "Room3:Flashlight", "Room4:Battery" },
        new[] { "Room5:Crowbar", "Bridge:Code" },
    };

    // Each level's hint items, in the order the hint button gives them.
    static readonly string[][] levelItems = {
        new[] { "FSAccessCard", "Key" },
        new[] { "Screwdriver", "Battery" },
        new[] { "Crowbar", "Code" },
        new[] { "Flashlight", "Key", "Code" },
    };

    /// <summary>
    /// Lines printed by the last Show, which each Show diffs against; it starts empty, so the first
    /// Show prints every active object with a +.
    /// </summary>
    static List<string> screen = new List<string>();

    /// <summary>
    /// Load builds and loads StartScene, and the first Show prints it. Each input line is then
    /// echoed and clicked, and the following Show prints what changed. When input ends,
    /// PlayerPrefs.Save writes the prefs to file, so the next run starts with them.
    /// </summary>
    static void Main()
    {
        Load();
        Show();
        // Show sits in the for's iterator, so it runs after every Click and never before the first
        // line is read.
        for (string line; (line = Console.ReadLine()) != null; Show()) {
            Console.WriteLine("> " + line);
            Click(line);
        }
        PlayerPrefs.Save();
    }

    // What a player would see change: each active object that appears (+) or goes (-), where it stands and its text.
    static void Show()
    {
        // Lines are compared as whole strings, so an object that moves or changes text shows as
        // one - and one +. Except works on sets, so two objects with identical lines print only
        // once.
        List<string> now = Host.objects.Where(go => go.activeInHierarchy).Select(View).ToList();
        foreach (string line in screen.Except(now))
            Console.WriteLine("  - " + line);
        foreach (string line in now.Except(screen))
            Console.WriteLine("  + " + line);
        screen = now;
    }

    /// <summary>
    /// Builds the path by walking up the parents, for example Panel-Map/HintMap/Floor1/Room1. The
    /// position is added only when the local position is not all zero, with a point as the decimal
    /// mark and at most two decimals, so a panel made at y -5000 reads " at (0, -5000, 0)". A
    /// UILabel's text is added only when it is not empty.
    /// </summary>
    static string View(GameObject go)
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            path = t.name + "/" + path;
        Vector3 p = go.transform.localPosition;
        string text = go.GetComponent<UILabel>()?.text;
        return path + (p.x != 0 || p.y != 0 || p.z != 0 ? string.Format(CultureInfo.InvariantCulture, " at ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z) : "")
            + (string.IsNullOrEmpty(text) ? "" : ": " + text);
    }

    /// <summary>
    /// Scene indexes follow the order of adding: StartScene is 0. Each level is named from the
    /// count before it is added, so the four levels become Level1 to Level4 at indexes 1 to 4. Each
    /// lambda captures its own items array, because a foreach variable is fresh on each pass.
    /// </summary>
    public static void Load()
    {
        Host.executionOrder.Add(typeof(GameFunctions));
        Host.scenes.Add(new KeyValuePair<string, Action>("StartScene", StartScene));
        foreach (string[] items in levelItems)
            Host.scenes.Add(new KeyValuePair<string, Action>("Level" + (Host.scenes.Count), () => Level(items)));
        // Application.LoadLevel only sets Host.pendingLevel to 0; Host.Frame is then called once
        // before Main's first Show.
        Application.LoadLevel(0);
        Host.Frame();
    }

    public static void Click(string line)
    {
        // There are at most three words, and the third keeps the rest of the line with its spaces,
        // so "PopupMessage Show Hello there" sends "Hello there". A blank line gives no words and
        // returns without a frame.
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // "wait 2.5" runs the clock 2.5 seconds and returns before Host.Frame. A wait whose number
        // does not parse falls through and is looked up as an object named wait.
        if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
            Host.Run(seconds);
            return;
        }
        GameObject go = GameObject.Find(words[0]);
        // A line with an object but no method word logs the same message, even when the object
        // exists.
        if (go == null || words.Length < 2)
            Debug.Log("No active object " + words[0] + " to send a message to");
        else if (words.Length == 2)
            go.SendMessage(words[1]);
        else
            go.SendMessage(words[1], int.TryParse(words[2], out int i) ? i : bool.TryParse(words[2], out bool b) ? b : words[2]);
        // Runs after every message, and also after a failed lookup.
        Host.Frame();
    }

    /// <summary>
    /// Only y is set, so objects placed elsewhere, such as Panel-Social, set their position
    /// afterwards. An object made inactive stays out of Show until it is activated.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(0, y, 0);
        go.SetActive(active);
        return go;
    }

    static UILabel Label(string name, GameObject parent) => Obj(name, parent).AddComponent<UILabel>();

    /// <summary>
    /// The header, the info and one label per item are all children of the panel, so they are
    /// addressed as Panel-RequesterMenu/Item1 and so on.
    /// </summary>
    static Requester Panel(string name, params string[] items)
    {
        GameObject panel = Obj(name, null, -5000);
        panel.AddComponent<UISprite>();
        Requester requester = panel.AddComponent<Requester>();
        requester.header = Label("Header", panel);
        requester.info = Label("Info", panel);
        requester.items = items.Select(item => Label(item, panel)).ToArray();
        return requester;
    }

    static void Popup()
    {
        GameObject popup = Obj("PopupMessage", null, -5000);
        popup.AddComponent<Messages>();
        Label("Label", popup);
    }

    /// <summary>
    /// gameController gets prefabs made by Host.Prefab from the AdC, tsFacebook and GameFunctions
    /// objects built just above, so those must exist before it.
    /// </summary>
    static void StartScene()
    {
        GameObject adc = Obj("AdC");
        adc.AddComponent<KeepMe>().renameTo = "AdC";
        GameObject ads = Obj("AdController", adc);
        ads.AddComponent<AdController>();
        ads.AddComponent<tsAdMob>();
        ads.AddComponent<tsChartBoost>();

        GameObject facebook = Obj("tsFacebook");
        facebook.AddComponent<Social>().sharePic = new Texture2D(64, 64);
        facebook.AddComponent<DontDestroy>();

        GameFunctions game = Obj("GameFunctions").AddComponent<GameFunctions>();
        game.bundleIdentifier = "com.dormeza.escapecruise";
        game.iTunesID = "000000000";
        game.gameName = "Escape From Cruise Ship";

        gameController controller = Obj("gameController").AddComponent<gameController>();
        controller.prefab_AdC = Host.Prefab(adc);
        controller.prefab_Facebook = Host.Prefab(facebook);
        controller.prefab_GameFunctions = Host.Prefab(game.gameObject);

        MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
        GameObject ship = Obj("Ship");
        menu.Ship = ship.transform;
        menu.shipHorn = Obj("Horn", ship).AddComponent<AudioSource>();
        menu.smoke1 = Obj("Smoke1", ship).AddComponent<ParticleEmitter>();
        menu.smoke2 = Obj("Smoke2", ship).AddComponent<ParticleEmitter>();
        // These three menus start inactive, so they do not show until a script activates them.
        menu.mainMenu = Obj("Menu", null, 0, false);
        menu.mainMenu2 = Obj("ContinueMenu", null, 0, false);
        menu.loading = Obj("Loading", null, 0, false);
        menu.requesterYN = Panel("Panel-RequesterYesNo").gameObject;

        GameObject social = Obj("Panel-Social");
        // Moved to x -220 after Obj, because Obj only sets y.
        social.transform.localPosition = new Vector3(-220, 0, 0);
        social.AddComponent<SocialPanel>().rateBtn = Obj("RateButton", social);

        Panel("Panel-RequesterInfoOK");
        Panel("Panel-RequesterFan").fanPage = "https://www.facebook.com/EscapeFromCruiseShip";
        Obj("ComingSoon").AddComponent<ComingSoon>();
        Popup();
    }

    /// <summary>
    /// Every level gets the same hint map; only the GUI's hintItems differ. Room and item objects
    /// start inactive. Each item becomes Item_&lt;name&gt; under its room, so Room1 holds
    /// Item_FSAccessCard and Item_Key.
    /// </summary>
    static void Level(string[] items)
    {
        GameObject gui = Obj("!_GUI");
        gui.AddComponent<InGameGUI>().hintItems = items;

        MapLogic map = Obj("Panel-Map").AddComponent<MapLogic>();
        map.inGameButtons = Obj("InGameButtons", gui);
        map.hintMap = Obj("HintMap", map.gameObject);
        map.mapInfoText = Label("Label-MapInfo", map.hintMap);
        for (int floor = 0; floor < floors.Length; floor++) {
            GameObject f = Obj("Floor" + (floor + 1), map.hintMap);
            foreach (string[] room in floors[floor].Select(r => r.Split(':'))) {
                GameObject r = Obj(room[0], f, 0, false);
                foreach (string item in room[1].Split(','))
                    Obj("Item_" + item, r, 0, false);
            }
        }

        GameObject purchase = Obj("HintsPurchase");
        purchase.AddComponent<Hints>();
        purchase.AddComponent<StoreKit>();
        InAppStore store = purchase.AddComponent<InAppStore>();
        // productIDs and prices pair up by index, so the 2-hint product is listed at $0.99.
        store.productIDs = new[] { "com.dormeza.escapecruise.2hints", "com.dormeza.escapecruise.5hints", "com.dormeza.escapecruise.removeads" };
        store.prices = new[] { "$0.99", "$1.99", "$2.99" };
        GameObject purchasePanel = Obj("Panel-Purchase", null, -5000);
        // Both buttons get a child named Label-Price, so a click has to use the full path, such as
        // Panel-Purchase/Button-2Hints/Price/Label-Price, to name one of them.
        foreach (string button in new[] { "Button-2Hints", "Button-5Hints" })
            Label("Label-Price", Obj("Price", Obj(button, purchasePanel)));
        Label("Label-HintsRequester", Obj("Panel-HintsRequester", null, -5000));

        Instructions help = Obj("Panel-Instructions").AddComponent<Instructions>();
        help.instructions = Obj("Instructions", help.gameObject, 0, false);
        Obj("NextButton", help.instructions);
        Obj("PrevButton", help.instructions);
        // Page1 to Page4 sit under Instructions, which starts inactive, so the pages stay hidden
        // until it is shown.
        help.pages = Enumerable.Range(1, 4).Select(page => Obj("Page" + page, help.instructions)).ToArray();

        Panel("Panel-RequesterMenu", "Item1", "Item2", "Item3");
        Obj("Panel-loading", null, -5000);
        Popup();
        Obj("ButtonShare").AddComponent<ButtonShare>();
        Obj("showAdOnNextSceneLoad").AddComponent<showAdOnNextSceneLoad>();
        Obj("!_FingerGestureObj");
    }
}
