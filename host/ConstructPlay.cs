using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Garvora.Construct;
using Garvora.Lua;
using PelviRio;
using UnityEngine;
using UnityEngine.SceneManagement;
using XLua;

namespace Host
{
    // Construct mode running in the host-built scene. The loading screen and the PanelConstruct panel are hidden Lua
    // script: the host calls, through its Lua line, what the loading screen would (StartGameLoading, then
    // OnSceneEnter at 100, as the code's own ConstructEditor path does) and listens to the events the code sends to Lua.
    // Entering stops where the code opens PanelConstruct (ConstructManager.OnSceneEnterInternal: OpenLuaPanel finds no
    // Lua UIManager and answers null); what the code does after that line is reached through the Lua line alone
    // (AfterPanel). The talk bubbles and warnings the panel would draw print as text lines.
    public class ConstructPlay
    {
        public const float MaxLoadSeconds = 60f;

        public int Progress;
        public readonly List<string> Shown = new List<string>();
        public readonly List<string> Events = new List<string>();

        public ConstructManager Manager => Singleton<ConstructManager>.Instance;
        public Person MainActor => PersonManager.Instance.GetPerson(Manager.MainActor);
        public bool Entered;

        // What entering does after the PanelConstruct line, as Lua lines calling the game's C#: the regions shown,
        // the main actor added at the current region's start point.
        public static readonly string[] AfterPanel =
        {
            "CS.Garvora.Construct.RegionManager.Instance.gameObject:SetActive(true)",
            "CS.Garvora.Construct.RegionManager.Instance:DoWhileEnterContruct()",
            "local start = CS.Garvora.Construct.PathManager.Instance:FindStartPosition(CS.Garvora.Construct.RegionManager.Instance.CurrentRegion.GUID)[0]; "
            + "CS.Garvora.Construct.PersonManager.Instance:AddPerson(CS.Garvora.Construct.ConstructManager.Instance.MainActor):SetPosition(start)",
        };

        public static ConstructPlay Start()
        {
            HostEngine.Reset();
            FreshApp();
            ConstructSceneBuilder.Register();
            var play = new ConstructPlay();
            CitrusEventManager.instance.AddListener<GameTutorialEvent>(e => play.Events.Add("tutorial " + e.TutorialEventType));
            SceneManager.LoadScene(ConstructSceneBuilder.SceneName);
            EngineLoop.Step();
            play.Listen();
            play.Entered = play.LoadAndEnter("LoginScene");
            return play;
        }

