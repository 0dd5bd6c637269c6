/*
 * Builds, with no saved scene or asset files, the objects the puzzle code loads by name and the
 * scene it runs in. Register puts configuration, board and target icon prefabs in place through
 * PrefabKit, then registers a delegate with SceneManager so Build runs only when the scene is
 * loaded. Build lays out the camera, the canvas and its layers, the level inspector, GameMain with
 * its pool, and the audio objects, then activates the roots in a fixed order. The pooled prefabs
 * are made during Build: BuildPoolPrefab gives each one its component, and the PrefabFields table
 * fills in the inspector values that component needs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    // The puzzle scene ("PuzzleGame") as the editor would have saved it, and the prefabs its code loads by name.
    public static class PuzzleSceneBuilder
    {
        /// <summary>
        /// The name Register hands to SceneManager; the caller loads the scene by this same name.
        /// </summary>
        public const string SceneName = "PuzzleGame";
        /// <summary>
        /// Each colour adds six pooled entries in BuildPoolList. Five of them use the colour as
        /// written, and one uses it in lower case.
        /// </summary>
        static readonly string[] Colours = { "Blue", "Green", "Yellow", "Red", "Cyan", "Purple" };

        // Pooled prefabs by the name the code spawns them with, and the game's component on each (null: effect only).
        public static readonly List<(string name, string component)> PoolItems = BuildPoolList();

        /// <summary>
        /// Lists each pooled prefab as a pair of a spawn name and a component class name. The class
        /// name is resolved later by GameType, and a null class name gives a bare object.
        /// </summary>
        static List<(string, string)> BuildPoolList()
        {
            // Fixed entries: the node kinds, block states and pans, and flying objects. Several
            // names share one component class, such as the three Light prefabs on
            // GamePuzzleNodeCracker.
            var list = new List<(string, string)>
            {
                ("PuzzleNodeNormal", "GamePuzzleNodeNormal"),
                ("PuzzleNodeSpice", "GamePuzzleNodeSpice"),
                ("PuzzleNodeItemLine1", "GamePuzzleNodeItemLine1"),
                ("PuzzleNodeItemArea3", "GamePuzzleNodeItemArea"),
                ("PuzzleNodeItemHV", "GamePuzzleNodeItemMergeHV"),
                ("PuzzleNodeItemLineArea", "GamePuzzleNodeItemMergeLineArea"),
                ("PuzzleNodeItemCross", "GamePuzzleNodeItemCross"),
                ("PuzzleNodeItemAA", "GamePuzzleNodeItemMergeAA"),
                ("PuzzleNodeItemAreaCross", "GamePuzzleNodeItemMergedAreaCross"),
                ("PuzzleNodeItemLineCross", "GamePuzzleNodeItemMergedLineCross"),
                ("PuzzleNodeItemCrossCross", "GamePuzzleNodeItemMergedCrossCross"),
                ("PuzzleNodeItemAllAll", "GamePuzzleNodeItemMergeAll"),
                ("PuzzleNodeItemAll", "GamePuzzleNodeItemAll"),
                ("PuzzleNodeCake", "GamePuzzleHPNode"),
                ("PuzzleNodeGift", "GamePuzzleHPNode"),
                ("PuzzleNodeLight2", "GamePuzzleNodeCracker"),
                ("PuzzleNodeLight3", "GamePuzzleNodeCracker"),
                ("PuzzleNodeLight4", "GamePuzzleNodeCracker"),
                ("PuzzleNodeSubSnowMan", "GamePuzzleNode"),
                ("PuzzleNodeSnowMan", "GamePuzzleNodeSnowMan"),
                ("PuzzleNodePropBlocker", "GamePuzzleHPNode"),
                ("PuzzleNodeChocolate", "GamePuzzleNodeFoam"),
                ("PuzzleNodeNut", "GamePuzzleNodeNut"),
                ("PuzzleNodeDiscolorBall", "GamePuzzleNodeDiscolorBall"),
                // block states and pans
                ("Chain", "GameStateChain"),
                ("WallPaperFX", "GameStateWallPaperSpine"),
                ("Ice", "GameStateIce"),
                ("SubPopsicle", "GameStatePopsicle"),
                ("Popsicle", "GameStatePopsicle"),
                ("Grass", "GameStateGrass"),
                ("PuzzleHighLightPan", "GamePuzzleNoMaskPan"),
                ("PowerMaskPan", "GamePuzzleNoMaskPan"),
                ("Foam", "GamePuzzleFoamPan"),
                // flying things
                ("Plane", "GamePlane"),
                ("CrackerLine", null),
                ("FX_Line_daodan", "GamePuzzleLineFX"),
                ("FX_LineMerge_daodan", "GamePuzzleLineFX"),
                ("FX_FivePOP_Item_Pop", "FivePopItemPopEffect"),
                ("FoamFX", "GamePuzzleNodeFoamFX"),
                ("FX_Last Bonus_tuowei_01", "Animator"),
            };
            // Per-colour entries. For "Blue" this adds PuzzleNodeNormalBlue,
            // FX_Node_Highlight_Blue, FX_LightingBolt_Blue, FX_AllTriggeredPop_Blue,
            // FX_DiscolorBall_Blue and FX_tuan_blue.
            foreach (var c in Colours)
            {
                // Each coloured normal node uses the same component as the plain PuzzleNodeNormal
                // entry.
                list.Add(("PuzzleNodeNormal" + c, "GamePuzzleNodeNormal"));
                list.Add(("FX_Node_Highlight_" + c, null));
                // A bare class name like this is looked up in the game's assembly first, then as a
                // UnityEngine type. If both lookups fail, BuildPoolPrefab logs a warning and
                // leaves a bare object.
                list.Add(("FX_LightingBolt_" + c, "LightningBoltEx"));
                list.Add(("FX_AllTriggeredPop_" + c, null));
                list.Add(("FX_DiscolorBall_" + c, null));
                list.Add(("FX_tuan_" + c.ToLowerInvariant(), null));
            }
            // One ring effect for each of these five node types, named after the type.
            foreach (var t in new[] { "H1", "V1", "Cross", "Area3", "All" })
                list.Add(("FX_FiveAndItem_GuangQuan_" + t, null));
            // One switch animation for each of the four directions.
            foreach (var d in new[] { "Down", "Left", "Up", "Right" })
                list.Add(("FX_FiveFive_SwitchAnim_" + d, null));
            // Effects spawned by name with no game component, so each one becomes a bare sized
            // object.
            foreach (var fx in new[]
            {
                "FX_NodeSwitch", "FX_NodeCombine", "FX_NodeCombine_xian", "FX_Box_Animation_01", "FX_Box_Animation_02",
                "FX_Box_Animation_03", "FX_Grass_Animation_H", "FX_Grass_Animation_V", "FX_chain_Animation_01",
                "FX_chain_Animation_02", "FX_Area_Pop", "FX_AreaArea_Pop", "FX_LineLine_guang", "FX_LinePop_guang",
                "FX_Line_daodan_hit", "FX_BomLine_guangxiao", "FX_BomLine_jiaohuan_sx", "FX_BomLine_jiaohuan_zy",
                "FX_PlaneLaunch", "FX_PlaneLaunch_zuhe", "FX_Planeweuowei", "FX_PlaneHit", "FX_Plane_Animation",
                "FX_Plane_Glow", "FX_FivePop_qiu_Start", "FX_FivePop_qiu_End", "FX_FivePop_sx_guangbo",
                "FX_FivePOP_FivePOP_guangxiao", "FX_Boost_Glow", "FX_Hammer_01", "FX_Hammer_02", "FX_LightBulb_Pop",
                "FX_Foam_Animation", "FX_PromptExchange", "FX_Ice_Animation_01", "FX_Ice_Animation_02",
                "FX_Five_Move_Glow01", "FX_Five_Move_Glow02", "FX_Last Bonus_tuowei_02",
                "FX_Last Bonus_Glow_01", "FX_Wind_Animation", "FX_Indicate_Dian", "FX_LastBouns_Target",
            })
                list.Add((fx, null));
            // The list is built once, when the static field is initialised, and every pool built
            // later reuses it.
            return list;
        }

        // Inspector values the pooled prefabs' components need (looked up by the component's class, then its bases):
        // blank art, one entry per hit point, animation and effect names.
        public static readonly Dictionary<string, Action<Component>> PrefabFields = new Dictionary<string, Action<Component>>
        {
            ["GameStateIce"] = c => ((GameStateIce)c).ShowImage = Sprites(c, 4),
            ["GameStatePan"] = c => ((GameStatePan)c).PanSpriteList.AddRange(Sprites(c, 16)),
            ["GamePuzzleFoamPan"] = c => ((GamePuzzleFoamPan)c).PanSpriteList.AddRange(Sprites(c, 16)),
            ["GameStateChain"] = c => { var s = (GameStateChain)c; s.IdleAniName = Names("idle", 4); s.ClickAniName = Names("click", 4); s.PopAniName = Names("pop", 4); },
            ["GamePuzzleHPNode"] = HPNode,
            ["GamePuzzleNodeCracker"] = c => { HPNode(c); ((GamePuzzleNodeCracker)c).Lights = Array.ConvertAll(new int[4], i => PrefabKit.NewImage("Light" + i, c.transform)); },
            ["GamePuzzleNodeNut"] = c =>
            {
                // Nut has its own entry, so the base-class walk stops here. It therefore calls
                // HPNode itself to get the hit point art and effect names.
                HPNode(c);
                // This cast only succeeds because the table lookup matched the component's own
                // class name.
                var n = (GamePuzzleNodeNut)c;
                n.IdleAniName = Names("idle", 4); n.PopAniName = Names("pop", 4); n.ClickAniName = Names("click", 4);
                // The Spine object is parented under ShowObj, so ShowObj has to exist first.
                n.ShowObj = PrefabKit.NewObject("Show", c.transform);
                n.SkeletonAni = PrefabKit.NewObject("Spine", n.ShowObj.transform).AddComponent<SkeletonAnimation>();
            },
            ["GamePuzzleNodeHPSpine"] = c => { var n = (GamePuzzleNodeHPSpine)c; n.IdleAniName = Names("idle", 4); n.PopAniName = Names("pop", 4); n.ClickAniName = Names("click", 4); },
            ["GamePuzzleNodeItemAll"] = c =>
            {
                // Each effect is a child object carrying a ParticleSystem and a renderer.
                var n = (GamePuzzleNodeItemAll)c;
                n.EffectObject = null; // set from the two effects below when the ball shows
                n.EffectNormal = Particles("EffectNormal", c.transform);
                n.EffectComplex = Particles("EffectComplex", c.transform);
            },
            ["GamePuzzleNodeDiscolorBall"] = c => ((GamePuzzleNodeDiscolorBall)c).ShowImages = Sprites(c, 6),
            ["GamePuzzleNodeSnowMan"] = c =>
            {
                // Like Nut, SnowMan calls HPNode directly because its own entry ends the lookup.
                HPNode(c);
                // The pizzas are parented under PresentationObj. BuildPoolPrefab creates the
                // presentation child before this table runs.
                var n = (GamePuzzleNodeSnowMan)c;
                // Four pizza images.
                n.Pizzas = Array.ConvertAll(new int[4], i => PrefabKit.NewImage("Pizza" + i, n.PresentationObj.transform));
                // Each pizza gets an Animation component, and the FlyToTarget added below fetches
                // that same component back.
                n.PizzaAni = Array.ConvertAll(n.Pizzas, p => p.gameObject.AddComponent<Animation>());
                foreach (var p in n.Pizzas)
                {
                    // Each FlyToTarget is tied to its own pizza image and that image's Animation.
                    var fly = p.gameObject.AddComponent<FlyToTarget>();
                    fly.Pizza = p;
                    fly.PizzaAni = p.GetComponent<Animation>();
                }
                // The click and plate animations share one Animation component on the root object.
                n.ClickAni = c.gameObject.AddComponent<Animation>();
                n.PlateAni = n.ClickAni;
                // Two plate images, placed directly under the root rather than under the
                // presentation object.
                n.Plates = Array.ConvertAll(new int[2], i => PrefabKit.NewImage("Plate" + i, c.transform));
            },
        };

        /// <summary>
        /// Shared fill for components derived from GamePuzzleHPNode. It gives five art entries and
        /// five pop and click effect names, so the arrays stay the same length.
        /// </summary>
        static void HPNode(Component c)
        {
            // The cast requires the component to be a GamePuzzleHPNode or a class derived from it.
            var n = (GamePuzzleHPNode)c;
            // Sprites are named after the component's object name with an index appended.
            n.HPTextures = Sprites(c, 5);
            // The last three slots repeat FX_Box_Animation_03. Every name here is also in the pool
            // list, so it can be spawned.
            n.PopEffectName = new[] { "FX_Box_Animation_01", "FX_Box_Animation_02", "FX_Box_Animation_03", "FX_Box_Animation_03", "FX_Box_Animation_03" };
            // The click effects use the same five names as the pop effects.
            n.ClickEffectName = new[] { "FX_Box_Animation_01", "FX_Box_Animation_02", "FX_Box_Animation_03", "FX_Box_Animation_03", "FX_Box_Animation_03" };
        }

        /// <summary>
        /// Blank sprites, count of them, created through PrefabKit.BlankSprite.
        /// </summary>
        static Sprite[] Sprites(Component c, int count) => Array.ConvertAll(new int[count], i => PrefabKit.BlankSprite(c.name + i));
        /// <summary>
        /// Makes a child object that carries a ParticleSystem and a renderer. The renderer's
        /// material is named after the object.
        /// </summary>
        static GameObject Particles(string name, Transform parent)
        {
            // Parented under the given transform.
            var go = PrefabKit.NewObject(name, parent);
            go.AddComponent<ParticleSystem>();
            // The material is given a null shader and the object's name.
            go.AddComponent<ParticleSystemRenderer>().sharedMaterial = new Material((Shader)null) { name = name };
            return go;
        }

        /// <summary>
        /// Returns an array of count strings, each built from name with an index added.
        /// </summary>
        static string[] Names(string name, int count) => Array.ConvertAll(new int[count], i => name + (i + 1));

        // Registers the prefabs and the scene; the scene itself is built when SceneManager loads it.
        public static void Register(DumpType? dump = null)
        {
            // Common prefabs are registered first, ahead of the puzzle's own configuration
            // prefabs.
            CommonPrefabs.Register();
            // The configuration, board and icon prefabs are all registered here, before any scene
            // load. The pool prefabs are registered later, during Build.
            RegisterConfigurations();
            RegisterBoardPrefabs();
            RegisterTargetIcons();
            // The lambda captures dump, so the scene built on load gets the dumper that was asked
            // for here.
            SceneManager.RegisterScene(SceneName, () => Build(dump));
        }

        /// <summary>
        /// Maps a class name from the pool list to a Type. For example, "Animator" is not in the
        /// game's assembly, so it resolves to UnityEngine.Animator.
        /// </summary>
        static Type GameType(string name)
        {
            // A null name gives null with no warning. BuildPoolPrefab treats that as an intended
            // bare object.
            return name == null ? null : typeof(GameMain).Assembly.GetType(name) ?? typeof(Animator).Assembly.GetType("UnityEngine." + name);
        }

        // ---------------------------------------------------------------- configuration prefabs
        static void RegisterConfigurations()
        {
            // Dropping setup: a 0-1-0 curve, one wind entry named "Normal", and an empty delay
            // list.
            var dropping = NewConfig<DroppingConfiguration>("DroppingConfiguration");
            // This curve rises from 0 at time 0 to 1 at time 0.5, then falls back to 0 at time 1.
            // The blast and bounce curves below use the same shape.
            dropping.DitherCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            // A single wind property with distance 10 and rotation 10.
            dropping.nodeInWindProperty = new[] { new DroppingConfiguration.NodeInWindProperty { name = "Normal", Distance = 10f, Rotate = 10f } };
            dropping.NodeDropDelays = new DroppingConfiguration.NodeDropDelay[0];
            // Finish fills the remaining defaults and then registers the object under the
            // configuration path.
            Finish(dropping, "DroppingConfiguration");

            // Elimination setup: one property and one blast entry for each key below, all with the
            // same values.
            var eliminate = NewConfig<EliminateConfiguration>("EliminateConfiguration");
            // Fifteen keys. Each key gets the same delays (0.05 per block, 0.1 before elimination,
            // 0.1 unlock) and the same blast (distance 50, reduce rate 1).
            var keys = new List<string> { "Normal", "ItemLine", "ItemArea", "ItemCross", "ItemFive", "ItemLineLine", "ItemLineArea",
                "ItemAreaArea", "ItemCrossCross", "ItemFiveFive", "NormalHammer", "SuperHammer", "Cracker2", "Cracker3", "Cracker4" };
            eliminate.eliProperty = keys.ConvertAll(k => new EliminateConfiguration.EliminateProperty
                { name = k, delayByBlock = 0.05f, delayBeforeEli = 0.1f, unlockDelay = 0.1f }).ToArray();
            eliminate.blastProperty = keys.ConvertAll(k => new EliminateConfiguration.BlastProperty
                { name = k, forceDistance = 50f, forceReduceRate = 1f }).ToArray();
            // Four disappear delays of 0.3 each.
            eliminate.EFFCrackerDisappearDelay = new[] { 0.3f, 0.3f, 0.3f, 0.3f };
            eliminate.BlastPostionCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            // The colour ball's rays: 15 units a second at Unity's 100 pixels a unit; the host's world is in pixels.
            eliminate.ItemAllEffectProperty = new EliminateConfiguration.ItemAllEffectPropery { RaySpeed = 1500f };
            // Registered as Puzzle/PuzzleConfiguration/EliminateConfiguration, the path the game
            // loads it from.
            Finish(eliminate, "EliminateConfiguration");

            // The plane configuration only sets the multi-board start show time (0.5);
            // FillDefaults covers the rest.
            var plane = NewConfig<PlaneTargetConfiguration>("PlaneTargetConfiguration");
            plane.sMultiBoardStartShowTime = 0.5f;
            Finish(plane, "PlaneTargetConfiguration");

            // Three boost properties. Two replace nodes with items (line or area, and All), and
            // one is DoublePlane with an empty item list.
            var power = NewConfig<PowerConfiguration>("PowerConfiguration");
            power.powerProperty = new[]
            {
                new PowerConfiguration.PowerProperty { BoostType = PuzzleBoostManager.BoostType.ReplaceWithItem,
                    BoostItemTypeList = new[] { PuzzleBoostManager.BoostItemType.HORV, PuzzleBoostManager.BoostItemType.Area } },
                new PowerConfiguration.PowerProperty { BoostType = PuzzleBoostManager.BoostType.ReplaceWithItem,
                    BoostItemTypeList = new[] { PuzzleBoostManager.BoostItemType.All } },
                new PowerConfiguration.PowerProperty { BoostType = PuzzleBoostManager.BoostType.DoublePlane,
                    BoostItemTypeList = new PuzzleBoostManager.BoostItemType[0] },
            };
            // Two entries, H1 and V1 with None as the value, each built with 100.
            power.TransformItems = new[]
            {
                new LevelData.DropProp(new NodeInitProp(NodeType.H1, NodeValue.None), 100),
                new LevelData.DropProp(new NodeInitProp(NodeType.V1, NodeValue.None), 100),
            };
            // Last-bonus delays for H1 and V1: a 0.3 start and 0.1 between item pops.
            power.PopDelayConfig = new[]
            {
                new LastBonusDelayConfig { Type = NodeType.H1, StartDelay = 0.3f, PopItemDelay = 0.1f },
                new LastBonusDelayConfig { Type = NodeType.V1, StartDelay = 0.3f, PopItemDelay = 0.1f },
            };
            Finish(power, "PowerConfiguration");

            // One twist property for each TwistDirection value. Every one gets the same four unit
            // corners, from (-1,-1) round to (-1,1).
            var sw = NewConfig<SwitchConfiguration>("SwitchConfiguration");
            sw.twistProperty = Array.ConvertAll((SwitchConfiguration.TwistDirection[])Enum.GetValues(typeof(SwitchConfiguration.TwistDirection)),
                d => new SwitchConfiguration.TwistProperty { direction = d, leftDown = new Vector2(-1, -1), rightDown = new Vector2(1, -1),
                    rightTop = new Vector2(1, 1), leftTop = new Vector2(-1, 1) });
            // The bounce uses a scale of one and the same 0-1-0 curve shape.
            sw.CannotSwitchBounceScale = Vector3.one;
            sw.CannotSwitchBounceCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            Finish(sw, "SwitchConfiguration");
        }

        /// <summary>
        /// Creates a named root object and adds the configuration component to it.
        /// </summary>
        static T NewConfig<T>(string name) where T : Component
        {
            return PrefabKit.NewObject(name, null, false).AddComponent<T>();
        }

        /// <summary>
        /// FillDefaults runs before registration, so the registered prefab already carries its
        /// defaults.
        /// </summary>
        static void Finish(Component c, string name)
        {
            PrefabKit.FillDefaults(c);
            PrefabKit.Register("Puzzle/PuzzleConfiguration/" + name, c.gameObject);
        }

        // ---------------------------------------------------------------- board prefabs
        static void RegisterBoardPrefabs()
        {
            // The board root and its grid root both stretch to fill their parents.
            var board = PrefabKit.NewObject("BoardRoot").AddComponent<GamePuzzleBoard>();
            board.GridRoot = PrefabKit.NewObject("GridRoot", board.transform).transform;
            Stretch(board.transform);
            Stretch(board.GridRoot);
            PrefabKit.Register("Puzzle/BoardRoot", board.gameObject);

            // Each cell is PrefabKit.CellSize in size and has a Shadow image child.
            var block = PrefabKit.NewObject("PuzzleBlock").AddComponent<GamePuzzleBlock>();
            ((RectTransform)block.transform).sizeDelta = PrefabKit.CellSize;
            block.Shadow = PrefabKit.NewImage("Shadow", block.transform);
            PrefabKit.Register("Puzzle/PuzzleBlock", block.gameObject);

            // The pan block gets 16 splice sprites, PanSplice0 to PanSplice15, and an Edge image.
            var pan = PrefabKit.NewObject("PuzzlePanBlock").AddComponent<GamePuzzlePanBlock>();
            ((RectTransform)pan.transform).sizeDelta = PrefabKit.CellSize;
            pan.Edge = PrefabKit.NewImage("Edge", pan.transform);
            for (int i = 0; i < 16; i++) pan.spliceList.Add(PrefabKit.BlankSprite("PanSplice" + i));
            // The highlight is stored inactive as HighlightPrefab.
            var highlight = PrefabKit.NewImage("Highlight", pan.transform);
            highlight.gameObject.SetActive(false);
            pan.HighlightPrefab = highlight.gameObject;
            PrefabKit.Register("Puzzle/PuzzlePanBlock", pan.gameObject);

            // Four private effect fields, each set to a ParticleSystemRenderer on a child object
            // named after the field.
            var drop = PrefabKit.NewObject("DropCollectOut").AddComponent<GameBlockDropCollect>();
            foreach (var f in new[] { "_effectForUp", "_effectForDown", "_effectForLeft", "_effectForRight" })
                PrefabKit.SetField(drop, f, PrefabKit.NewObject(f, drop.transform).AddComponent<ParticleSystemRenderer>());
            PrefabKit.Register("Puzzle/DropCollectOut", drop.gameObject);

            // The teleport block only needs default values.
            var tele = PrefabKit.NewObject("PuzzleTelepotBlock").AddComponent<GamePuzzleTelepotBlock>();
            PrefabKit.FillDefaults(tele);
            PrefabKit.Register("Puzzle/PuzzleTelepotBlock", tele.gameObject);

            // An empty stretched object registered at the UI path for the power panel.
            var powerPanel = PrefabKit.NewObject("PanelUsePower");
            Stretch(powerPanel.transform);
            PrefabKit.Register("Prefabs/UI/PanelUsePower", powerPanel);
        }

        // Target icons: Puzzle/<PicName> prefabs with an Image, named in TargetToNodeTypeConfig.csv.
        static void RegisterTargetIcons()
        {
            // One icon prefab for each GameTargetType value, skipping None and Count.
            foreach (GameTargetType t in Enum.GetValues(typeof(GameTargetType)))
            {
                if (t == GameTargetType.None || t == GameTargetType.Count) continue;
                // Each icon is an Image with a blank sprite named after the target type,
                // registered at Puzzle/TargetIcon/<type>.
                var root = PrefabKit.NewObject("Target" + t);
                root.AddComponent<Image>().sprite = PrefabKit.BlankSprite("Target" + t);
                PrefabKit.Register("Puzzle/TargetIcon/" + t, root);
            }
        }

        /// <summary>
        /// Anchors at zero and one with a zero sizeDelta, so the RectTransform covers its whole
        /// parent. The cast requires a RectTransform.
        /// </summary>
        static void Stretch(Transform t)
        {
            var rt = (RectTransform)t;
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            rt.sizeDelta = Vector2.zero;
        }

        // ---------------------------------------------------------------- pooled prefabs
        static GameObject BuildPoolPrefab(string name, string componentName)
        {
            // Every pooled prefab is sized to one cell, including those that end up with no
            // component.
            var go = PrefabKit.NewObject(name);
            ((RectTransform)go.transform).sizeDelta = PrefabKit.CellSize;
            // A name that fails to resolve is logged, and the object stays bare.
            var type = GameType(componentName);
            if (componentName != null && type == null)
                Debug.LogWarning("host: " + componentName + " is not in the build; " + name + " is a bare object");
            // A null type covers both an intended bare object and a failed lookup.
            if (type == null) return go;
            // The component is added by runtime type, so the checks below test what it actually
            // is.
            var c = go.AddComponent(type);
            // Nodes get an Image and an Animator on the root. They also get a cell-sized
            // Presentation child, stored in the private _presentationObj field and holding the
            // animated image.
            if (c is GamePuzzleNode)
            {
                // The root Image uses a blank sprite named after the prefab.
                go.AddComponent<Image>().sprite = PrefabKit.BlankSprite(name);
                go.AddComponent<Animator>();
                var presentation = PrefabKit.NewObject("Presentation", go.transform);
                ((RectTransform)presentation.transform).sizeDelta = PrefabKit.CellSize;
                // This has to happen before the PrefabFields fill runs, because the SnowMan entry
                // parents its pizzas under PresentationObj.
                PrefabKit.SetField(c, "_presentationObj", presentation);
                ((GamePuzzleNode)c).ImageForAni = PrefabKit.NewImage(name, presentation.transform);
            }
            // Cross nodes get one plane child per PlaneCount, a non-public property read by
            // reflection. Each plane child has an image, a GamePlane, and a Spine object whose
            // Renderer GamePlane uses.
            if (c is GamePuzzleNodeItemCross cross)
            {
                // The count is read from the new component, so the items array matches whatever
                // that property returns.
                int count = (int)typeof(GamePuzzleNodeItemCross).GetProperty("PlaneCount", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cross);
                // The cross's presentation object gets its own Animator.
                cross.PresentationObj.AddComponent<Animator>();
                cross.items = new GameObject[count];
                for (int i = 0; i < count; i++)
                {
                    var planeGo = PrefabKit.NewObject("Plane" + i, go.transform);
                    PrefabKit.NewImage("Plane", planeGo.transform);
                    var plane = planeGo.AddComponent<GamePlane>();
                    // Each plane's Spine object is created with false as the third argument, as
                    // the configuration roots and scene roots are.
                    plane.SkeletonAni = PrefabKit.NewObject("Spine", planeGo.transform, false).AddComponent<SkeletonAnimation>();
                    // The renderer is fetched from the Spine object, and SpineRender is set to it.
                    plane.SpineRender = plane.SkeletonAni.GetComponent<Renderer>();
                    cross.items[i] = planeGo;
                }
            }
            // No-mask pans get 16 pan sprites named after the prefab with an index from 0 to 15.
            if (c is GamePuzzleNoMaskPan pan)
                for (int i = 0; i < 16; i++) pan.PanSpriteList.Add(PrefabKit.BlankSprite(name + i));
            // Defaults are filled first, so the table entries applied next can override them.
            PrefabKit.FillDefaults(c);
            // Walks from the component's class up through its base classes and applies the first
            // table entry whose name matches, then stops. For example, a GamePuzzleNodeCracker
            // matches its own entry, so the GamePuzzleHPNode entry runs only because that entry
            // calls HPNode.
            for (var t = type; t != null; t = t.BaseType)
                if (PrefabFields.TryGetValue(t.Name, out var fill)) { fill(c); break; }
            return go;
        }

        /// <summary>
        /// Builds one pool holding every entry in PoolItems. Each prefab is also registered at
        /// Puzzle/Pool/&lt;name&gt;.
        /// </summary>
        static PoolBossEx BuildPool(string name, Transform parent)
        {
            // The pool object is parented under the given transform.
            var pool = PrefabKit.NewObject(name, parent, false).AddComponent<PoolBossEx>();
            foreach (var (itemName, component) in PoolItems)
            {
                // Prefabs are rebuilt every time Build runs, so each scene load registers them
                // again.
                var prefab = BuildPoolPrefab(itemName, component);
                PrefabKit.Register("Puzzle/Pool/" + itemName, prefab);
                // Nothing is preloaded, and instances are created on demand, up to 200 per item.
                pool.poolItems.Add(new PoolBossItem
                {
                    prefabTransform = prefab.transform,
                    instancesToPreload = 0,
                    instancesWant = 0,
                    allowInstantiateMore = true,
                    itemHardLimit = 200,
                });
            }
            // GameMain receives this pool as its only entry in Pools.
            return pool;
        }

        // ---------------------------------------------------------------- the scene
        // dump: the test scene's PuzzleDumper with that dump type (none: the game's own scene).
        public static GameMain Build(DumpType? dump = null)
        {
            // A portrait screen of 1080 by 1920, which sets the sizes of the camera and the canvas
            // below.
            Screen.width = 1080;
            Screen.height = 1920;

            // The camera, GameMain and the audio objects are created with false as the third
            // argument, and each is activated at the end of Build.
            var cameraGo = PrefabKit.NewObject("Main Camera", null, false);
            cameraGo.tag = "MainCamera";
            var camera = cameraGo.AddComponent<Camera>();
            camera.orthographic = true;
            // Half the screen height, 960, so the orthographic view is 1920 world units tall, one
            // unit per canvas pixel.
            camera.orthographicSize = Screen.height / 2f;
            // Placed at z -1000, in front of the canvas content.
            cameraGo.transform.position = new Vector3(0f, 0f, -1000f);

            // The canvas uses the orthographic camera and is given the screen size as its rect.
            var canvasGo = PrefabKit.NewObject("Canvas");
            var canvas = canvasGo.AddComponent<Canvas>();
            canvas.worldCamera = camera;
            canvasGo.AddComponent<CanvasScaler>();
            canvasGo.AddComponent<GraphicRaycaster>();
            ((RectTransform)canvasGo.transform).sizeDelta = new Vector2(Screen.width, Screen.height);

            // The puzzle scene object holds both GamePuzzleScene and the switch manager that
            // PuzzlePlay's input goes to.
            var sceneGo = PrefabKit.NewObject("GamePuzzleScene", canvasGo.transform);
            Stretch(sceneGo.transform);
            var puzzleScene = sceneGo.AddComponent<GamePuzzleScene>();
            var switcher = sceneGo.AddComponent<PuzzleSwitchNodeManager>();
            // Boards are placed under this stretched root. Its CanvasGroup is used as the scene's
            // pan canvas group.
            var boards = PrefabKit.NewObject("BoardGroupRoot", sceneGo.transform);
            Stretch(boards.transform);
            puzzleScene.BoardGroupRoot = boards.transform;
            puzzleScene.PanCanvsGroup = boards.AddComponent<CanvasGroup>();
            // The select box image sits on the scene object, beside the board root.
            switcher.SelectBox = PrefabKit.NewImage("SelectBox", sceneGo.transform);

            // The top layer holds the UI and pop-effect layers, and all three stretch to fill the
            // canvas.
            var top = PrefabKit.NewObject("TopLayer", canvasGo.transform);
            Stretch(top.transform);
            Stretch(PrefabKit.NewObject("UILayer", top.transform).transform);
            Stretch(PrefabKit.NewObject("PopEffLayer", top.transform).transform);
            // The shadow and fader layers are plain children of the canvas; GameMain receives them
            // as transforms.
            var shadow = PrefabKit.NewObject("ShadowLayer", canvasGo.transform);
            var fader = PrefabKit.NewObject("FaderLayer", canvasGo.transform);

            // The level inspector covers the canvas, and its anchors are placed in the canvas's
            // centred coordinates, which run from -540 to 540 across and -960 to 960 up.
            var inspectorGo = PrefabKit.NewObject("LevelInspector", canvasGo.transform);
            Stretch(inspectorGo.transform);
            var inspector = inspectorGo.AddComponent<LevelInspectorManager>();
            inspector.LevelTargetsPos = new Transform[4];
            // Four target slots along y 850, at x -300, -100, 100 and 300.
            for (int i = 0; i < inspector.LevelTargetsPos.Length; i++)
            {
                inspector.LevelTargetsPos[i] = PrefabKit.NewObject("Target" + i, inspectorGo.transform).transform;
                inspector.LevelTargetsPos[i].localPosition = new Vector3(-300f + 200f * i, 850f, 0f);
            }
            // The moves-left anchor sits at (400, 850), right of the target slots, and has an
            // Animation component.
            inspector.StepLeftText = PrefabKit.NewObject("StepLeftText", inspectorGo.transform).transform;
            inspector.StepLeftText.localPosition = new Vector3(400f, 850f, 0f);
            var stepAnimation = inspector.StepLeftText.gameObject.AddComponent<Animation>();
            // The last-bonus coin destination is at (400, 700), just below the moves counter.
            inspector.LastBonusCoinEndPos = PrefabKit.NewObject("LastBonusCoinEndPos", inspectorGo.transform).transform;
            inspector.LastBonusCoinEndPos.localPosition = new Vector3(400f, 700f, 0f);
            // The power anchor is at (0, -850), near the bottom edge.
            inspector.PowerPos = PrefabKit.NewObject("PowerPos", inspectorGo.transform).transform;
            inspector.PowerPos.localPosition = new Vector3(0f, -850f, 0f);

            // GameMain is a root object outside the canvas, and the pool is parented under it.
            var mainGo = PrefabKit.NewObject("GameMain", null, false);
            var main = mainGo.AddComponent<GameMain>();
            // The scene reference is a private field, set by name through PrefabKit.
            PrefabKit.SetField(main, "_gamePuzzleScene", puzzleScene);
            main.TopLayer = top.transform;
            main.ShadowLayer = shadow.transform;
            main.FaderLayer = fader.transform;
            // A linear curve from (0,0) to (1,1).
            main.MergingItem = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            main.CurrentSceneType = UnityScene.SceneType.GamePuzzleMain;
            // One pool is built here, which also builds and registers every pooled prefab.
            // unimportantPools is left as an empty list.
            main.Pools = new List<PoolBossEx> { BuildPool("Pools", mainGo.transform) };
            main.unimportantPools = new List<PoolConfig>();

            // Audio: the two sound managers, and the scene's music (a match path: PlayBGM.Start plays it).
            var audioGo = new[] { PrefabKit.NewObject("AudioManager", null, false), PrefabKit.NewObject("WwiseAudioManager", null, false),
                PrefabKit.NewObject("PlayBGM", null, false) };
            // The first two objects carry the two sound managers. The third carries PlayBGM with
            // the match music name.
            audioGo[0].AddComponent<AudioManager>();
            audioGo[1].AddComponent<WwiseAudioManager>();
            audioGo[2].AddComponent<PlayBGM>().bgm = "BGM_Match";

            // Scene load: every object is in place, then the roots wake (camera, UI, then GameMain).
            cameraGo.SetActive(true);
            // The canvas and its children are activated after the camera.
            canvasGo.SetActive(true);
            // The audio objects are activated before any dumper and before GameMain.
            foreach (var go in audioGo) go.SetActive(true);
            // The dumper is added only when a dump type was passed down from Register. Its object
            // is activated before GameMain's.
            if (dump.HasValue)
            {
                // The dumper object is created with false as the third argument, given its dump
                // type, then activated.
                var dumperGo = PrefabKit.NewObject("PuzzleDumper", null, false);
                dumperGo.AddComponent<PuzzleDumper>().dumpType = dump.Value;
                dumperGo.SetActive(true);
            }
            // GameMain is activated last, so every object it references already exists and has
            // been activated.
            mainGo.SetActive(true);
            // SceneManager calls this delegate on load. The returned GameMain is the scene's main
            // object.
            return main;
        }
    }
}
