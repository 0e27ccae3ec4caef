// The scene that Unity would load for the scripts of src/ (engine scenes are not written, so the
// start builds it in code), with the fields set as the Inspector would, each button's onClick,
// and the commands that stand for a player's taps. The tests build this same scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.scriptGame;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the object tree the scripts run on, then acts as the player: Run turns a command into a
/// button action, an input flag, a touch pair, a drag sequence or field text, lets the player loop
/// run, and prints Screen. Build must finish before any Run, because Run and Screen read the
/// panels, buttons, Grid and Tray that Build fills.
/// </summary>
public class Scene
{
    /// <summary>The fixed frame step, and the time each command lets the game run before it prints.</summary>
    public const float Step = 0.02f, AfterCommand = 0.2f;
    /// <summary>
    /// Centres of the four columns and rows of both 4x4 grids: x is cells[i % 4] and y is -cells[i
    /// / 4]. For example, cell 6 (row 1, column 2) sits at (70, 80). Nearest maps a position back
    /// to an index.
    /// </summary>
    static readonly int[] cells = { -230, -80, 70, 220 };

    public MainGame MG;
    public MenuScript MS;
    public DemoGame DG;
    public Game2 G2;
    public ServerCreate SC;
    public bar Bar;
    /// <summary>
    /// Grid holds the 16 word-builder slots g0..g15 and Tray holds the 18 tile slots t0..t17; Lines
    /// skips both, and WordBuilder and Drag read them directly.
    /// </summary>
    public Transform Grid, Tray;
    /// <summary>
    /// Text fields that the type command may fill, keyed by the short name given to Field.
    /// </summary>
    public readonly Dictionary<string, Text> Fields = new Dictionary<string, Text>();
    /// <summary>
    /// Panels in creation order, which is the order in which Screen prints the active ones.
    /// </summary>
    readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Each button paired with the action a tap on it runs. Run looks buttons up here by name, and
    /// names shared across panels (menu, back, replay) are told apart only by which one is active.
    /// </summary>
    readonly List<KeyValuePair<Button, Action>> buttons = new List<KeyValuePair<Button, Action>>();

