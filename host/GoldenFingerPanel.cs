/*
 * Builds the golden-finger debug panel as an object tree and drives it from the console. Build
 * makes the manager's handler table: sets of handlers, each wrapping one manager method, with
 * parameters whose limits come from named restriction objects. It then wires the set list,
 * sub-command list, parameter toggles and parameter editor through button and value listeners, and
 * adds a hidden finger that opens the panel. Join builds one panel and registers `gf`: with no
 * arguments, Open shows the finger, taps it, lists every handler and closes the panel. With
 * arguments, Run opens the panel at the named handler, puts each value into that parameter's
 * editor control and commits it, presses Apply, and prints what the handlers change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Garvora.Construct;
using PelviRio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Param = GoldenFingerManager.ParameterInfo;

namespace Host
{
    // The "golden finger" debug panel as its prefab holds it (GoldenFingerManager with its handler table, the command-set and
    // sub-command lists, the parameter toggles, the parameter editor with slider, dropdown and input field, the restriction
    // objects, the finger image), joined to a start with the `gf` command, which works the panel as a tester's fingers would.
    public class GoldenFingerPanel
    {
        /// <summary>
        /// The component that holds the handler table and the UI parts; Sets, Open and Run all read
        /// through it.
        /// </summary>
        public GoldenFingerManager Manager;
        /// <summary>
        /// Kept so Open can send the long press to the finger and read its image's alpha.
        /// </summary>
        GameObject _finger;
        /// <summary>
        /// Kept so Open and Run can invoke the onClick events directly: the finger's button opens
        /// the panel, _editApplyButton commits one parameter in the editor, and _applyButton runs
        /// the chosen handler.
        /// </summary>
        Button _fingerButton, _applyButton, _editApplyButton;
        /// <summary>
        /// Restriction objects by name. Build's Long and Switch look names up here, so each
        /// restriction must be created before any parameter that names it; an unknown name throws
        /// KeyNotFoundException.
        /// </summary>
        readonly Dictionary<string, GameObject> _restrictions = new Dictionary<string, GameObject>();

        /// <summary>
        /// Builds one panel per call; every later `gf` line works that same panel, so the panel's
        /// state carries over from one command to the next.
        /// </summary>
        public static void Join(HostConsole console)
        {
            var panel = Build();
            // `a` holds the words after `gf`.
            console.AddCommand("gf", "gf [<handler> [value...]]: the debug panel: no handler lists its commands; a handler is chosen, its parameters set in order (a value per parameter) and applied", a =>
            {
                // For example, `gf SetGoldCount 250 x10` runs the handler SetGoldCount with the
                // values "250" and "x10".
                if (a.Length == 0) panel.Open(console.Out);
                else panel.Run(console.Out, a[0], a.Skip(1).ToArray());
            });
        }

        /// <summary>
        /// Building order matters: restrictions, then the handler table that points at them, then
        /// the UI whose parts are stored into the manager's fields, then the finger.
        /// </summary>
        public static GoldenFingerPanel Build()
        {
            var p = new GoldenFingerPanel();
            // The panel's root object; Restrictions, MainPanel and Finger hang under it.
            var root = PrefabKit.NewObject("GoldenFinger");
            p.Manager = root.AddComponent<GoldenFingerManager>();
            // Holds the restriction objects under the root.
            var restrictions = PrefabKit.NewObject("Restrictions", root.transform);
            // Creates a named child of Restrictions, lets fill add its component, and records the
            // child in _restrictions.
            GameObject Restriction(string name, Action<GameObject> fill)
            {
                var go = PrefabKit.NewObject(name, restrictions.transform);
                fill(go);
                return p._restrictions[name] = go;
            }
            // A range restriction; Slider parameters name one of these.
            void Range(string name, long min, long max) => Restriction(name, go => { var r = go.AddComponent<GFLongRange>(); r.minValue = min; r.maxValue = max; });
            // A named-value list restriction. Its entries' order is the dropdown's option order,
            // and Option returns an index into it.
            void List(string name, params (string, long)[] pairs) => Restriction(name, go => go.AddComponent<GFLongList>().LongList =
                pairs.Select(x => new GFLongList.Pair { name = x.Item1, value = x.Item2 }).ToArray());
            Range("LevelRange", 1, 100);
            Range("CountRange", 0, 1000);
            Range("DeltaRange", -1000, 1000);
            Range("HeartRange", 0, 99);
            List("UnitList", ("x1", 1), ("x10", 10), ("x100", 100), ("x1000", 1000));
            List("StyleList", ("style 0", 0), ("style 1", 1), ("style 2", 2));
            List("PanList", ("pan 0", 0), ("pan 1", 1), ("pan 2", 2));
            // One entry per GameSetting.IpAddressName name, whose value is its index; for example,
            // the third name gets the value 2.
            List("ServerList", GameSetting.IpAddressName.Select((n, i) => (n, (long)i)).ToArray());
            // Every Switch parameter points here. Option also accepts these On/Off names for a
            // Bool value.
            Restriction("OnOff", go => { var b = go.AddComponent<GFBoolDefinition>(); b.trueName = "On"; b.falseName = "Off"; });

            var m = p.Manager;
            // A Long parameter edited by the given source within the named restriction; value is
            // its starting valueLong.
            Param Long(string name, GoldenFingerManager.ValueSource source, string restriction, long value = 0) => new Param
            { name = name, paramType = GoldenFingerManager.ParamType.Long, valueSource = source, valueLong = value, valueRestriction = p._restrictions[restriction] };
            Param Slider(string name, string range, long value = 0) => Long(name, GoldenFingerManager.ValueSource.Slider, range, value);
            Param Choice(string name, string list, long value = 0) => Long(name, GoldenFingerManager.ValueSource.Dropdown, list, value);
            // A Bool parameter, edited through the dropdown with the OnOff restriction's two
            // names.
            Param Switch(string name) => new Param
            { name = name, paramType = GoldenFingerManager.ParamType.Bool, valueSource = GoldenFingerManager.ValueSource.Dropdown, valueRestriction = p._restrictions["OnOff"] };
            // Wraps the manager method in a UnityEvent; the parameters stay on the HandlerInfo for
            // the panel.
            GoldenFingerManager.HandlerInfo Handler(string name, UnityAction call, params Param[] ps)
            {
                var h = new GoldenFingerManager.HandlerInfo { name = name, Handler = new UnityEvent(), Params = ps };
                h.Handler.AddListener(call);
                return h;
            }
            // Groups handlers under a set name; the set's name is what Run sends with the
            // open-panel event.
            GoldenFingerManager.HandlerSetInfo Set(string name, params GoldenFingerManager.HandlerInfo[] hs) => new GoldenFingerManager.HandlerSetInfo { name = name, Handlers = hs };
            // Four sets of 2, 3, 5 and 5 handlers. Each has at most two parameters, within the
            // three toggles built below.
            PrefabKit.SetField(m, "GoldenFingerHandlers", new[]
            {
                Set("Level",
                    Handler("SetGameLevel", m.SetGameLevel, Slider("level", "LevelRange", 1)),
                    Handler("SetForceTestLevel", m.SetForceTestLevel, Slider("level", "LevelRange", 1), Switch("use"))),
                Set("Match",
                    Handler("SelectMatchStyle", m.SelectMatchStyle, Choice("style", "StyleList")),
                    Handler("SelectMatchPanBlock", m.SelectMatchPanBlock, Choice("pan", "PanList")),
                    Handler("ToggleFreeSwitch", m.ToggleFreeSwitch, Switch("free"))),
                Set("Items",
                    Handler("ModifyStarCount", m.ModifyStarCount, Slider("count", "DeltaRange")),
                    Handler("SetStarCount", m.SetStarCount, Slider("count", "CountRange"), Choice("unit", "UnitList", 1)),
                    Handler("ModifyGoldCount", m.ModifyGoldCount, Slider("count", "DeltaRange")),
                    Handler("SetGoldCount", m.SetGoldCount, Slider("count", "CountRange"), Choice("unit", "UnitList", 1)),
                    Handler("SetHeartCount", m.SetHeartCount, Slider("count", "HeartRange", 5))),
                Set("Settings",
                    Handler("SetUserSettingEnabled", m.SetUserSettingEnabled, Switch("enabled")),
                    Handler("SetNetworkAvailable", m.SetNetworkAvailable, Switch("enabled")),
                    Handler("SetHotfixAvailable", m.SetHotfixAvailable, Switch("enabled")),
                    Handler("SetTutorialEnabled", m.SetTutorialEnabled, Switch("enabled")),
                    Handler("SetServerAddress", m.SetServerAddress, Choice("server", "ServerList"))),
            });

            // MainPanel: the command sets (a title, then a button per set), the sub-commands (the same), the parameter
            // toggles (a title, then a toggle per parameter), the parameter editor (hidden until a parameter is chosen).
            var main = PrefabKit.NewObject("MainPanel", root.transform);
            // Starts hidden; the finger's tap calls ShowMainPanel.
            main.SetActive(false);
            PrefabKit.SetField(m, "MainPanel", main);
            // A button with a child named "Text". Open and Run find item labels through that child
            // name.
            Button NewButton(string name, Transform parent, UnityAction onClick)
            {
                var b = PrefabKit.NewObject(name, parent).AddComponent<Button>();
                PrefabKit.NewObject("Text", b.transform).AddComponent<Text>();
                if (onClick != null) b.onClick.AddListener(onClick);
                return b;
            }
            // The set list; child 0 of its ItemGroup is the title, so Open skips one child when
            // reading labels.
            var sets = PrefabKit.NewObject("CommandSetList", main.transform).AddComponent<GFCommandSetList>();
            sets.GFManager = m;
            sets.ItemGroup = PrefabKit.NewObject("ItemGroup", sets.transform).transform;
            var subs = PrefabKit.NewObject("SubCommandList", main.transform).AddComponent<GFSubCommandList>();
            subs.GFManager = m;
            subs.ItemGroup = PrefabKit.NewObject("ItemGroup", subs.transform).transform;
            // Hidden at first. Open checks whether it is still active from an earlier run.
            subs.gameObject.SetActive(false);
            NewButton("Title", sets.ItemGroup, null);
            // The sub-list title works as its back button. Open presses it to return to the set
            // list.
            NewButton("Title", subs.ItemGroup, subs.OnBackButtonClicked);
            // Six items per list are enough for the four sets and for the largest set's five
            // handlers.
            for (int i = 0; i < 6; i++)
            {
                var setButton = NewButton("Item" + i, sets.ItemGroup, null);
                // setButton is declared inside the loop, so each listener passes its own button to
                // OnButtonClicked.
                setButton.onClick.AddListener(() => sets.OnButtonClicked(setButton));
                var subButton = NewButton("Item" + i, subs.ItemGroup, null);
                // Each sub-command item reports its click to the sub-command list through this
                // handle.
                var handle = subButton.gameObject.AddComponent<GFButtonSubCommandHandle>();
                handle.SubCommandList = subs;
                subButton.onClick.AddListener(handle.OnButtonClicked);
            }
            // Children are the Title and then Param0 to Param2. Run picks parameter i as child i +
            // 1.
            var toggles = PrefabKit.NewObject("ParamToggleGroup", main.transform).AddComponent<GFParamToggleGroup>();
            toggles.GFManager = m;
            // All three toggles share this ToggleGroup, so turning one on turns the others off.
            var group = toggles.gameObject.AddComponent<ToggleGroup>();
            PrefabKit.NewObject("Title", toggles.transform).AddComponent<Text>();
            for (int i = 0; i < 3; i++)
            {
                var toggle = PrefabKit.NewObject("Param" + i, toggles.transform).AddComponent<Toggle>();
                // Joins the toggle to the shared group.
                toggle.group = group;
                PrefabKit.NewObject("Label", toggle.transform).AddComponent<Text>();
                toggle.gameObject.AddComponent<GFToggleParamHandle>().ParamToggleGroup = toggles;
            }
            // The editor has three controls; a parameter's valueSource decides which one Run
            // fills.
            var edit = PrefabKit.NewObject("ParameterEditControl", main.transform).AddComponent<GFParameterEditControl>();
            edit.GFManager = m;
            edit.slider = PrefabKit.NewObject("Slider", edit.transform);
            var slider = edit.slider.AddComponent<Slider>();
            // Slider moves reach the editor through this listener.
            slider.onValueChanged.AddListener(edit.OnSliderValueChanged);
            var display = edit.slider.AddComponent<GoldenFingerSliderDisplay>();
            // The display gets the slider and, by field name, the three Text objects for the
            // minimum, maximum and current values.
            PrefabKit.SetField(display, "slider", slider);
            foreach (var t in new[] { "minValue", "maxValue", "curValue" })
                PrefabKit.SetField(display, t, PrefabKit.NewObject(t, edit.slider.transform).AddComponent<Text>());
            edit.dropDown = PrefabKit.NewObject("Dropdown", edit.transform);
            edit.dropDown.AddComponent<Dropdown>();
            edit.inputField = PrefabKit.NewObject("InputField", edit.transform);
            edit.inputField.AddComponent<InputField>();
            // All three controls start hidden.
            foreach (var e in new[] { edit.slider, edit.dropDown, edit.inputField }) e.SetActive(false);
            // The editor's Apply commits one parameter; Run presses it after filling each value.
            p._editApplyButton = NewButton("Apply", edit.transform, edit.OnApplyButtonClicked);
            NewButton("Cancel", edit.transform, edit.OnCancelButtonClicked);
            // Hidden until a parameter toggle is chosen.
            edit.gameObject.SetActive(false);
            // The panel's Apply runs the chosen handler; Run presses it after every parameter is
            // committed.
            p._applyButton = NewButton("Apply", main.transform, m.OnApplyButtonClicked);
            NewButton("Exit", main.transform, m.OnExitButtonClicked);
            PrefabKit.SetField(m, "CommandSetList", sets);
            PrefabKit.SetField(m, "SubCommandList", subs);
            PrefabKit.SetField(m, "ParamToggleGroup", toggles);
            PrefabKit.SetField(m, "ParameterEditControl", edit);

            // The finger: a see-through image that a long press shows for 3 s; tapping it opens the panel.
            p._finger = PrefabKit.NewObject("Finger", root.transform);
            // Fully transparent and not a raycast target, so the finger cannot be seen or hit
            // until the gesture changes it; Open prints the alpha after the long press.
            var image = p._finger.AddComponent<Image>();
            image.color = new Color(1f, 1f, 1f, 0f);
            image.raycastTarget = false;
            // Receives the OnLongPress message that Open sends.
            p._finger.AddComponent<GFFingerGuesture>();
            p._fingerButton = p._finger.AddComponent<Button>();
            // A tap on the finger opens the main panel.
            p._fingerButton.onClick.AddListener(m.ShowMainPanel);
            // Activated last, once every component and field above is in place.
            root.SetActive(true);
            return p;
        }

        /// <summary>
        /// Rebuilt on each read from the manager's set names, so it follows the table the manager
        /// holds.
        /// </summary>
        GoldenFingerManager.HandlerSetInfo[] Sets => Manager.GetCommandSetNames().Select(Manager.GetHandlerSetInfo).ToArray();

        // A long press shows the finger (what the gesture recognizer sends), a tap on it opens the panel.
        public void Open(System.IO.TextWriter o)
        {
            // If an earlier Run left the sub-command list open, pressing its title (back) returns
            // the panel to the set list.
            if (Manager.SubCommandList.gameObject.activeSelf) Manager.SubCommandList.ItemGroup.GetChild(0).GetComponent<Button>().onClick.Invoke();
            _finger.SendMessage("OnLongPress");
            o.WriteLine("finger shown (alpha " + _finger.GetComponent<Image>().color.a + ")");
            // The tap itself, invoked directly.
            _fingerButton.onClick.Invoke();
            // One step so the lists can fill their item labels before they are read.
            EngineLoop.Step();
            // Skips the title and drops empty labels, so only the items in use are listed.
            var items = Manager.CommandSetList.ItemGroup.Cast<Transform>().Skip(1).Select(t => t.Find("Text").GetComponent<Text>().text).Where(s => s != "");
            o.WriteLine("panel open; command sets: " + string.Join(", ", items));
            foreach (var set in Sets)
                foreach (var h in set.Handlers)
                    o.WriteLine("  " + set.name + " / " + h.name + "(" + string.Join(", ", h.Params.Select(x => x.name + ": " + x)) + ")");
            // Closes the panel again, so the next `gf` starts from a closed panel.
            Manager.OnExitButtonClicked();
        }

        // Chooses the handler through the panel's event chain, sets each given value in its editor, applies, and prints the state.
        public void Run(System.IO.TextWriter o, string handler, string[] values)
        {
            // Case-insensitive, and the first set holding the handler wins; for example,
            // "setgoldcount" finds SetGoldCount in Items.
            var set = Sets.FirstOrDefault(s => s.Handlers.Any(h => h.name.Equals(handler, StringComparison.OrdinalIgnoreCase)));
            if (set == null) throw new HostUsageException("no handler '" + handler + "' (gf lists them)");
            var info = set.Handlers.First(h => h.name.Equals(handler, StringComparison.OrdinalIgnoreCase));
            // Fewer values than parameters is allowed; the loop then leaves the later parameters
            // alone.
            if (values.Length > info.Params.Length) throw new HostUsageException(info.name + " takes " + info.Params.Length + " value(s)");
            // Opens the panel at this set and handler through the same event the panel's chain
            // uses, instead of clicking through the lists.
            CitrusEventManager.instance.Raise(new GoldenFingerManager.GoldenFingerEvent()
                .T(GoldenFingerManager.GoldenFingerEvent.OperationType.OpenMainPanel).V(new List<object> { "gf", set.name, info.name }));
            var edit = Manager.ParameterEditControl;
            for (int i = 0; i < values.Length; i++)
            {
                // Child i + 1 skips the title; turning the toggle on selects parameter i.
                Manager.ParamToggleGroup.transform.GetChild(i + 1).GetComponent<Toggle>().isOn = true;
                EngineLoop.Step(); // the toggle group sees the chosen toggle and opens the editor; the editor's controls start
                var param = info.Params[i];
                // A slider value is parsed as a number ("250" becomes 250f), a dropdown takes the
                // index from Option, and any other source receives the raw text.
                if (param.valueSource == GoldenFingerManager.ValueSource.Slider)
                    edit.slider.GetComponent<Slider>().value = (float)Number(values[i]);
                else if (param.valueSource == GoldenFingerManager.ValueSource.Dropdown)
                    edit.dropDown.GetComponent<Dropdown>().value = Option(param, values[i]);
                else
                    edit.inputField.GetComponent<InputField>().text = values[i];
                // Commits this value before the next toggle is chosen.
                _editApplyButton.onClick.Invoke();
            }
            // The labels of the toggles in use, empty ones dropped.
            string labels = string.Join(", ", Manager.ParamToggleGroup.transform.Cast<Transform>().Skip(1).Select(t => t.Find("Label").GetComponent<Text>().text).Where(s => s != ""));
            o.WriteLine(set.name + " / " + info.name + (labels != "" ? " (" + labels + ")" : "") + ": applied");
            // Runs the handler with the committed values.
            _applyButton.onClick.Invoke();
            o.WriteLine(State());
        }

        /// <summary>
        /// Parses with the invariant culture, so "1.5" is read but "1,5" gives a usage error.
        /// </summary>
        static double Number(string s)
        {
            if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) throw new HostUsageException("expected a number, got '" + s + "'");
            return v;
        }

        // The dropdown's option for a value, in the order the editor lists them: a switch's off/on, or a list entry by name or value.
        static int Option(Param param, string value)
        {
            var r = param.valueRestriction;
            if (param.paramType == GoldenFingerManager.ParamType.Bool)
            {
                // A Bool value falls through to the throw below when it matches neither name nor
                // the literals.
                var b = r.GetComponent<GFBoolDefinition>();
                var v = value.ToLowerInvariant();
                if (v == b.trueName.ToLowerInvariant() || v == "true" || v == "1") return 1;
                if (v == b.falseName.ToLowerInvariant() || v == "false" || v == "0") return 0;
            }
            else
            {
                var list = r.GetComponent<GFLongList>().LongList;
                // Names match case-insensitively, values only as their exact invariant text; the
                // first matching entry wins.
                int i = Array.FindIndex(list, x => x.name.Equals(value, StringComparison.OrdinalIgnoreCase) || x.value.ToString(CultureInfo.InvariantCulture) == value);
                if (i >= 0) return i;
            }
            throw new HostUsageException("'" + value + "' is not a choice for " + param.name);
        }

        // What the handlers change, as the game holds it.
        public static string State()
        {
            // Values are read at the moment State is called, so they show the result of the
            // handlers just applied.
            var user = SimpleSingleton<UserInfoManager>.Instance;
            var config = GameSetting.GetGameConfig();
            // Only printed. The configured server address is shown but not called, and this
            // variable names where the client's requests go.
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            return "level " + user.Info.Level + " (the game loads level " + GameLevelManager.CurrentLevel + "), force test level " + GameLevelManager.ForceTestLevel
                   + (GameLevelManager.UseForceTestLevel ? " on" : " off") + ", stars " + user.Star + ", gold " + user.Gold + ", hearts " + user.GetLifeCount()
                   + ", style " + user.Setting.Style + ", pan " + user.Setting.PanKind + ", free switch " + UserSetting.FreeSwitch
                   + "\nconfig: user settings " + config.EnableUserSettingForGameSetting + ", network " + config.IsNetworkAvailable + ", hotfix " + config.IsHotFixAvailable
                   + ", tutorial " + config.EnableTutorial + ", server address " + (config.GameServerAddress == "" ? "(none)" : config.GameServerAddress)
                   + " (not called: the client's requests go to " + (string.IsNullOrEmpty(url) ? "no server, GAME_SERVER_URL is unset" : url) + ")";
        }
    }
}