        // A fresh app: the plain singletons and the loader's first-run flag start over.
        public static void FreshApp()
        {
            PersonManager.Instance.Destroy();
            SceneSwitcher.Instance.Destroy();
            QuestManager.Instance.Destroy();
            RepairManager.Instance.Destroy();
            typeof(ConstructManager).GetField("_isPreChecked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        }

        // The code's messages to Lua (loading progress, main info) are heard here; the panel's talk functions print.
        public void Listen()
        {
            LuaManager.fireLuaEvent = (name, data) =>
            {
                if (name == "OnLoadingChanged" && data != null) Progress = data.Get<string, int>("NewProgress");
                Events.Add(name + (data != null && name == "OnLoadingChanged" ? " " + Progress : "")
                           + (data != null && name == "OnMainInfoChanged" ? " (star " + data.Get<string, int>("Star") + ", level " + data.Get<string, int>("Level") + ", gold " + data.Get<string, int>("Gold") + ")" : ""));
            };
            SetPanel("panelShowPersonTalk", new PanelConstruct_ShowPersonTalk((self, lines, person, done, auto) =>
                Show(person.PersonConf.PersonId + " says: " + string.Join(" / ", lines))));
            SetPanel("panelShowTalk", new PanelConstruct_ShowTalk((self, lines, talker, done, auto) =>
                Show(talker.name + " says: " + string.Join(" / ", lines))));
            SetPanel("panelHideTalk", new PanelConstruct_HideTalk((self, talker) => Show(talker.GetComponentInParent<Person>().PersonConf.PersonId + " stops talking")));
            SetPanel("panelShowWarning", new PanelConstruct_ShowWarning((self, text, pos) => Show("warning: " + text)));
        }

        void SetPanel(string field, Delegate d)
        {
            typeof(ConstructManager).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(Manager, d);
        }

        void Show(string line)
        {
            Shown.Add(line);
            Debug.Log("[screen] " + line);
        }

        // As the loading screen does: the registered loading callback, then (at 100) the scene entered, which runs
        // until the PanelConstruct line (true when loading reached 100 and the camera came to rest at the start point).
        public bool LoadAndEnter(string prevScene)
        {
            Progress = 0;
            Lua("CS.Garvora.Construct.ConstructManager.Instance:StartGameLoading()");
            if (!HostEngine.RunUntil(() => Progress == 100, MaxLoadSeconds)) return false;
            Lua("CS.Garvora.Construct.ConstructManager.Instance:OnSceneEnter('" + ConstructSceneBuilder.SceneName + "', '" + prevScene + "')");
            return Settle();
        }

        bool Settle()
        {
            HostEngine.Run(0.2f);
            return HostEngine.RunUntil(() => Manager.CameraCtrl.IsCameraStable(), 5f);
        }

        public void RunAfterPanel()
        {
            foreach (var line in AfterPanel) Lua(line);
        }

        public static void Lua(string chunk) => LuaManager.Instance.DoString(chunk);

        // SceneSwitcher.SwitchScene, as the scripts call it; into construct mode the loading screen's callback runs first.
        public bool SwitchScene(string name)
        {
            if (name == ConstructSceneBuilder.SceneName)
            {
                Progress = 0;
                Lua("CS.Garvora.Construct.ConstructManager.Instance:StartGameLoading()");
                if (!HostEngine.RunUntil(() => Progress == 100, MaxLoadSeconds)) return false;
            }
            bool done = false;
            SceneSwitcher.Instance.SwitchScene(name, () => done = true);
            return HostEngine.RunUntil(() => done, 10f) && (name != ConstructSceneBuilder.SceneName || Settle());
        }

        // ScreenplayManager.StartScreenplay as the scripts call it, run until its callback: null when it did not end in
        // time, else whether it was interrupted.
        public bool? PlayScreenplay(string name, float maxSeconds = 60f)
        {
            bool? interrupted = null;
            ScreenplayManager.Instance.StartScreenplay(name, (i, n) => interrupted = i);
            HostEngine.RunUntil(() => interrupted != null, maxSeconds);
            return interrupted;
        }

        // What NGUI sends to the object under the pointer on a tap.
        public string Click(string name)
        {
            var person = PersonManager.Instance.GetPerson(name);
            var target = person != null ? person.gameObject : FindFacility(name)?.gameObject;
            if (target == null) return null;
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return target.name;
        }

        public Facility FindFacility(string name)
        {
            if (!Singleton<RegionManager>.IsInstanceExist) return null;
            var rm = Singleton<RegionManager>.Instance;
            return rm.FindFacilityByGUID(name) ?? rm.RegionList.SelectMany(r => r.GetComponentsInChildren<Facility>(true)).FirstOrDefault(f => f.GUID == name);
        }

        // Sends the person walking and runs until it arrives or stops (true when it arrived at the point).
        public bool GoTo(string id, Vector3 target, float maxSeconds = 60f)
        {
            var person = PersonManager.Instance.GetPerson(id);
            if (person == null) return false;
            bool arrived = false;
            person.GoTo(target, () => arrived = true);
            HostEngine.RunUntil(() => arrived, maxSeconds);
            return arrived;
        }

        public string State()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene " + SceneManager.GetActiveScene().name + ", loading " + Progress);
            var cam = GameObject.Find("UIRoot/GameCamera");
            if (cam != null) sb.AppendLine("camera at " + Pos(cam.transform.position) + ", size " + F(cam.GetComponent<Camera>().orthographicSize));
            foreach (var p in PersonManager.Instance.personDict.Values.Where(p => p != null))
                sb.AppendLine("person " + p.PersonConf.PersonId + " at " + Pos(p.transform.position) + ", " + p.CurrentAnimation);
            if (Singleton<RegionManager>.IsInstanceExist)
                foreach (var r in Singleton<RegionManager>.Instance.RegionList.Where(r => r != null))
                {
                    sb.AppendLine("region " + r.GUID + (r.IsUnlocked ? "" : " (locked)") + ":");
                    foreach (var f in r.GetComponentsInChildren<Facility>(true))
                        sb.AppendLine("  " + f.GUID + " " + f.FacilityDrawType + (f.IsVisible ? " shown" : " hidden") + " alpha " + F(f.Alpha));
                }
            var quests = QuestManager.Instance;
            sb.Append("quest: " + (string.IsNullOrEmpty(quests.CurrentProcessingQuest) ? "none processing" : quests.CurrentProcessingQuest)
                      + "; shown: " + string.Join(", ", quests.QuestStatList.Where(q => q.IsShowing).Select(q => q.QuestID)));
            return sb.ToString();
        }

        public static string Pos(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ")";
        static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
