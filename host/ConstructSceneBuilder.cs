/*
 * Builds the construct scene and registers everything its code loads by path: the region frame,
 * the path manager, the person template and models, the effects, the materials and the
 * screenplays. It also writes the path graph file once. Register must run before ConstructGame is
 * loaded, because SceneManager calls Build only for a registered name. Build and the Register
 * helpers create objects through PrefabKit.NewObject with false, and Build switches its roots on
 * together at its end. The region GUIDs in Regions must stay consistent with three other places:
 * the node names BuildGraph derives, StartPoints, and the "PointNode:" and "Region:Facility"
 * strings in the screenplays.
 */
using System;
using System.Collections.Generic;
using Garvora.Construct;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Pathfinding;
using Pathfinding.Serialization;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    // The construct scene ("ConstructGame") as the editor would have saved it, and the prefabs its code loads by name:
    // the region frame (two regions and their facilities), the path manager, the person template with its model and
    // skeleton, the effects and the audio object. The path graph is written to StreamingAssets as the editor's
    // SavePathData would (the stand-in's SerializeGraphs), and read back by PathManager.
    public static class ConstructSceneBuilder
    {
        /// <summary>
        /// ConstructPlay loads this name and compares against it to decide when a switch needs the
        /// loading callback first.
        /// </summary>
        public const string SceneName = "ConstructGame";
        /// <summary>
        /// This path is relative to GameRoot. When streamingAssetsPath is
        /// &lt;project&gt;/Assets/StreamingAssets, the full file is
        /// &lt;project&gt;/Assets/StreamingAssets/PathData/UserPathData.bin.
        /// </summary>
        public const string PathDataFile = "Assets/StreamingAssets/PathData/UserPathData.bin";

        // Regions: GUID, where they stand, and their facilities (GUID, offset). Both regions are unlocked; the last
        // one unlocked is the current region.
        public static readonly (string guid, Vector3 origin, string[] facilities)[] Regions =
        {
            ("Region_Guestroom", new Vector3(0f, 0f, 0f), new[] { "Sofa", "Lamp", "Table", "TableNew" }),
            ("Region_Garden", new Vector3(24f, 0f, 0f), new[] { "Fence", "Tree" }),
        };

        // The path graph: a walk through each region (a 3x3 grid 2 units apart) and a corridor between them.
        // Node GUIDs are "<region>_<col><row>"; the middle node of each region is its start point.
        public static readonly string[] StartPoints = { "Region_Guestroom_11", "Region_Garden_11" };

        /// <summary>
        /// Each name becomes an "Fx/&lt;name&gt;" prefab in RegisterFx.
        /// </summary>
        public static readonly string[] FxNames = { "FX_Construct_Smoke", "FX_Click_Star" };

        /// <summary>
        /// Each state becomes a one-second clip in BuildModel. Of these nine, only zoulu, paobu and
        /// zuoxia_daiji get isLooping.
        /// </summary>
        public static readonly string[] AnimationStates =
            { "zhanli", "zoulu", "paobu", "idle", "jingtou_L", "jingtou_R", "zuoxia", "zuoxia_daiji", "hecha" };

        public static void Register()
        {
            // The puzzle scene is registered here too, so the `scene` command can switch to
            // PuzzleGame from construct mode.
            PuzzleSceneBuilder.Register();
            // "Empty" is registered with a builder that creates nothing.
            SceneManager.RegisterScene("Empty", () => { });
            SceneManager.RegisterScene(SceneName, Build);
            RegisterRegionFrame();
            RegisterPathManager();
            RegisterPersons();
            RegisterFx();
            RegisterScreenplays();
            var audio = PrefabKit.NewObject("AudioGameObject", null, false);
            audio.AddComponent<AudioGameObject>();
            PrefabKit.Register("Prefab/AudioGameObject", audio);
            // All three materials use the Sprites/Default shader and differ only by name. They are
            // registered as Resources under "Material/<name>".
            foreach (var m in new[] { "MatFacilitySprite", "SpriteRevSub", "SpriteDefault" })
                Resources.Register("Material/" + m, new Material(Shader.Find("Sprites/Default")) { name = m });
        }

        // ---------------------------------------------------------------- the scene
        public static void Build()
        {
            // The screen is fixed to a 1080×1920 portrait before any camera is made, so
            // aspect-dependent code sees a width/height ratio of 0.5625.
            Screen.width = 1080;
            Screen.height = 1920;

            // GameCamera sits under UIRoot so that ConstructPlay.State can find it with
            // GameObject.Find("UIRoot/GameCamera").
            var uiRoot = PrefabKit.NewObject("UIRoot", null, false);
            var gameCamera = PrefabKit.NewObject("GameCamera", uiRoot.transform, false);
            // The MainCamera tag lets Unity's Camera.main return this camera.
            gameCamera.tag = "MainCamera";
            // At z = -20 the camera looks along +z toward the regions, facilities and path nodes,
            // which all lie at z = 0.
            gameCamera.transform.position = new Vector3(0f, 0f, -20f);
            var camera = gameCamera.AddComponent<Camera>();
            camera.orthographic = true;
            // This is the orthographic half-height in world units. With the 0.5625 aspect, the
            // view is 13.302 units tall and about 7.48 wide, less than one region's 8-unit ground
            // square.
            camera.orthographicSize = 6.651f;
            gameCamera.AddComponent<UICamera>();
            gameCamera.AddComponent<UIDraggableCamera>();
            gameCamera.AddComponent<CameraControl>();
            gameCamera.AddComponent<BrightnessSaturationAndContrast>();
            PrefabKit.NewObject("GameCameraRT", gameCamera.transform, false).AddComponent<Camera>();

            var canvas = PrefabKit.NewObject("Canvas", null, false);
            canvas.AddComponent<Canvas>();
            PrefabKit.NewObject("UICamera", canvas.transform, false).AddComponent<Camera>();

            var managerGo = NewManager();

            var curves = PrefabKit.NewObject("CurveManager", null, false).AddComponent<CurveManager>();
            // CommonBtnAnim rises from 1 to 1.1 at 0.1 s and returns to 1 at 0.2 s.
            // FacilityBlinkCurve goes 0 → 0.3 → 0 over one second.
            curves.CommonBtnAnim = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.1f, 1.1f), new Keyframe(0.2f, 1f));
            curves.FacilityBlinkCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 0.3f), new Keyframe(1f, 0f));

            // the pools effects, footstep sounds and link objects are spawned from; prefabs join them as first spawned
            var pool = PrefabKit.NewObject("PoolBoss", null, false).AddComponent<PoolBoss>();
            pool.autoAddMissingPoolItems = true;
            PrefabKit.FillDefaults(pool);

            // The roots are switched on in this order: the pool first, then the camera root,
            // canvas and curves, and ConstructManager last, after the objects it may look up are
            // already active.
            pool.gameObject.SetActive(true);
            uiRoot.SetActive(true);
            canvas.SetActive(true);
            curves.gameObject.SetActive(true);
            managerGo.SetActive(true);
        }

        // The construct manager with its render-texture camera (the login scenes hold one too; a later copy is a
        // duplicate and goes).
        public static GameObject NewManager()
        {
            var managerGo = PrefabKit.NewObject("ConstructManager", null, false);
            var manager = managerGo.AddComponent<ConstructManager>();
            // The render-texture camera is a child of the manager object, so it comes and goes
            // with it.
            manager.UICameraRT = PrefabKit.NewObject("UICameraRT", managerGo.transform, false).AddComponent<Camera>();
            return managerGo;
        }

        // ---------------------------------------------------------------- regions and facilities
        static void RegisterRegionFrame()
        {
            // The frame prefab holds the RegionManager, with one child per entry in Regions and
            // that region's facilities beneath it.
            var frame = PrefabKit.NewObject("RegionManagerFrame", null, false);
            frame.AddComponent<RegionManager>();
            foreach (var (guid, origin, facilities) in Regions)
            {
                var regionGo = PrefabKit.NewObject(guid, frame.transform, false);
                regionGo.transform.position = origin;
                // The helper's GUID is the region name, the same string used as the prefix of the
                // region's path node names.
                regionGo.AddComponent<UnityReferenceHelper>().SetGUID(guid);
                var region = regionGo.AddComponent<Region>();
                region.IsUnlocked = true;
                // Only Region_Garden is marked outdoor.
                region.IsOutDoor = guid == "Region_Garden";
                // The ground is an 8×8 square around the region's origin. The region's 3×3 path
                // grid, at offsets of ±2, lies inside it.
                region.GroundPolygon = new[] { new Vector2(-4f, -4f), new Vector2(4f, -4f), new Vector2(4f, 4f), new Vector2(-4f, 4f) };
                for (int i = 0; i < facilities.Length; i++)
                {
                    var f = PrefabKit.NewObject(facilities[i], regionGo.transform, false);
                    // Facilities stand in a row 2 units apart at y = 2. Sofa, Lamp, Table and
                    // TableNew get x = -3, -1, 1 and 3; Fence and Tree get -3 and -1.
                    f.transform.localPosition = new Vector3(-3f + 2f * i, 2f, 0f);
                    f.AddComponent<UnityReferenceHelper>().SetGUID(facilities[i]);
                    var facility = f.AddComponent<Facility>();
                    facility.FacilityName = facilities[i];
                    // Substring(7) drops the leading "Region_", so the atlases are "en_guestroom"
                    // and "en_garden".
                    facility.AtlasName = "en_" + guid.Substring(7).ToLowerInvariant();
                    // For example, Sofa gets the sprite name "sofa_0", which also names its blank
                    // sprite below.
                    facility.SpriteName = facilities[i].ToLowerInvariant() + "_0";
                    facility.LeftVec = new Vector3(-0.5f, 0f, 0f);
                    facility.RightVec = new Vector3(0.5f, 0f, 0f);
                    facility.ParentRegion = region;
                    var collider = f.AddComponent<PolygonCollider2D>();
                    // The tap collider is a 1×1 box standing on the facility's origin.
                    collider.points = new[] { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f), new Vector2(0.5f, 1f), new Vector2(-0.5f, 1f) };
                    facility.hitCollider = collider;
                    var sprite = PrefabKit.NewObject("Sprite", f.transform, false).AddComponent<SpriteRenderer>();
                    sprite.sprite = PrefabKit.BlankSprite(facility.SpriteName);
                    facility.FacilitySpriteRenderer = sprite;
                }
            }
            PrefabKit.Register("Prefab/Region/RegionManagerFrame", frame);
        }

        // ---------------------------------------------------------------- path graph
        static void RegisterPathManager()
        {
            // AstarPath is put into PathManager's AstarPathInstance field by reflection through
            // PrefabKit.SetField.
            var go = PrefabKit.NewObject("PathManager", null, false);
            var astar = go.AddComponent<AstarPath>();
            var path = go.AddComponent<PathManager>();
            PrefabKit.SetField(path, "AstarPathInstance", astar);
            PrefabKit.Register("Prefab/PathManager", go);
            // The graph file is written at registration time, so it exists before the scene's
            // PathManager reads it.
            WritePathData();
        }

        /// <summary>
        /// Each region gets nine nodes, and a corridor joins the regions. Region_Guestroom_21 at
        /// (2, 0) connects through Corridor_6, 10, 14 and 18 to Region_Garden_01 at (22, 0), every
        /// hop 4 units long.
        /// </summary>
        public static PointGraph BuildGraph()
        {
            var graph = new PointGraph();
            var byName = new Dictionary<string, PointNode>();
            foreach (var (guid, origin, _) in Regions)
                for (int x = 0; x < 3; x++)
                for (int y = 0; y < 3; y++)
                {
                    // The offsets -2, 0 and 2 centre the grid on the region origin, so node _11
                    // lies exactly at the origin. The position is converted to A*'s integer Int3
                    // coordinates.
                    var node = graph.AddNode((Int3)(origin + new Vector3(-2f + 2f * x, -2f + 2f * y, 0f)));
                    // The first digit is x (column) and the second is y (row). For example,
                    // "Region_Garden_01" is x = 0, y = 1, at 24 - 2 = 22 on x.
                    node.Guid = guid + "_" + x + y;
                    byName[node.Guid] = node;
                }
            var corridor = new List<PointNode> { byName["Region_Guestroom_21"] };
            // x takes the values 6, 10, 14 and 18. The loop stops below 22 because the garden node
            // at x = 22 ends the corridor.
            for (float x = 6f; x < 22f; x += 4f)
            {
                var node = graph.AddNode((Int3)new Vector3(x, 0f, 0f));
                node.Guid = "Corridor_" + x;
                corridor.Add(node);
            }
            corridor.Add(byName["Region_Garden_01"]);
            foreach (var (guid, _, _) in Regions)
                for (int x = 0; x < 3; x++)
                for (int y = 0; y < 3; y++)
                {
                    // Linking only to the right and upper neighbours makes each grid edge once.
                    // That gives 6 horizontal and 6 vertical edges per region, and Link then makes
                    // each one two-way.
                    if (x < 2) Link(byName[guid + "_" + x + y], byName[guid + "_" + (x + 1) + y]);
                    if (y < 2) Link(byName[guid + "_" + x + y], byName[guid + "_" + x + (y + 1)]);
                }
            // The six corridor nodes, including both region ends, get five links.
            for (int i = 0; i + 1 < corridor.Count; i++) Link(corridor[i], corridor[i + 1]);
            return graph;
        }

        static void Link(PointNode a, PointNode b)
        {
            // The cost is the distance between the two nodes' worldPosition times Int3.Precision,
            // rounded. The same cost is added in both directions, so the graph behaves as
            // undirected.
            uint cost = (uint)Mathf.RoundToInt((a.worldPosition - b.worldPosition).magnitude * Int3.Precision);
            a.AddConnection(b, cost);
            b.AddConnection(a, cost);
        }

        // What the editor's PathManager.SavePathData writes (the stand-in's format), under the project's StreamingAssets;
        // the file ships with the project and is written only when it is missing.
        static void WritePathData()
        {
            var file = System.IO.Path.Combine(GameRoot(), PathDataFile);
            // Because of this early return, changes to Regions or BuildGraph reach the file only
            // after the existing file is deleted.
            if (System.IO.File.Exists(file)) return;
            // The file holds a single graph. Setting nodes = true makes it include the node data,
            // not just the graph settings.
            var data = new AstarData { graphs = new NavGraph[] { BuildGraph() } };
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            System.IO.File.WriteAllBytes(file, data.SerializeGraphs(new SerializeSettings { nodes = true }));
        }

        static string GameRoot()
        {
            var streaming = Application.streamingAssetsPath;
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(streaming, "..", ".."));
        }

        // ---------------------------------------------------------------- persons
        static void RegisterPersons()
        {
            // A person carries its own Facility with draw type None and a 1×2 box collider, which
            // is what ConstructPlay.Click's OnClick message reaches.
            var template = PrefabKit.NewObject("PersonTemplate", null, false);
            template.AddComponent<UnityReferenceHelper>();
            var personFacility = template.AddComponent<Facility>();
            personFacility.FacilityDrawType = Facility.DrawType.None;
            var collider = template.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(1f, 2f);
            var person = template.AddComponent<Person>();
            person.PersonFacility = personFacility;
            person.TransShadow = PrefabKit.NewObject("TransShadow", template.transform, false).transform;
            person.SpriteShadow = person.TransShadow.gameObject.AddComponent<SpriteRenderer>();
            person.SpriteShadow.sprite = PrefabKit.BlankSprite("shadow");
            var foot = PrefabKit.NewObject("TransFootShadow", template.transform, false);
            // TransFootShadow is set by reflection, and the two foot-shadow children below are
            // parented to it.
            PrefabKit.SetField(person, "TransFootShadow", foot.transform);
            foreach (var name in new[] { "link_L_yinying", "link_R_yinying" })
            {
                var s = PrefabKit.NewObject(name, foot.transform, false);
                s.AddComponent<ShadowPositionAdjust>();
                var r = s.AddComponent<MeshRenderer>();
                r.material = new Material(Shader.Find("Sprites/Default"));
                r.material.SetFloat("_Alpha", 0.6f);
            }
            // The talk point is 2 units above the person's origin.
            person.TransTalkPoint = PrefabKit.NewObject("TransTalkPoint", template.transform, false).transform;
            person.TransTalkPoint.localPosition = new Vector3(0f, 2f, 0f);
            PrefabKit.Register("Prefab/PersonTemplate", template);

            // The model and the skeleton are registered under different folders: Dawson as a
            // skinned model, Emma as a Spine skeleton. Dawson is the actor both screenplays drive.
            PrefabKit.Register("Prefab/Model/Dawson", BuildModel("Dawson"));
            PrefabKit.Register("Prefab/Spine/Emma", BuildSpine("Emma"));
        }

        // A skinned model: the Animator's states with their clip lengths, the Bip001 bones the code looks up, and the
        // link bones for held objects.
        static GameObject BuildModel(string name)
        {
            var model = PrefabKit.NewObject(name, null, false);
            var animator = model.AddComponent<Animator>();
            var clips = new List<AnimationClip>();
            // walking and sitting loop; the others (standing too) play once and hold their last pose
            foreach (var s in AnimationStates)
                clips.Add(new AnimationClip { name = s, length = 1f, isLooping = s == "zoulu" || s == "paobu" || s.EndsWith("daiji") });
            // The controller carries only the clip list (name, length and loop flag), one clip per
            // entry in AnimationStates.
            animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = clips.ToArray() };
            // The bone tree is Bip001 → Pelvis → Spine. Under Spine hang the Spine1–Neck–Head
            // chain and the left and right leg chains down to the toes.
            var bip = PrefabKit.NewObject("Bip001", model.transform, false).transform;
            bip.localPosition = new Vector3(0f, 1f, 0f);
            var spine = Chain(bip, "Bip001 Pelvis", "Bip001 Spine");
            Chain(spine, "Bip001 Spine1", "Bip001 Neck", "Bip001 Head");
            Chain(spine, "Bip001 L Thigh", "Bip001 L Calf", "Bip001 L Foot", "Bip001 L Toe0");
            Chain(spine, "Bip001 R Thigh", "Bip001 R Calf", "Bip001 R Foot", "Bip001 R Toe0");
            // The link bones are direct children of the model root, not of the skeleton.
            foreach (var link in new[] { "link_R", "link_L", "link01" }) PrefabKit.NewObject(link, model.transform, false);
            var body = PrefabKit.NewObject("Body", model.transform, false).AddComponent<SkinnedMeshRenderer>();
            body.sharedMesh = new Mesh { name = name };
            body.material = new Material(Shader.Find("Construct/Character")) { renderQueue = 2000 };
            return model;
        }

        /// <summary>
        /// Each name becomes a child of the one before it, and the deepest transform is returned.
        /// Chain(bip, "Bip001 Pelvis", "Bip001 Spine") returns the Spine transform, which the head
        /// and leg chains then hang from.
        /// </summary>
        static Transform Chain(Transform parent, params string[] names)
        {
            foreach (var n in names) parent = PrefabKit.NewObject(n, parent, false).transform;
            return parent;
        }

        static GameObject BuildSpine(string name)
        {
            var go = PrefabKit.NewObject(name, null, false);
            var data = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            // This gives eight one-second animations, daiji_0 through daiji_3 and zoulu_0 through
            // zoulu_3.
            for (int d = 0; d < 4; d++)
            {
                data.animationDurations["daiji_" + d] = 1f;
                data.animationDurations["zoulu_" + d] = 1f;
            }
            go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Spine/Skeleton"));
            var skeleton = go.AddComponent<SkeletonAnimation>();
            skeleton.skeletonDataAsset = data;
            // The skeleton starts on daiji_3 and loops it.
            skeleton.AnimationName = "daiji_3";
            skeleton.loop = true;
            return go;
        }

        // ---------------------------------------------------------------- effects
        static void RegisterFx()
        {
            // Each effect is a root holding FxObject, with a child particle system that runs once
            // for one second and whose particles live 0.5 s.
            foreach (var name in FxNames)
            {
                var go = PrefabKit.NewObject(name, null, false);
                var ps = PrefabKit.NewObject("Particles", go.transform, false).AddComponent<ParticleSystem>();
                var main = ps.main;
                main.duration = 1f;
                main.loop = false;
                main.startLifetime = new ParticleSystem.MinMaxCurve(0.5f);
                go.AddComponent<FxObject>();
                PrefabKit.Register("Fx/" + name, go);
            }
        }

        // ---------------------------------------------------------------- screenplays
        // The Screenplay/<name> prefabs as the editor would have saved them: an ActorController with one PlayMaker machine
        // per actor (the machine's name is the person id); each state holds the game's actions with their inspector fields
        // set and leads on to the next when its actions have finished. screenplay_conf lists their actors.
        public const string FixSofa = "guestroom_d1_fix_sofa", OpeningAct = "guestroom_d1_opening_act";

        /// <summary>
        /// The target strings must name things built above: "PointNode:&lt;node GUID&gt;" from
        /// BuildGraph and "&lt;region&gt;:&lt;facility&gt;" from Regions. Renaming a region or a
        /// facility without updating them breaks these screenplays.
        /// </summary>
        static void RegisterScreenplays()
        {
            // the quest's finish screenplay (taps blocked meanwhile): walk to the sofa, play an animation while it fades out,
            // say so, hide the bubble, unblock (which finishes the current quest) and end
            Screenplay(FixSofa, "Dawson",
                new FsmStateAction[] { new BlockUserOperation { IsBlock = true }, new CameraMove { MoveTarget = "PointNode:Region_Guestroom_11" },
                    new ActorSetPosition { TargetPosStrArray = new[] { "PointNode:Region_Guestroom_12" } } },
                new FsmStateAction[] { new ActorPlayAnimation { AnimNameArray = new[] { "jingtou_R" } },
                    new FacilityVisible { FacilityGUID = "Region_Guestroom:Sofa", FacilityGUIDArray = new string[0] } },
                new FsmStateAction[] { new ActorShowText { TextArray = new[] { "Much better!" }, IsFastFinish = true } },
                new FsmStateAction[] { new ActorHideText { DelayMin = 1f, DelayMax = 1f } },
                new FsmStateAction[] { new BlockUserOperation { IsBlock = false, IsFinishQuest = true }, new EndScreenplay() });
            // what entering plays for a new player: the main actor stands at the garden's start point and greets
            Screenplay(OpeningAct, "Dawson",
                new FsmStateAction[] { new ActorSetPosition { TargetPosStrArray = new[] { "PointNode:Region_Garden_11" }, IsImmediate = true } },
                new FsmStateAction[] { new ActorPlayAnimation { AnimNameArray = new[] { "jingtou_L" } },
                    new ActorShowText { TextArray = new[] { "Home at last." }, IsFastFinish = true } },
                new FsmStateAction[] { new EndScreenplay() });
        }

        /// <summary>
        /// Each array of actions becomes one state, named State0, State1 and so on. Each state
        /// except the last moves on through the Finished event. FixSofa thus has five states, and
        /// State4 has no transition, only EndScreenplay.
        /// </summary>
        static void Screenplay(string name, string actor, params FsmStateAction[][] states)
        {
            var go = PrefabKit.NewObject(name, null, false);
            var controller = go.AddComponent<ActorController>();
            var machine = go.AddComponent<PlayMakerFSM>();
            var fsmStates = new FsmState[states.Length];
            for (int i = 0; i < states.Length; i++)
                fsmStates[i] = new FsmState
                {
                    Name = "State" + i, Actions = states[i],
                    Transitions = i + 1 < states.Length ? new[] { new FsmTransition { FsmEvent = FsmEvent.Finished, ToState = "State" + (i + 1) } } : new FsmTransition[0],
                };
            machine.Fsm = new Fsm { Name = actor, StartState = "State0", States = fsmStates };
            // The controller gets exactly one machine, so each screenplay here drives a single
            // actor.
            controller.ActorFsmList = new List<PlayMakerFSM> { machine };
            // ScreenplayManager.StartScreenplay loads the screenplay by name under "Screenplay/".
            PrefabKit.Register("Screenplay/" + name, go);
        }
    }
}
