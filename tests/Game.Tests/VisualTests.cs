/*
 * Checks visual components built by the game: particle systems made from compact configs, the
 * outline path around a group of cells, camera moves and zooms, and sprite-sheet playback. Sample
 * gives each config field a distinct value from one shared counter. This way a round trip through
 * a ParticleSystem and RecordConfig shows up any field that was lost or swapped.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class VisualTests
{
    /// <summary>
    /// Shared by all Sample calls and never reset, so values keep rising across tests in one run.
    /// </summary>
    static int sNext;

    // A distinct value for each field; curves and gradients go through every mode in turn.
    static object Sample(Type t)
    {
        // Pre-increment, so the first value is 1.
        int n = ++sNext;
        if (t == typeof(float)) return n + 0.25f;
        if (t == typeof(int)) return n;
        if (t == typeof(uint)) return (uint)n;
        // Alternates false and true across calls.
        if (t == typeof(bool)) return n % 2 == 0;
        if (t == typeof(Vector2)) return new Vector2(n, -n);
        if (t == typeof(Vector3)) return new Vector3(n, -n, 2 * n);
        // The enum value at index n mod count: with 3 values and n = 5, index 2.
        if (t.IsEnum) { Array v = Enum.GetValues(t); return v.GetValue(n % v.Length); }
        if (t == typeof(Material)) return new Material((Shader)null);
        if (t == typeof(CompactBurst[])) return new[] { new CompactBurst(new ParticleSystem.Burst(n, n, 2, 0.5f)), new CompactBurst(new ParticleSystem.Burst(n + 1, 3, 1, 0f)) };
        AnimationCurve c1 = AnimationCurve.Linear(0f, n, 1f, 0f), c2 = AnimationCurve.EaseInOut(0f, 0f, 1f, n);
        // n % 4 chooses a constant, two constants, one curve, or two curves, so all four modes
        // appear across the fields.
        if (t == typeof(CompactMinMaxCurve))
            return new CompactMinMaxCurve((n % 4) switch
            {
                0 => new ParticleSystem.MinMaxCurve(n),
                1 => new ParticleSystem.MinMaxCurve(n, n + 2),
                2 => new ParticleSystem.MinMaxCurve(n, c1),
                _ => new ParticleSystem.MinMaxCurve(n, c1, c2),
            });
        // g1 is left default and g2 has a single colour key whose red is n/9. Any type not matched
        // above falls through to a gradient.
        Gradient g1 = new Gradient(), g2 = new Gradient();
        g2.SetKeys(new[] { new GradientColorKey(new Color(n / 9f, 0f, 0f), 0f) }, new[] { new GradientAlphaKey(1f, 0f) });
        // n % 4 chooses one colour, two colours, one gradient, or two gradients.
        return new CompactMinMaxGradient((n % 4) switch
        {
            0 => new ParticleSystem.MinMaxGradient(new Color(0f, n / 9f, 0f)),
            1 => new ParticleSystem.MinMaxGradient(Color.red, new Color(n / 9f, 1f, 0f)),
            2 => new ParticleSystem.MinMaxGradient(g2),
            _ => new ParticleSystem.MinMaxGradient(g1, g2),
        });
    }

    [Fact]
    public void ParticleSystemBuiltFromConfigsRecordsTheSameConfigs()
    {
        EngineLoop.Reset();
        var go = new GameObject("Fx");
        // Inactive while the configs are added and filled, so the particle system is only built
        // once they are set.
        go.SetActive(false);
        var compact = go.AddComponent<CompactParticleSystem>();
        // Every concrete subclass of the config base in the game assembly is added to the object
        // and filled.
        foreach (Type t in typeof(CompactParticleSystem).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(CompactParticleSystem_ConfigBase)) && !t.IsAbstract))
        {
            var config = (CompactParticleSystem_ConfigBase)go.AddComponent(t);
            // Only fields declared on the type itself are filled; inherited fields keep their
            // defaults.
            foreach (var f in t.GetFields().Where(f => f.DeclaringType == t))
                f.SetValue(config, Sample(f.FieldType));
            compact.configs.Add(config);
        }
        var main = go.GetComponent<CompactParticleSystem_MainConfig>();
        // These overrides follow the random fill: play on awake so activation starts it, a fixed
        // seed, and Grid animation mode.
        main.playOnAwake = true;
        main.useAutoRandomSeed = false;
        go.GetComponent<CompactParticleSystem_textureSheetAnimation>().mode = ParticleSystemAnimationMode.Grid;

        go.SetActive(true);

        var ps = go.GetComponent<ParticleSystem>();
        Assert.True(ps.isPlaying);
        // The renderer uses the very material object from the config.
        Assert.Same(go.GetComponent<CompactParticleSystem_renderer>().material, go.GetComponent<ParticleSystemRenderer>().sharedMaterial);
        var recorder = new GameObject("Recorder");
        foreach (var config in compact.configs)
        {
            // Each config type is recorded from the built system onto a separate object. The JSON
            // compare then checks every serialized field.
            var recorded = (CompactParticleSystem_ConfigBase)recorder.AddComponent(config.GetType());
            recorded.RecordConfig(ps);
            Assert.Equal(JsonUtility.ToJson(config), JsonUtility.ToJson(recorded));
        }
    }

    [Fact]
    public void BlockOutlineWalksRoundAnLShapedGroupOfCells()
    {
        EngineLoop.Reset();
        // A 2×2 board with three cells, an L missing its top right.
        var board = new PuzzleBoard { Width = 2, Height = 2, DropProp = new LevelData.DropSet() };
        var cells = new[] { new FastVector2Int(0, 0), new FastVector2Int(1, 0), new FastVector2Int(0, 1) };
        var blocks = cells.Select(c =>
        {
            var block = new PuzzleBlockInstance(c, new LevelData.BlockData(), board);
            var go = new GameObject("Block");
            go.AddComponent<RectTransform>();
            var view = go.AddComponent<GamePuzzleBlock>();
            var rt = (RectTransform)view.transform;
            rt.sizeDelta = new Vector2(100f, 100f);
            // Cells are 100 units wide and set 100 apart, so each edge lies 50 from its cell's
            // centre.
            rt.localPosition = new Vector3(100f * c.x, 100f * c.y, 0f);
            block.BindBlockView(view);
            return block;
        }).ToList();

        var outline = new BlockOutline(blocks);
        // Asks for the path from the UpLeft corner all the way round and back to it.
        var path = outline.GetPath(outline.UpLeft, outline.UpLeft, true);

        // Corner (x, y) of the cell grid lies at (100x - 50, 100y - 50); clockwise from the top left and back.
        var corners = new[] { (0, 2), (1, 2), (1, 1), (2, 1), (2, 0), (1, 0), (0, 0), (0, 1), (0, 2) };
        // For example, grid corner (2, 1) maps to (150, 50).
        Assert.Equal(corners.Select(v => new Vector3(100f * v.Item1 - 50f, 100f * v.Item2 - 50f, 0f)), path);
    }

    [Fact]
    public void CameraControlMovesAndZoomsToItsTargetOverTime()
    {
        EngineLoop.Reset();
        Host.ConstructSceneBuilder.Build();
        var rig = GameObject.Find("UIRoot/GameCamera");
        var cam = rig.GetComponent<Camera>();
        var control = rig.GetComponent<CameraControl>();
        var target = new GameObject("Person").transform;
        target.position = new Vector3(6f, -3f, 0f);
        rig.transform.position = new Vector3(0f, 0f, -10f);
        // The camera starts at the origin with size 5; the target is at (6, −3) and the zoom goes
        // to 8.
        cam.orthographicSize = 5f;

        control.Focus(target);
        control.CameraZoom(8f, false);
        EngineLoop.Run(0.1f);

        // After 0.1 s it is partway there on both: x between 0.1 and 5.5 of the way to 6, size
        // between 5.05 and 7.9.
        Assert.InRange(rig.transform.position.x, 0.1f, 5.5f);
        Assert.InRange(cam.orthographicSize, 5.05f, 7.9f);
        Assert.False(control.IsCameraStable());

        EngineLoop.Run(3f);

        Assert.True(control.IsCameraStable());
        // It reaches the target's x and y and keeps its own z of −10.
        Assert.True((rig.transform.position - new Vector3(6f, -3f, -10f)).magnitude < 0.01f);
        Assert.Equal(8f, cam.orthographicSize, 2);
    }

    [Fact]
    public void SpriteSheetPlaysItsFramesThenEndsAndDestroysItself()
    {
        EngineLoop.Reset();
        Host.ConstructSceneBuilder.Build();
        var fx = new GameObject("Spark");
        fx.SetActive(false);
        var sheet = fx.AddComponent<HTSpriteSheet>();
        // 8 frames in 4 × 2 tiles at 16 fps make one pass of 0.5 s.
        sheet.spriteSheetMaterial = new Material((Shader)null);
        sheet.spriteCount = 8;
        sheet.uvAnimationTileX = 4;
        sheet.uvAnimationTileY = 2;
        sheet.framesPerSecond = 16;
        sheet.speedGrowing = 1f;
        sheet.isDestroyOnEnd = true;
        fx.SetActive(true);
        var renderer = fx.GetComponent<Renderer>();
        // The renderer stays off until Restart.
        Assert.False(renderer.enabled);

        sheet.Restart();
        EngineLoop.Run(0.25f);

        Assert.True(sheet.IsEffecting);
        Assert.True(renderer.enabled);
        // 1.25 would be one plus 0.25 s of growth at speedGrowing 1.
        Assert.InRange(fx.transform.localScale.x, 1.2f, 1.3f);

        EngineLoop.Run(0.4f);

        // 0.65 s is past the 0.5 s pass, so the object has destroyed itself; Unity's == reports a
        // destroyed object as null.
        Assert.True(fx == null);
    }
}
