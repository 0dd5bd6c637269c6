/*
 * Runs one named sample script in a small built scene and prints what it did. Begin looks the name
 * up, ignoring case, in Samples and runs its action, then flushes the game's log after the
 * action's own output. Most actions call Scene, which resets the engine, registers and loads a
 * scene whose builder creates objects through Hold, and steps once. The action then advances time
 * with HostEngine.Run or EngineLoop.Step and writes its findings to the static writer o, which
 * Begin sets before calling it. A few actions, such as Platform and Package, read singletons
 * without building a scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Garvora.Construct;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    // The `sample <name>` start: a scene holding one of the first commit's sample, test or tool scripts, stepped, with what it did printed.
    public static class SampleStart
    {
        /// <summary>
        /// The console's output, set at the start of Begin and shared by every sample action.
        /// </summary>
        static TextWriter o;

        /// <summary>
        /// Names map to actions, with several names sharing one: the two scene-switch scripts, the
        /// two package names and the three tool names. The key set doubles as the usage list.
        /// Generic helpers cover scripts of the same shape: Empty for ones with nothing to show,
        /// Spin for rotators, and Gone for ones that remove their object.
        /// </summary>
        static readonly Dictionary<string, Action> Samples = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase)
        {
            ["AllTest"] = AllTest, ["CurveTest"] = CurveTest, ["MyTest"] = MyTestSample, ["MyRangeTest"] = MyRangeTest,
            ["IngredientTest"] = IngredientTest, ["PuzzleTestMain"] = () => Empty<PuzzleTestMain>(), ["AssetbundleTester"] = () => Empty<AssetbundleTester>(),
            ["DeltaSizeShower"] = DeltaSizeShower, ["LookAtPoint"] = LookAtPoint, ["PB_Rotate"] = () => Spin<PB_Rotate>(), ["Rotate"] = () => Spin<Rotate>(),
            ["DestroyOnPlay"] = () => Gone<DestroyOnPlay>(), ["GarvoraProfileHelper"] = () => Gone<GarvoraProfileHelper>(),
            ["PasteVector3Attribute"] = () => o.WriteLine("PasteVector3Attribute(\"pos\") holds the name '" + new PasteVector3Attribute("pos").Name + "' for an editor drawer (no field of the first commit carries it)"),
            ["SpineBoundFix"] = SpineBoundFix, ["SmoothRandom"] = SmoothRandomSample, ["ReporterGUI"] = ReporterGUI, ["BlitToRenderTexture"] = Blit,
            ["MemoryShow"] = MemoryShowSample, ["FbTest"] = FbTestSample, ["SceneSwitchBehaviour"] = SceneSwitch, ["BackBehaviour"] = SceneSwitch,
            ["TestQuit"] = TestQuit, ["PlatformManager"] = Platform, ["BundleIDManager"] = Package, ["NormalPackageConfig"] = Package,
            ["ConstructFxEditor"] = ConstructTools, ["FacilityGameplayEditor"] = ConstructTools, ["PortraitTextureEditor"] = ConstructTools,
        };

        public static void Begin(HostConsole console, string[] args)
        {
            o = console.Out;
            // No argument or an unknown name throws a usage error listing every key.
            if (args.Length == 0 || !Samples.TryGetValue(args[0], out var sample))
                throw new HostUsageException("usage: sample <name>, one of: " + string.Join(" ", Samples.Keys));
            sample();
            // Flushed after the action, so the game's log follows the sample's printed lines.
            console.FlushLog();
        }

        // A scene named "Sample" built by build(), loaded and stepped once.
        static void Scene(Action build, string name = "Sample")
        {
            // Reset comes before registering and loading the scene that build fills, and one step
            // follows the load before the caller reads anything. The scene name defaults to
            // "Sample".
            HostEngine.Reset();
            SceneManager.RegisterScene(name, build);
            SceneManager.LoadScene(name);
            EngineLoop.Step();
        }

        /// <summary>
        /// Creates an object named after T and adds the extra component types first and T last, so
        /// e.g. Reporter is present before ReporterGUI, and a Camera before BlitToRenderTexture.
        /// set runs before SetActive(true), so the fields it assigns are in place when the object
        /// becomes active.
        /// </summary>
        static T Hold<T>(Action<T> set = null, params Type[] more) where T : Component
        {
            var go = PrefabKit.NewObject(typeof(T).Name);
            foreach (var t in more) go.AddComponent(t);
            var c = go.AddComponent<T>();
            set?.Invoke(c);
            go.SetActive(true);
            return c;
        }

        /// <summary>
        /// Each component is printed with at most two decimals, e.g. (0.5, 2, 3.14159) prints
        /// "(0.5, 2, 3.14)".
        /// </summary>
        static string V(Vector3 v) => "(" + v.x.ToString("0.##") + ", " + v.y.ToString("0.##") + ", " + v.z.ToString("0.##") + ")";

        static void AllTest()
        {
            AllTest t = null;
            // The RawImage child is assigned inside set, before activation, so the script finds it
            // in place.
            Scene(() => t = Hold<AllTest>(c => c._raw = PrefabKit.NewObject("Raw", c.transform).AddComponent<RawImage>()));
            // After one second the texture is read back. A pixel counts as green when its green
            // channel is above 0 and red otherwise, and the distance moved is totalTime times
            // speed, truncated to whole pixels.
            HostEngine.Run(1f);
            var tex = (Texture2D)t._raw.texture;
            string Cell(int x, int y) { var c = tex.GetPixel(x, y); return "(" + x + "," + y + ") " + (c.g > 0f ? "green" : "red") + " a " + c.a; }
            o.WriteLine("after " + t._totalTime.ToString("0.##") + " s the " + tex.width + "x" + tex.height + " checkerboard has moved " + (int)(t._totalTime * t._speed)
                        + " px: " + Cell(0, 0) + ", " + Cell(0, 30) + ", " + Cell(299, 0));
        }

        static void CurveTest()
        {
            CurveTest t = null;
            // The curve rises from 0 at time 0 to 1 at 0.5 and falls back to 0 at 1.
            Scene(() => t = Hold<CurveTest>(c => c._curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f))));
            foreach (var s in new[] { 0.25f, 0.5f, 0.75f })
            {
                // Run takes a duration, so s minus the current time lands on the absolute times
                // 0.25, 0.5 and 0.75; e.g. from 0.25 the next run lasts 0.25.
                HostEngine.Run(s - Time.time);
                o.WriteLine("time " + Time.time.ToString("0.##") + ": position " + V(t.transform.position));
            }
            // The same is done for 1.5, and the number of DOTweenAnimation components on the
            // object is read at that point.
            HostEngine.Run(1.5f - Time.time);
            o.WriteLine("time " + Time.time.ToString("0.##") + " (the curve loops): position " + V(t.transform.position) + "; DOTweenAnimations added, one a frame: "
                        + t.GetComponents<DG.Tweening.DOTweenAnimation>().Length);
        }

        static void MyTestSample()
        {
            MyTest t = null;
            Scene(() => t = Hold<MyTest>());
            o.WriteLine("MyTest.Start ran: a LuaEnv of its own, require 'testLua' through its loader (Resources luaScripts/testLua.lua), the globals read and myMax(3, 5) called");
            // The same Lua globals are read again through ReadMyTestLua, with myMax called on (3,
            // 5) and (9, 2).
            foreach (var line in ReadMyTestLua(t, (3, 5), (9, 2))) o.WriteLine("  " + line);
        }

        // What MyTest.Start reads, read the same way (its loader, the same Global.Get calls) and printed.
        public static List<string> ReadMyTestLua(MyTest t, params (double a, double b)[] calls)
        {
            // A new LuaEnv is built for this read. The method of t named MyLoader is bound as its
            // loader by name, and CreateDelegate throws if t has no method of that name and shape.
            var env = new XLua.LuaEnv();
            env.AddLoader((XLua.LuaEnv.CustomLoader)Delegate.CreateDelegate(typeof(XLua.LuaEnv.CustomLoader), t, "MyLoader"));
            // The globals below are read only after this require has run through that loader.
            env.DoString("require 'testLua'", "chunk");
            var lines = new List<string>
            {
                "table: " + string.Join(", ", env.Global.Get<Dictionary<string, float>>("table").OrderBy(p => p.Key).Select(p => p.Key + " = " + p.Value)),
                "myList: " + string.Join(", ", env.Global.Get<List<int>>("myList")),
            };
            env.Global.Get("testVal", out int testVal);
            lines.Add("testVal: " + testVal);
            // myMax is fetched as a LuaMax delegate and called once per pair, with each result
            // added as its own line.
            var myMax = env.Global.GetInPath<LuaMax>("myMax");
            foreach (var (a, b) in calls) lines.Add("myMax(" + a + ", " + b + ") = " + myMax(a, b));
            return lines;
        }

        static void MyRangeTest()
        {
            MyRangeTest t = null;
            Scene(() => t = Hold<MyRangeTest>(c => c._damage = 3f));
            // The public field _damage and its MyRange and Header attributes are read by
            // reflection, alongside the value 3 set in the scene.
            var f = typeof(MyRangeTest).GetField("_damage");
            var r = f.GetCustomAttribute<MyRangeAttribute>();
            o.WriteLine("_damage " + t._damage + " carries MyRange(" + r._min + ", " + r._max + ") and Header '" + f.GetCustomAttribute<HeaderAttribute>().header
                        + "' for the inspector; the attribute only stores the pair (Start and Update are empty)");
        }

        static void IngredientTest()
        {
            IngredientTest t = null;
            Scene(() => t = Hold<IngredientTest>(c =>
            {
                c.potionResult = new Ingredient { name = "Potion", unit = IngredientUnit.Bowl };
                // Water's amount is set to 2 and Herb's is left unset; S prints each amount as the
                // object holds it.
                c.potionIngredients = new[] { new Ingredient { name = "Water", unit = IngredientUnit.Cup, amount = 2 }, new Ingredient { name = "Herb", unit = IngredientUnit.Piece } };
            }));
            string S(Ingredient i) => i.amount + " " + i.unit + " " + i.name;
            o.WriteLine("result " + S(t.potionResult) + " from " + string.Join(", ", t.potionIngredients.Select(S)) + " (an amount left unset is 1)");
        }

        static void Empty<T>() where T : MonoBehaviour
        {
            T t = null;
            Scene(() => t = Hold<T>());
            // After one second of running, only whether the component is active and enabled is
            // printed.
            HostEngine.Run(1f);
            o.WriteLine(typeof(T).Name + " ran 1 s in its scene (enabled " + t.isActiveAndEnabled + "); it holds no fields and its messages are empty, so nothing changes");
        }

        static void DeltaSizeShower()
        {
            DeltaSizeShower t = null;
            // The same size goes into the script's field and into the object's RectTransform; the
            // cast throws if the transform is not a RectTransform.
            Scene(() => t = Hold<DeltaSizeShower>(c => c.sizeDelta = ((RectTransform)c.transform).sizeDelta = new Vector2(120f, 40f)));
            o.WriteLine("holds sizeDelta " + t.sizeDelta + " for the inspector ([ExecuteInEditMode], no code of its own)");
        }

        static void LookAtPoint()
        {
            LookAtPoint t = null;
            // The object starts at the origin with the point at (10, 0, 0).
            Scene(() => t = Hold<LookAtPoint>(c => { c.transform.position = new Vector3(0f, 0f, 0f); c.lookAtPoint = new Vector3(10f, 0f, 0f); }));
            // Each change of lookAtPoint is followed by one step before the rotation is read as a
            // forward vector and as Euler angles.
            EngineLoop.Step();
            o.WriteLine("looking at " + V(t.lookAtPoint) + ": forward " + V(t.transform.rotation * Vector3.forward) + ", euler " + V(t.transform.eulerAngles));
            t.lookAtPoint = new Vector3(0f, 10f, 0f);
            EngineLoop.Step();
            o.WriteLine("looking at " + V(t.lookAtPoint) + ": forward " + V(t.transform.rotation * Vector3.forward));
        }

        static void Spin<T>() where T : MonoBehaviour
        {
            T t = null;
            Scene(() => t = Hold<T>());
            foreach (var s in new[] { 0.5f, 1f })
            {
                // As in CurveTest, the durations target the absolute times 0.5 and 1, each
                // extended by one step length.
                HostEngine.Run(s - Time.time + EngineLoop.StepSeconds);
                o.WriteLine("time " + Time.time.ToString("0.##") + ": euler " + V(t.transform.eulerAngles));
            }
        }

        static void Gone<T>() where T : MonoBehaviour
        {
            GameObject go = null;
            Scene(() => go = Hold<T>().gameObject);
            // These are two steps after the one in Scene. go == null uses the engine's object
            // comparison, which is true once the object is destroyed even though the reference is
            // kept.
            EngineLoop.Step();
            EngineLoop.Step();
            o.WriteLine("two frames on, its object " + (go == null ? "is destroyed" : "is still there"));
        }

        static void SpineBoundFix()
        {
            SpineBoundFix t = null;
            Scene(() => t = Hold<SpineBoundFix>(c => c.TargetRenderer = c.gameObject.AddComponent<MeshRenderer>()));
            // The MeshRenderer is added to the same object in set and read back unchanged.
            o.WriteLine("holds the renderer " + t.TargetRenderer.GetType().Name + " of '" + t.TargetRenderer.name + "' (no code of its own)");
        }

        static void SmoothRandomSample()
        {
            // An empty scene; only SmoothRandom's static calls are sampled.
            Scene(() => { });
            // Three samples are taken one second apart, each printed before its run, so the last
            // is taken two seconds after the first.
            for (int i = 0; i < 3; i++)
            {
                o.WriteLine("time " + Time.time.ToString("0.##") + ": Get(1) " + SmoothRandom.Get(1f).ToString("0.####") + ", GetVector3(1) " + V(SmoothRandom.GetVector3(1f)));
                HostEngine.Run(1f);
            }
        }

        static void ReporterGUI()
        {
            // Reporter is passed as an extra type, so it is added before ReporterGUI on the same
            // object.
            Scene(() => Hold<ReporterGUI>(null, typeof(Reporter)));
            var gui = UnityEngine.Object.FindObjectOfType<ReporterGUI>();
            // OnGUI is sent by hand, and Reporter.created is printed after it.
            gui.SendMessage("OnGUI");
            o.WriteLine("the GUI pass forwarded OnGUI to Reporter.OnGUIDraw (the log window; nothing is drawn here); the Reporter is kept across scenes: " + Reporter.created);
        }

        static void Blit()
        {
            BlitToRenderTexture t = null;
            // SwitchConfiguration is held first in the same scene, so its singleton is there when
            // it is read below; the Camera is added before BlitToRenderTexture.
            Scene(() => { Hold<SwitchConfiguration>(); t = Hold<BlitToRenderTexture>(null, typeof(Camera)); });
            var sw = RuntimeSingleton<SwitchConfiguration>.Instance;
            o.WriteLine("Start set the shadow globals from SwitchConfiguration (_ShadowBaseZ " + sw.ShadowBaseZ + ", _ShadowOffsetXRate " + sw.ShadowOffsetXRate
                        + ", _ShadowOffsetYRate " + sw.ShadowOffsetYRate + ") and gave its camera the replacement shader Custom/ShadowOffset; OnRenderImage blits into myTex (no rendering here)");
        }

        static void MemoryShowSample()
        {
            Scene(() => Hold<MemoryShow>());
            // OnGUI is sent by hand, then the label is rebuilt with the same three figures, each
            // to three decimals.
            MemoryShow.Instance.SendMessage("OnGUI");
            o.WriteLine("OnGUI drew its label " + string.Format("MEM:{0:0.000}/{1:0.000}/{2:0.000}", MemoryShow.GetResidentMemory(), MemoryShow.GetUsedMemory(), MemoryShow.GetAvailableMemory())
                        + " (the first commit's figures are all 0)");
        }

        static void FbTestSample()
        {
            FbTest t = null;
            // The label child is assigned before activation; then ClickButton runs and one second
            // passes before printing.
            Scene(() => t = Hold<FbTest>(c => c.LabelText = PrefabKit.NewObject("Label", c.transform).AddComponent<Text>()));
            t.ClickButton();
            HostEngine.Run(1f);
            // The environment variable GAME_FB_USER_ID is shown, or a note that it is unset.
            o.WriteLine("ClickButton started the Facebook account's Login(null) (GAME_FB_USER_ID " + (Environment.GetEnvironmentVariable("GAME_FB_USER_ID") ?? "unset: sign-in fails")
                        + "); what it did is in the game's log below");
        }

        // Build index 0 holds BackBehaviour and a SceneSwitchBehaviour bound to index 1; Escape released there comes back.
        static void SceneSwitch()
        {
            // The scenes are registered in order, so SampleMenu is build index 0 and SampleLevel
            // index 1, and LoadScene(0) opens the menu. Two steps pass before the first read.
            // Escape is held for one step and released on the next, then three more steps pass
            // before the scene, the response and the number of active BackBehaviours are printed.
            HostEngine.Reset();
            SceneManager.RegisterScene("SampleMenu", () => { Hold<BackBehaviour>(); Hold<SceneSwitchBehaviour>(c => c.sceneIndex = 1); });
            SceneManager.RegisterScene("SampleLevel", () => { });
            SceneManager.LoadScene(0);
            EngineLoop.Step();
            EngineLoop.Step();
            o.WriteLine("scene " + SceneManager.GetActiveScene().name);
            // SwitchScene is called on the menu's SceneSwitchBehaviour, which the builder bound to
            // index 1; one step follows before the scene name is read.
            UnityEngine.Object.FindObjectOfType<SceneSwitchBehaviour>().SwitchScene();
            EngineLoop.Step();
            o.WriteLine("SwitchScene: scene " + SceneManager.GetActiveScene().name + ", BackBehaviour.response " + BackBehaviour.response);
            Input.SetKey(KeyCode.Escape, true);
            EngineLoop.Step();
            Input.SetKey(KeyCode.Escape, false);
            EngineLoop.Step();
            EngineLoop.Step();
            EngineLoop.Step();
            o.WriteLine("Escape released: scene " + SceneManager.GetActiveScene().name + ", response " + BackBehaviour.response + ", BackBehaviours running "
                        + UnityEngine.Object.FindObjectsOfType<BackBehaviour>().Count(b => b.isActiveAndEnabled));
        }

        static void TestQuit()
        {
            TestQuit t = null;
            Scene(() => t = Hold<TestQuit>());
            // QuitApplication is called directly, and Application.quitRequested shows whether a
            // quit was asked for.
            t.QuitApplication();
            o.WriteLine("QuitApplication: Application.Quit asked the player to quit (" + Application.quitRequested + ")");
        }

        static void Platform()
        {
            // No scene is built; the platform singleton is read directly.
            var p = PlatformManager.Instance;
            o.WriteLine("channel " + p.GetChannelType() + " (" + p.GetChannelString() + "), platform " + p.GetPlatformString());
        }

        static void Package()
        {
            // The current config is printed, and its bundle identifier is compared with
            // GetiOSBuildConfig's, printing true when the two agree.
            var c = PackageConfigManager.Instance.CurPackageConfig;
            o.WriteLine(c.GetType().Name + ": product " + c.ProductName + ", bundle " + c.iOSBundleIdentifier + ", provisioning " + c.iOSProvisionDev + "/" + c.iOSProvisionAppstore
                        + "/" + c.iOSProvisionAdhoc + ", certificate " + c.DistributionCertification + ", channel " + c.ChannelType
                        + "; the same from GetiOSBuildConfig: " + (PackageConfigManager.Instance.GetiOSBuildConfig().iOSBundleIdentifier == c.iOSBundleIdentifier));
        }

        // The construct scene's tool singletons, as ConstructManager loads them while the scene loads.
        static void ConstructTools()
        {
            // ConstructPlay.Start loads the construct scene. The tool singletons are read whether
            // or not the scene was entered, and one portrait's face offset is looked up by name.
            var play = ConstructPlay.Start();
            o.WriteLine("construct scene " + (play.Entered ? "entered up to the hidden PanelConstruct panel" : "not entered") + "; ConstructFxEditor: " + ConstructFxEditor.Instance.ConstructFxList.Count + " effect sets ("
                        + string.Join(", ", ConstructFxEditor.Instance.ConstructFxList.Select(s => s.Name)) + "); FacilityGameplayEditor: " + FacilityGameplayEditor.Instance.RepairFacilityInfoList.Count
                        + " repair groups, " + FacilityGameplayEditor.Instance.InteractionScreenplayInfoList.Count + " interaction screenplays; PortraitTextureEditor: face offset of '"
                        + "Dawson' " + V(PortraitTextureEditor.Instance.GetPortraitFaceOffset("Dawson")));
        }
    }
}