    public static Scene Build()
    {
        // Clears the objects, network, input and cached PlayerPrefs left by an earlier Build,
        // since every new GameObject registers itself with the player loop.
        Engine.Reset();
        Scene s = new Scene();
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // MenuScript first: its Start seeds the settings that MainGame.Start then shows.
        s.MS = camera.AddComponent<MenuScript>();
        s.MG = camera.AddComponent<MainGame>();
        s.DG = camera.AddComponent<DemoGame>();
        s.G2 = camera.AddComponent<Game2>();
        MainGame mg = s.MG;
        MenuScript ms = s.MS;
        s.G2.bank = new GameObject("Bank");
        s.G2.bank.AddComponent<bank>();
        mg.Net = new GameObject("Net");
        mg.Net.AddComponent<NetworkView>();
        s.SC = mg.Net.AddComponent<ServerCreate>();
        GameObject soundbox = new GameObject("soundbox");
        ms.soundbox = soundbox;
        mg.Chep = soundbox.AddComponent<AudioSource>();
        mg.AnimSpeed = 1500;

        // 104 letter sprites, four sets of A..Z. Each name is the letter followed by the set
        // number, so i = 27 gives 'B' + "2" = B2.
        ms.PlasticLetters = Enumerable.Range(0, 104).Select(i => new Sprite { name = (char)('A' + i % 26) + (i / 26 + 1).ToString() }).ToArray();
        ms.PlasticBox = Enumerable.Range(1, 15).Select(i => new Sprite { name = i.ToString() }).ToArray();
        mg.PointColor = new[] { new Sprite { name = "solved" }, new Sprite { name = "not solved" } };

        GameObject menu = s.Panel("MainMenu", true);
        mg.MainMenu = menu;
        mg.InputNic = Label("Nick", menu);
        mg.RangTitle = Label("Rank", menu);
        mg.MainCoins = Label("Coins", menu);
        mg.LevelStat = Label("StatLevel", menu);
        mg.ScoreStat = Label("StatScore", menu);
        mg.StatText = Label("Stats", menu);
        mg.BestTime = Label("BestTime", menu);
        mg.ChangeNick = s.Field("nick", Label("NickField", menu));
        s.Bar = menu.AddComponent<bar>();
        s.Bar.Bar = new GameObject("Scrollbar").AddComponent<Scrollbar>();
        s.Bar.Bar.transform.SetParent(menu.transform);

        GameObject game = s.Panel("GamePanel", false);
        mg.GamePanel = game;
        GameObject board = Child("Board", game);
        // Sixteen places but only 15 tiles: index 15 stays null, leaving one empty cell, which
        // Board skips and prints as a dot.
        mg.go = new Button[16];
        for (int i = 0; i < 15; i++)
        {
            // Declared inside the loop so each click lambda captures its own name, written row
            // then column. For example, i = 13 gives "3-1" at (-80, -220).
            string name = i / 4 + "-" + i % 4;
            mg.go[i] = s.Btn(name, board, () => mg.ClickBTN(name));
            mg.go[i].transform.localPosition = new Vector2(cells[i % 4], -cells[i / 4]);
        }
        mg.point = Enumerable.Range(1, 4).Select(i => Child("Row" + i, game).AddComponent<Image>()).ToArray();
        ms.PointNumber = Enumerable.Range(1, 4).Select(i => Label("Word" + i, Child("WordBox" + i, game))).ToArray();
        mg.getLvl = Label("Level", game);
        mg.NickName1 = Label("Rank", game);
        mg.timer_p = Label("Time", game);
        mg.Score_T = Label("Score", game);
        mg.CoinsIcon = Child("CoinsIcon", game);
        mg.coinsInGame = Label("Coins", mg.CoinsIcon);
        mg.MainText = Child("MainText", game);
        Label("Tap", mg.MainText).text = "TAP TO START";
        mg.BTNHint = s.Btn("hint", game, mg.Hints).gameObject;
        s.Btn("pause", game, mg.setUnsetPause);
        s.Btn("replay", game, mg.Replay);
        s.Btn("menu", game, mg.ToMainMenu);
        s.Btn("leave", game, s.SC.Disconecting);

        GameObject finish = s.Panel("FinishPanel", false);
        mg.FinishPanel = finish;
        mg.FinishText = Label("Result", finish);
        s.Btn("next", finish, () => { finish.SetActive(false); mg.nwGame(); });
        s.Btn("new", finish, () => { game.SetActive(true); mg.CLicNewGame(); });
        s.Btn("menu", finish, () => { finish.SetActive(false); menu.SetActive(true); mg.ChenhState(4); });

        GameObject settings = s.Panel("SettingsPanel", false);
        mg.SettingsPanel = settings;
        ms.LvlChCur = Label("Level", settings);
        ms.SoubdBtn = Label("Sound", settings);
        ms.BtnLight = Label("Light", settings);
        ms.BtnNumber = Label("Number", settings);
        s.Btn("sound", settings, ms.ClicSOund);
        s.Btn("light", settings, ms.BtnNintLight);
        s.Btn("number", settings, ms.BtnNumberKlick);
        s.Btn("level+", settings, () => ms.PlusMinusLvl(1));
        s.Btn("level-", settings, () => ms.PlusMinusLvl(-1));
        string[] skins = { "plastic", "pixel", "stone", "wooden" };
        for (int i = 0; i < skins.Length; i++)
        {
            // A fresh copy for each lambda; capturing i directly would make every skin button call
            // chap with the loop's final value, 4.
            int skin = i;
            s.Btn(skins[i], settings, () => ms.chap(skin));
        }
        s.Btn("purchase", settings, ms.pr);
        s.Btn("back", settings, () => { settings.SetActive(false); menu.SetActive(true); });

        GameObject inApp = s.Panel("InAppPanel", false);
        mg.InAppPanel = inApp;
        Label("Offer", inApp).text = "UNLOCK THIS IN THE STORE";
        s.Btn("close", inApp, () => { inApp.SetActive(false); settings.SetActive(true); });

        GameObject words = s.Panel("Game2panel", false);
        s.G2.Game2panel = words;
        s.G2.lvl2game = Label("Level", words);
        s.G2.Nick2game = Label("Nick", words);
        s.G2.timerss = Label("Time", words);
        s.G2.points = Enumerable.Range(1, 4).Select(i => Child("Row" + i, words).AddComponent<Image>()).ToArray();
        GameObject inventory = Child("Inventory", words);
        // Sets Inventory's non-public slots field to the Grid transform, as the Inspector would,
        // and keeps that transform in Grid. The string must match the field name exactly, or
        // GetField returns null and the SetValue call throws.
        typeof(Inventory).GetField("slots", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(inventory.AddComponent<Inventory>(), s.Grid = Child("Grid", inventory).transform);
        // The tray is both Tray here and the word game's panelScroll.
        s.G2.panelScroll = s.Tray = Child("Tray", inventory).transform;
        for (int i = 0; i < 16; i++)
            Child("g" + i, s.Grid.gameObject).AddComponent<Slot>().transform.localPosition = new Vector2(cells[i % 4], -cells[i / 4]);
        s.G2.boxic = new Image[18];
        // Eighteen tray slots in one line at y = -400 and x = -400 + 50i, so t0 is at -400 and t17
        // at 450. Each slot holds a child named letter with the drag handler, a CanvasGroup whose
        // blocksRaycasts Drag checks, and the Image kept in boxic.
        for (int i = 0; i < 18; i++)
        {
            GameObject slot = Child("t" + i, s.Tray.gameObject);
            slot.AddComponent<Slot>().transform.localPosition = new Vector2(-400 + 50 * i, -400);
            GameObject letter = Child("letter", slot);
            letter.AddComponent<DragHandeler>();
            letter.AddComponent<CanvasGroup>();
            s.G2.boxic[i] = letter.AddComponent<Image>();
        }
        s.Btn("replay", words, mg.Replay);
        s.Btn("menu", words, () => { words.SetActive(false); menu.SetActive(true); });

        GameObject network = s.Panel("NetworkPanel", false);
        s.SC.panelLoad = network;
        s.SC.panelGame = game;
        s.SC.IPadress = Label("Address", network);
        s.SC.inteIP = s.Field("ip1", Label("Octet1", Child("IP1", network)));
        s.SC.inteIP1 = s.Field("ip2", Label("Octet2", Child("IP2", network)));
        s.SC.inteIP2 = s.Field("ip3", Label("Octet3", Child("IP3", network)));
        s.SC.inteIP3 = s.Field("ip4", Label("Octet4", Child("IP4", network)));
        s.Btn("host", network, s.SC.ServerBtnOpen);
        s.Btn("join", network, s.SC.ClientBtnOpen);
        s.Btn("connect", network, s.SC.Connect_Server);
        s.Btn("back", network, () => { network.SetActive(false); menu.SetActive(true); });

        // Each menu button hides the menu before showing the next panel, so the menu's buttons and
        // texts drop out of press and Screen.
        s.Btn("play", menu, () => { menu.SetActive(false); game.SetActive(true); mg.CLicNewGame(); });
        s.Btn("classic", menu, () => { menu.SetActive(false); game.SetActive(true); mg.newGame15(); });
        s.Btn("demo", menu, () => { menu.SetActive(false); game.SetActive(true); s.DG.DemGameStart(); });
        s.Btn("words", menu, () => { menu.SetActive(false); s.G2.StartGame2(); });
        s.Btn("network", menu, () => { menu.SetActive(false); network.SetActive(true); });
        s.Btn("settings", menu, () => { menu.SetActive(false); settings.SetActive(true); ms.LoadSettings(); });
        s.Btn("stats", menu, mg.LoadStat);
        s.Btn("level+", menu, () => mg.PlusMinus(1));
        s.Btn("level-", menu, () => mg.PlusMinus(-1));
        s.Btn("nick", menu, mg.changeNick);
        s.Btn("scroll-up", menu, () => s.Bar.Scrolling(-0.25f));
        s.Btn("scroll-down", menu, () => s.Bar.Scrolling(0.25f));
        s.Btn("exit", menu, menu.AddComponent<uttonQuee>().Exit);
        return s;
    }

    GameObject Panel(string name, bool active)
    {
        GameObject panel = new GameObject(name);
        // An inactive panel hides its whole subtree: its buttons cannot be pressed, its texts are
        // not printed, and the player loop neither starts nor updates behaviours under it.
        panel.SetActive(active);
        panels.Add(panel);
        return panel;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static Text Label(string name, GameObject parent) { return Child(name, parent).AddComponent<Text>(); }

    /// <summary>
    /// Registers a text under a name for the type command and returns it, so it can be used inline;
    /// a repeated name replaces the earlier entry.
    /// </summary>
    Text Field(string name, Text text)
    {
        Fields[name] = text;
        return text;
    }

    Button Btn(string name, GameObject parent, Action onClick)
    {
        GameObject o = Child(name, parent);
        // The Image goes on the button's own object because Button.image reads it from there, and
        // Board prints that image's sprite.
        o.AddComponent<Image>();
        Button b = o.AddComponent<Button>();
        buttons.Add(new KeyValuePair<Button, Action>(b, onClick));
        return b;
    }

    /// <summary>Runs the player loop for that long at the fixed step.</summary>
    public void Frames(float seconds)
    {
        // Subtracting half a step absorbs float rounding: 0.2 s runs exactly ten 0.02 s frames,
        // where a summed t just under 0.2 could otherwise add an eleventh. Zero or negative time
        // runs no frames.
        for (float t = 0; t < seconds - Step / 2; t += Step) Engine.Frame(Step);
    }

    /// <summary>One command, as a player's tap would be; then the game runs on a moment and the screen is printed.</summary>
    public void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "press":
            case "tile":
                // press and tile behave the same way; the first active button with that name wins.
                KeyValuePair<Button, Action> button = buttons.FirstOrDefault(b => b.Key.name == arg && b.Key.gameObject.activeInHierarchy);
                if (button.Key == null) { Console.WriteLine("no button " + arg + " on the screen"); return; }
                // The mouse flag is set, one frame runs so that Update sees GetMouseButtonDown,
                // and only then does the action run. The flag is cleared at the end of that frame.
                Input.mouseButtonDown = true;
                Engine.Frame(Step);
                Engine.Run(button.Value);
                break;
            case "tap":
                // Sets only the flag: the first frame of the AfterCommand run below sees it, and
                // then it is cleared.
                Input.mouseButtonDown = true;
                break;
            case "swipe":
                // Only left, right and up are matched; any other word, or none, swipes down. The
                // end point lies 200 units from the start at the origin.
                Vector2 to = arg == "left" ? new Vector2(-200, 0) : arg == "right" ? new Vector2(200, 0) : arg == "up" ? new Vector2(0, 200) : new Vector2(0, -200);
                Input.AddTouch(TouchPhase.Began, Vector2.zero);
                // The Began touch lasts for this one frame; the Ended touch is seen by the first
                // frame after the switch.
                Engine.Frame(Step);
                Input.AddTouch(TouchPhase.Ended, to);
                break;
            case "drag":
                if (words.Length < 3 || !Drag(arg, words[2])) { Console.WriteLine("drag TILE SLOT: no such tile or slot on the screen"); return; }
                break;
            case "type":
                if (!Fields.ContainsKey(arg)) { Console.WriteLine("fields: " + string.Join(" ", Fields.Keys)); return; }
                // The text is every word after the field name, joined by one space, so runs of
                // spaces collapse: "type nick a  b" sets "a b".
                Fields[arg].text = string.Join(" ", words.Skip(2));
                break;
            case "wait":
                // Parsed with the invariant culture, so the decimal separator is a dot.
                // AfterCommand is subtracted because those frames follow anyway, so "wait 1" runs
                // 0.8 s here plus 0.2 s below.
                Frames(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) - AfterCommand);
                break;
            case "buttons":
                // Lists only active buttons and returns before any frames run or the screen
                // prints.
                Console.WriteLine("buttons: " + string.Join(" ", buttons.Where(b => b.Key.gameObject.activeInHierarchy).Select(b => b.Key.name)));
                return;
            case "show":
                // Changes nothing itself, but still lets 0.2 s pass before printing.
                break;
            default:
                // An unknown word prints the help and, like an empty line, lets no time pass.
                Console.WriteLine("commands: press NAME, buttons, tap, tile NAME, swipe left|right|up|down, drag TILE SLOT, type FIELD TEXT, wait SECONDS, show, quit");
                return;
        }
        Frames(AfterCommand);
        Console.Write(Screen());
    }

    /// <summary>A letter tile (by letter, first in the tray, or by the slot that holds it) dragged onto a slot, in Unity's order of events.</summary>
    bool Drag(string tileName, string slotName)
    {
        // Tray slots come before grid slots, so if a tile name matches in both places the tray one
        // is taken. Slots on inactive objects are left out.
        IEnumerable<Transform> slots = Tray.Cast<Transform>().Concat(Grid.Cast<Transform>()).Where(t => t.gameObject.activeInHierarchy);
        Transform slot = slots.FirstOrDefault(t => t.name == slotName);
        // The tile is the first slot item whose own name, or whose parent's name, matches; the
        // null check skips slots with no item.
        GameObject tile = slots.Select(t => t.GetComponent<Slot>().item).FirstOrDefault(i => i && (i.name == tileName || i.transform.parent.name == tileName));
        if (!slot || !tile) return false;
        DragHandeler handler = tile.GetComponent<DragHandeler>();
        // The pointer sits at the slot's world position, the sum of the local positions up the
        // parent chain.
        PointerEventData pointer = new PointerEventData { position = slot.position };
        // Begin, drag, drop, end: each step is wrapped in Engine.Run, so an exception in one is
        // logged and the remaining steps still run.
        Engine.Run(() => handler.OnBeginDrag(pointer));
        Engine.Run(() => handler.OnDrag(pointer));
        // The pointer hits a tile that lies in the slot, unless it lets rays through.
        GameObject target = slot.GetComponent<Slot>().item;
        if (!target || !target.GetComponent<CanvasGroup>().blocksRaycasts) target = slot.gameObject;
        // ExecuteHierarchy walks up from the target to the first object with a drop handler, so a
        // tile lying in the slot with no handler of its own passes the drop on to its slot.
        Engine.Run(() => ExecuteEvents.ExecuteHierarchy<IDropHandler>(target, pointer, (h, e) => h.OnDrop((PointerEventData)e)));
        Engine.Run(() => handler.OnEndDrag(pointer));
        return true;
    }

    /// <summary>What a player sees: the shown panels with their texts, the board or the word builder.</summary>
    public string Screen()
    {
        System.Text.StringBuilder screen = new System.Text.StringBuilder();
        // Only active panels print, in the order Panel created them; the board or word grid
        // follows its panel's texts.
        foreach (GameObject panel in panels.Where(p => p.activeInHierarchy))
        {
            screen.AppendLine("[" + panel.name + "]");
            foreach (string line in Lines(panel.transform)) screen.AppendLine("  " + line);
            if (panel == MG.GamePanel) Board(screen);
            if (panel == G2.Game2panel) WordBuilder(screen);
        }
        return screen.ToString();
    }

    IEnumerable<string> Lines(Transform parent)
    {
        foreach (Transform child in parent)
        {
            // Skips hidden objects together with their subtrees, buttons, and the Grid and Tray,
            // which WordBuilder prints instead.
            if (!child.gameObject.activeInHierarchy || child.GetComponent<Button>() || child == Grid || child == Tray) continue;
            Text text = child.GetComponent<Text>();
            Scrollbar scrollbar = child.GetComponent<Scrollbar>();
            // Line breaks become " / " so each text stays on one line.
            if (text) yield return child.name + ": " + text.text.Replace("\n", " / ");
            if (scrollbar) yield return child.name + ": " + scrollbar.value;
            foreach (string inner in Lines(child)) yield return inner;
        }
    }

    void Board(System.Text.StringBuilder screen)
    {
        // Cells are filled from where each tile is now, not from its index: row is Nearest(-y) and
        // column is Nearest(x), so a tile at (-80, -220) lands in row 3, column 1. A tile between
        // cells snaps to the nearest one, and if two tiles share a cell the later one is shown.
        string[,] board = new string[4, 4];
        foreach (Button tile in MG.go.Where(b => b))
        {
            Vector2 at = tile.transform.localPosition;
            board[Nearest(-at.y), Nearest(at.x)] = tile.name + ":" + (tile.image.sprite ? tile.image.sprite.name : "");
        }
        for (int row = 0; row < 4; row++)
        {
            screen.Append("  ");
            // Each cell is name:sprite, or a dot when empty, padded to 8 characters; the row ends
            // with its marker.
            for (int col = 0; col < 4; col++) screen.Append((board[row, col] ?? ".").PadRight(8));
            screen.AppendLine(Marker(MG.point[row]));
        }
    }

    void WordBuilder(System.Text.StringBuilder screen)
    {
        for (int row = 0; row < 4; row++)
        {
            screen.Append("  ");
            for (int col = 0; col < 4; col++)
            {
                // Relies on Grid's children staying in the order g0..g15 in which Build added
                // them.
                GameObject item = Grid.GetChild(row * 4 + col).GetComponent<Slot>().item;
                screen.Append(("g" + (row * 4 + col) + ":" + (item ? item.name : "_")).PadRight(7));
            }
            screen.AppendLine(Marker(G2.points[row]));
        }
        screen.Append("  tray:");
        foreach (Transform slot in Tray)
        {
            GameObject item = slot.GetComponent<Slot>().item;
            screen.Append(" " + slot.name + ":" + (item ? item.name : "_"));
        }
        screen.AppendLine();
    }

    static string Marker(Image point)
    {
        // Empty unless the row's image is active and has a sprite; otherwise two spaces and the
        // sprite's name.
        return point.gameObject.activeInHierarchy && point.sprite ? "  " + point.sprite.name : "";
    }

    static int Nearest(float position)
    {
        int best = 0;
        // Strict < keeps the lower index on a tie. For example, 5 is 65 from 70 and 85 from -80,
        // so the result is 2; -5 is 75 from both -80 and 70, so the result is 1.
        for (int i = 1; i < 4; i++) if (Math.Abs(cells[i] - position) < Math.Abs(cells[best] - position)) best = i;
        return best;
    }
}
