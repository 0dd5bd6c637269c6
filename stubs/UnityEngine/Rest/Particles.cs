// Stand-in for Unity's ParticleSystem, its modules and ParticleSystemRenderer (engine not available here): no particles are simulated; the system keeps every module value it is given (modules write through to it) and plays, stops and ends as state with the player loop.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
    public enum ParticleSystemEmitterVelocityMode { Transform = 0, Rigidbody = 1 }
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, ConeVolume = 8, Circle = 10, SingleSidedEdge = 12, MeshRenderer = 13, SkinnedMeshRenderer = 14, BoxShell = 15, BoxEdge = 16, Donut = 17, Rectangle = 18, Sprite = 19, SpriteRenderer = 20 }
    public enum ParticleSystemShapeMultiModeValue { Random = 0, Loop = 1, PingPong = 2, BurstSpread = 3 }
    public enum ParticleSystemMeshShapeType { Vertex = 0, Edge = 1, Triangle = 2 }
    public enum ParticleSystemInheritVelocityMode { Initial = 0, Current = 1 }
    public enum ParticleSystemAnimationMode { Grid = 0, Sprites = 1 }
    public enum ParticleSystemAnimationType { WholeSheet = 0, SingleRow = 1 }
    public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }
    public enum ParticleSystemSortMode { None = 0, Distance = 1, OldestInFront = 2, YoungestInFront = 3 }
    public enum ParticleSystemRenderSpace { View = 0, World = 1, Local = 2, Facing = 3, Velocity = 4 }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode;
        public float normalDirection = 1f;
        public Material trailMaterial;
        public ParticleSystemSortMode sortMode;
        public float sortingFudge;
        public float minParticleSize;
        public float maxParticleSize = 0.5f;
        public ParticleSystemRenderSpace alignment;
        public Vector3 pivot;
        public SpriteMaskInteraction maskInteraction;
        public float cameraVelocityScale;
        public float velocityScale;
        public float lengthScale = 2f;
    }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public bool useAutoRandomSeed = true;
        public uint randomSeed;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly List<Burst> _bursts = new List<Burst>();
        /// <summary>
        /// Systems start stopped and nothing reads playOnAwake. Unity starts a system that has
        /// playOnAwake set when it wakes, but here a system plays only after Play or Simulate.
        /// </summary>
        private bool _playing;
        private bool _paused;
        private float _time;
        private float _tail = -1f;

        static ParticleSystem()
        {
            EngineLoop.Updating += () =>
            {
                // Each frame, every unpaused system in an active object advances by
                // Time.deltaTime, even when main.useUnscaledTime is set. In Unity, that setting
                // makes the system advance by unscaled time instead.
                foreach (ParticleSystem p in FindObjectsOfType<ParticleSystem>())
                    if (!p._paused && p.gameObject.activeInHierarchy) p.Step(Time.deltaTime);
            };
        }

        internal T Get<T>(string module, T fallback, [CallerMemberName] string member = null)
            => _values.TryGetValue(module + "." + member, out object v) ? (T)v : fallback;

        internal void Set<T>(string module, T value, [CallerMemberName] string member = null)
            => _values[module + "." + member] = value;

        /// <summary>
        /// Step reads only main.duration, loop, startDelay, startLifetime and simulationSpeed.
        /// Every other module value is only stored and read back here, whereas in Unity these
        /// values shape the particles that are emitted.
        /// </summary>
        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(this);
        public LimitVelocityOverLifetimeModule limitVelocityOverLifetime => new LimitVelocityOverLifetimeModule(this);
        public InheritVelocityModule inheritVelocity => new InheritVelocityModule(this);
        public ForceOverLifetimeModule forceOverLifetime => new ForceOverLifetimeModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);
        public ColorBySpeedModule colorBySpeed => new ColorBySpeedModule(this);
        public SizeOverLifetimeModule sizeOverLifetime => new SizeOverLifetimeModule(this);
        public SizeBySpeedModule sizeBySpeed => new SizeBySpeedModule(this);
        public RotationOverLifetimeModule rotationOverLifetime => new RotationOverLifetimeModule(this);
        public RotationBySpeedModule rotationBySpeed => new RotationBySpeedModule(this);
        public ExternalForcesModule externalForces => new ExternalForcesModule(this);
        public TextureSheetAnimationModule textureSheetAnimation => new TextureSheetAnimationModule(this);

        public bool isPlaying => _playing && !_paused;
        public bool isPaused => _paused;
        public bool isStopped => !_playing && !_paused && _tail < 0f;
        /// <summary>
        /// Only this system's own state counts, while Unity's IsAlive() also checks child systems
        /// by default. There are no particles, so a system counts as alive while it is playing or
        /// while the tail after its emission ended is still running.
        /// </summary>
        public bool IsAlive() => _playing || _tail >= 0f;

        public void Play() => Play(true);
        public void Stop() => Stop(true);

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (!p._paused) { p._time = 0f; p._tail = -1f; }
                p._playing = true;
                p._paused = false;
            }
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (p._playing) p._tail = 0f;
                p._playing = false;
                p._paused = false;
            }
        }

        // Runs the system forward by t seconds and leaves it paused, as Unity does.
        public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
        {
            // fixedTimeStep is ignored, and t is applied in one step, scaled by
            // main.simulationSpeed inside Step. Only this four-argument form exists here, while
            // Unity's Simulate gives the last three parameters defaults.
            foreach (ParticleSystem p in Systems(withChildren))
            {
                if (restart || (!p._playing && p._tail < 0f)) { p._time = 0f; p._tail = -1f; p._playing = true; }
                p.Step(t);
                p._paused = true;
            }
        }

        private IEnumerable<ParticleSystem> Systems(bool withChildren)
            => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        // Emission lasts startDelay + duration unless the system loops; the last particles live startLifetime more.
        private void Step(float deltaTime)
        {
            MainModule m = main;
            deltaTime *= m.simulationSpeed;
            if (_playing)
            {
                _time += deltaTime;
                // For a delay set as two constants, multiplier gives constantMax, so the stub
                // always takes the larger delay; Unity picks a random delay in that range.
                float end = m.startDelayMultiplier + m.duration;
                if (!m.loop && _time >= end) { _playing = false; _tail = _time - end; }
            }
            else if (_tail >= 0f)
            {
                _tail += deltaTime;
            }
            // With no particles, the end of life is timed rather than counted. With the defaults
            // (duration 5, startDelay 0, startLifetime 5) and loop off at simulationSpeed 1,
            // emission stops 5 s after Play and IsAlive turns false at 10 s; Unity goes by the
            // particles actually left.
            if (!_playing && _tail >= m.startLifetimeMultiplier) _tail = -1f;
        }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin;
            public float constantMax;
            public AnimationCurve curveMin;
            public AnimationCurve curveMax;
            public float curveMultiplier;

            public MinMaxCurve(float constant) : this() { constantMax = constant; }
            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) : this() { mode = ParticleSystemCurveMode.Curve; curveMultiplier = multiplier; curveMax = curve; }
            public MinMaxCurve(float multiplier, AnimationCurve min, AnimationCurve max) : this() { mode = ParticleSystemCurveMode.TwoCurves; curveMultiplier = multiplier; curveMin = min; curveMax = max; }

            public float constant { get => constantMax; set => constantMax = value; }
            public AnimationCurve curve { get => curveMax; set => curveMax = value; }

            internal float multiplier => mode == ParticleSystemCurveMode.Curve || mode == ParticleSystemCurveMode.TwoCurves ? curveMultiplier : constantMax;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color colorMin;
            public Color colorMax;
            public Gradient gradientMin;
            public Gradient gradientMax;

            public MinMaxGradient(Color color) : this() { colorMax = color; }
            public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
            public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; gradientMax = gradient; }
            public MinMaxGradient(Gradient min, Gradient max) : this() { mode = ParticleSystemGradientMode.TwoGradients; gradientMin = min; gradientMax = max; }

            public Color color { get => colorMax; set => colorMax = value; }
            public Gradient gradient { get => gradientMax; set => gradientMax = value; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }

        public struct Burst
        {
            public float time;
            public MinMaxCurve count;
            public int cycleCount;
            public float repeatInterval;

            public Burst(float time, MinMaxCurve count, int cycleCount, float repeatInterval)
            {
                this.time = time;
                this.count = count;
                this.cycleCount = cycleCount;
                this.repeatInterval = repeatInterval;
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem s;
            internal MainModule(ParticleSystem system) { s = system; }
            const string M = "main";

            public float duration { get => s.Get(M, 5f); set => s.Set(M, value); }
            public bool loop { get => s.Get(M, true); set => s.Set(M, value); }
            /// <summary>
            /// Stored only, because Step never reads prewarm. A prewarmed system therefore starts
            /// from time zero like any other, unlike in Unity.
            /// </summary>
            public bool prewarm { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve startDelay { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            /// <summary>
            /// Read-only here, while Unity's MainModule also lets this value be set.
            /// </summary>
            public float startDelayMultiplier => startDelay.multiplier;
            public MinMaxCurve startLifetime { get => s.Get(M, new MinMaxCurve(5f)); set => s.Set(M, value); }
            /// <summary>
            /// Read-only here, while Unity's MainModule also lets this value be set.
            /// </summary>
            public float startLifetimeMultiplier => startLifetime.multiplier;
            public MinMaxCurve startSpeed { get => s.Get(M, new MinMaxCurve(5f)); set => s.Set(M, value); }
            public bool startSize3D { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve startSize { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve startSizeX { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve startSizeY { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve startSizeZ { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public bool startRotation3D { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve startRotation { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve startRotationX { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve startRotationY { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve startRotationZ { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public float randomizeRotationDirection { get => s.Get(M, 0f); set => s.Set(M, value); }
            public MinMaxGradient startColor { get => s.Get(M, new MinMaxGradient(Color.white)); set => s.Set(M, value); }
            public MinMaxCurve gravityModifier { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public ParticleSystemSimulationSpace simulationSpace { get => s.Get(M, ParticleSystemSimulationSpace.Local); set => s.Set(M, value); }
            public float simulationSpeed { get => s.Get(M, 1f); set => s.Set(M, value); }
            public bool useUnscaledTime { get => s.Get(M, false); set => s.Set(M, value); }
            public ParticleSystemScalingMode scalingMode { get => s.Get(M, ParticleSystemScalingMode.Local); set => s.Set(M, value); }
            public bool playOnAwake { get => s.Get(M, true); set => s.Set(M, value); }
            public int maxParticles { get => s.Get(M, 1000); set => s.Set(M, value); }
            public ParticleSystemEmitterVelocityMode emitterVelocityMode { get => s.Get(M, ParticleSystemEmitterVelocityMode.Rigidbody); set => s.Set(M, value); }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem s;
            internal EmissionModule(ParticleSystem system) { s = system; }
            const string M = "emission";

            public bool enabled { get => s.Get(M, true); set => s.Set(M, value); }
            public MinMaxCurve rateOverTime { get => s.Get(M, new MinMaxCurve(10f)); set => s.Set(M, value); }
            public MinMaxCurve rateOverDistance { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }

            public int burstCount
            {
                get => s._bursts.Count;
                set
                {
                    while (s._bursts.Count > value) s._bursts.RemoveAt(s._bursts.Count - 1);
                    while (s._bursts.Count < value) s._bursts.Add(default);
                }
            }

            public Burst GetBurst(int index) => s._bursts[index];
            public void SetBurst(int index, Burst burst) => s._bursts[index] = burst;
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem s;
            internal ShapeModule(ParticleSystem system) { s = system; }
            const string M = "shape";

            public bool enabled { get => s.Get(M, true); set => s.Set(M, value); }
            public ParticleSystemShapeType shapeType { get => s.Get(M, ParticleSystemShapeType.Cone); set => s.Set(M, value); }
            public bool useMeshMaterialIndex { get => s.Get(M, false); set => s.Set(M, value); }
            public int meshMaterialIndex { get => s.Get(M, 0); set => s.Set(M, value); }
            public bool useMeshColors { get => s.Get(M, true); set => s.Set(M, value); }
            public float normalOffset { get => s.Get(M, 0f); set => s.Set(M, value); }
            public float arc { get => s.Get(M, 360f); set => s.Set(M, value); }
            public float arcSpread { get => s.Get(M, 0f); set => s.Set(M, value); }
            public MinMaxCurve arcSpeed { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public float donutRadius { get => s.Get(M, 0.2f); set => s.Set(M, value); }
            public Vector3 position { get => s.Get(M, Vector3.zero); set => s.Set(M, value); }
            public Vector3 rotation { get => s.Get(M, Vector3.zero); set => s.Set(M, value); }
            public ParticleSystemShapeMultiModeValue arcMode { get => s.Get(M, ParticleSystemShapeMultiModeValue.Random); set => s.Set(M, value); }
            public Vector3 scale { get => s.Get(M, Vector3.one); set => s.Set(M, value); }
            public Vector3 boxThickness { get => s.Get(M, Vector3.zero); set => s.Set(M, value); }
            public float randomDirectionAmount { get => s.Get(M, 0f); set => s.Set(M, value); }
            public float sphericalDirectionAmount { get => s.Get(M, 0f); set => s.Set(M, value); }
            public float randomPositionAmount { get => s.Get(M, 0f); set => s.Set(M, value); }
            public bool alignToDirection { get => s.Get(M, false); set => s.Set(M, value); }
            public float radius { get => s.Get(M, 1f); set => s.Set(M, value); }
            public ParticleSystemMeshShapeType meshShapeType { get => s.Get(M, ParticleSystemMeshShapeType.Vertex); set => s.Set(M, value); }
            public ParticleSystemShapeMultiModeValue radiusMode { get => s.Get(M, ParticleSystemShapeMultiModeValue.Random); set => s.Set(M, value); }
            public MinMaxCurve radiusSpeed { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public float radiusThickness { get => s.Get(M, 1f); set => s.Set(M, value); }
            public float angle { get => s.Get(M, 25f); set => s.Set(M, value); }
            public float length { get => s.Get(M, 5f); set => s.Set(M, value); }
            public float radiusSpread { get => s.Get(M, 0f); set => s.Set(M, value); }
        }

        public struct VelocityOverLifetimeModule
        {
            private readonly ParticleSystem s;
            internal VelocityOverLifetimeModule(ParticleSystem system) { s = system; }
            const string M = "velocityOverLifetime";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve x { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve y { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve z { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve speedModifier { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public ParticleSystemSimulationSpace space { get => s.Get(M, ParticleSystemSimulationSpace.Local); set => s.Set(M, value); }
        }

        public struct LimitVelocityOverLifetimeModule
        {
            private readonly ParticleSystem s;
            internal LimitVelocityOverLifetimeModule(ParticleSystem system) { s = system; }
            const string M = "limitVelocityOverLifetime";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve limitX { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve limitY { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve limitZ { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve limit { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public float dampen { get => s.Get(M, 0f); set => s.Set(M, value); }
            public bool separateAxes { get => s.Get(M, false); set => s.Set(M, value); }
            public ParticleSystemSimulationSpace space { get => s.Get(M, ParticleSystemSimulationSpace.Local); set => s.Set(M, value); }
            public MinMaxCurve drag { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public bool multiplyDragByParticleSize { get => s.Get(M, true); set => s.Set(M, value); }
            public bool multiplyDragByParticleVelocity { get => s.Get(M, true); set => s.Set(M, value); }
        }

        public struct InheritVelocityModule
        {
            private readonly ParticleSystem s;
            internal InheritVelocityModule(ParticleSystem system) { s = system; }
            const string M = "inheritVelocity";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public ParticleSystemInheritVelocityMode mode { get => s.Get(M, ParticleSystemInheritVelocityMode.Initial); set => s.Set(M, value); }
            public MinMaxCurve curve { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
        }

        public struct ForceOverLifetimeModule
        {
            private readonly ParticleSystem s;
            internal ForceOverLifetimeModule(ParticleSystem system) { s = system; }
            const string M = "forceOverLifetime";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve x { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve y { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve z { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public ParticleSystemSimulationSpace space { get => s.Get(M, ParticleSystemSimulationSpace.Local); set => s.Set(M, value); }
            public bool randomized { get => s.Get(M, false); set => s.Set(M, value); }
        }

        public struct ColorOverLifetimeModule
        {
            private readonly ParticleSystem s;
            internal ColorOverLifetimeModule(ParticleSystem system) { s = system; }
            const string M = "colorOverLifetime";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxGradient color { get => s.Get(M, new MinMaxGradient(Color.white)); set => s.Set(M, value); }
        }

        public struct ColorBySpeedModule
        {
            private readonly ParticleSystem s;
            internal ColorBySpeedModule(ParticleSystem system) { s = system; }
            const string M = "colorBySpeed";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxGradient color { get => s.Get(M, new MinMaxGradient(Color.white)); set => s.Set(M, value); }
            public Vector2 range { get => s.Get(M, new Vector2(0f, 1f)); set => s.Set(M, value); }
        }

        public struct SizeOverLifetimeModule
        {
            private readonly ParticleSystem s;
            internal SizeOverLifetimeModule(ParticleSystem system) { s = system; }
            const string M = "sizeOverLifetime";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve size { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve x { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve y { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve z { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public bool separateAxes { get => s.Get(M, false); set => s.Set(M, value); }
        }

        public struct SizeBySpeedModule
        {
            private readonly ParticleSystem s;
            internal SizeBySpeedModule(ParticleSystem system) { s = system; }
            const string M = "sizeBySpeed";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve size { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve x { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve y { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public MinMaxCurve z { get => s.Get(M, new MinMaxCurve(1f)); set => s.Set(M, value); }
            public bool separateAxes { get => s.Get(M, false); set => s.Set(M, value); }
            public Vector2 range { get => s.Get(M, new Vector2(0f, 1f)); set => s.Set(M, value); }
        }

        public struct RotationOverLifetimeModule
        {
            private readonly ParticleSystem s;
            internal RotationOverLifetimeModule(ParticleSystem system) { s = system; }
            const string M = "rotationOverLifetime";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve x { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve y { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve z { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public bool separateAxes { get => s.Get(M, false); set => s.Set(M, value); }
        }

        public struct RotationBySpeedModule
        {
            private readonly ParticleSystem s;
            internal RotationBySpeedModule(ParticleSystem system) { s = system; }
            const string M = "rotationBySpeed";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public MinMaxCurve x { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve y { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve z { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public bool separateAxes { get => s.Get(M, false); set => s.Set(M, value); }
            public Vector2 range { get => s.Get(M, new Vector2(0f, 1f)); set => s.Set(M, value); }
        }

        public struct ExternalForcesModule
        {
            private readonly ParticleSystem s;
            internal ExternalForcesModule(ParticleSystem system) { s = system; }
            const string M = "externalForces";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public float multiplier { get => s.Get(M, 1f); set => s.Set(M, value); }
        }

        public struct TextureSheetAnimationModule
        {
            private readonly ParticleSystem s;
            internal TextureSheetAnimationModule(ParticleSystem system) { s = system; }
            const string M = "textureSheetAnimation";

            public bool enabled { get => s.Get(M, false); set => s.Set(M, value); }
            public ParticleSystemAnimationMode mode { get => s.Get(M, ParticleSystemAnimationMode.Grid); set => s.Set(M, value); }
            public MinMaxCurve frameOverTime { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public MinMaxCurve startFrame { get => s.Get(M, new MinMaxCurve(0f)); set => s.Set(M, value); }
            public ParticleSystemAnimationType animation { get => s.Get(M, ParticleSystemAnimationType.WholeSheet); set => s.Set(M, value); }
            public int cycleCount { get => s.Get(M, 1); set => s.Set(M, value); }
            public float flipU { get => s.Get(M, 0f); set => s.Set(M, value); }
            public float flipV { get => s.Get(M, 0f); set => s.Set(M, value); }
            public UVChannelFlags uvChannelMask { get => s.Get(M, UVChannelFlags.UV0 | UVChannelFlags.UV1 | UVChannelFlags.UV2 | UVChannelFlags.UV3); set => s.Set(M, value); }
            public int rowIndex { get => s.Get(M, 0); set => s.Set(M, value); }
            public int numTilesX { get => s.Get(M, 1); set => s.Set(M, value); }
            public int numTilesY { get => s.Get(M, 1); set => s.Set(M, value); }
        }
    }
}
