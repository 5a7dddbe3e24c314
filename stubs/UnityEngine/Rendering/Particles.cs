// Stand-in for UnityEngine's ParticleSystem and its modules: settings are stored and play state kept; no particles are simulated.
namespace UnityEngine
{
    public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Mesh = 6, Circle = 10, Edge = 12, MeshRenderer = 13, SkinnedMeshRenderer = 14 }
    public enum ParticleSystemSimulationSpace { Local, World, Custom }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }

    public class ParticleSystemRenderer : Renderer
    {
        public Material trailMaterial;
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax, curveMultiplier;
            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = curveMultiplier = constant; }
            public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = max; }
            public float constant { get => constantMax; set { constantMin = constantMax = value; } }
            public float Evaluate(float time) => mode == ParticleSystemCurveMode.TwoConstants ? Mathf.Lerp(constantMin, constantMax, time) : constantMax;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public MinMaxGradient(Color color) { colorMin = colorMax = color; }
            public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }
            public Color color { get => colorMax; set { colorMin = colorMax = value; } }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        // Settings are this component's own fields; each module struct writes through to its system, as in Unity.
        internal float m_duration = 5f, m_simulationSpeed = 1f, m_startRotation, m_rateOverTime = 10f, m_sizeMultiplier = 1f, m_radius = 1f;
        internal bool m_loop = true, m_playOnAwake = true, m_emissionEnabled = true, m_trailsEnabled, m_shapeEnabled = true;
        internal MinMaxCurve m_startSize = 1f, m_startSpeed = 5f, m_startLifetime = 5f, m_rateOverDistance = 0f, m_gravityModifier = 0f;
        internal MinMaxGradient m_startColor = Color.white, m_colorOverLifetime = Color.white, m_colorOverTrail = Color.white;
        internal int m_maxParticles = 1000;
        internal ParticleSystemStopAction m_stopAction;
        internal ParticleSystemSimulationSpace m_simulationSpace;
        internal ParticleSystemShapeType m_shapeType = ParticleSystemShapeType.Cone;
        internal MeshRenderer m_meshRenderer;
        internal SkinnedMeshRenderer m_skinnedMeshRenderer;
        internal Mesh m_mesh;
        bool? playing;
        public int particleCount;

        public bool isPlaying => playing ?? m_playOnAwake;
        public bool isStopped => !isPlaying && particleCount == 0;
        public bool isEmitting => isPlaying;
        public bool isPaused { get; private set; }
        public float time { get; set; }

        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var ps in Family(withChildren)) { ps.playing = true; ps.isPaused = false; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (var ps in Family(withChildren))
            {
                ps.playing = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.particleCount = 0;
            }
        }
        public void Pause(bool withChildren = true) { foreach (var ps in Family(withChildren)) ps.isPaused = true; }
        public void Clear(bool withChildren = true) { foreach (var ps in Family(withChildren)) ps.particleCount = 0; }
        public void Emit(int count) => particleCount = Mathf.Min(particleCount + count, m_maxParticles);
        public void Simulate(float t, bool withChildren = true, bool restart = true) { time = restart ? t : time + t; }
        public bool IsAlive(bool withChildren = true) => isPlaying || particleCount > 0;
        ParticleSystem[] Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        // Older direct settings that the mod still uses.
        public Color startColor { get => m_startColor.color; set => m_startColor = value; }
        public float startSpeed { get => m_startSpeed.constant; set => m_startSpeed = value; }
        public float startSize { get => m_startSize.constant; set => m_startSize = value; }
        public float startLifetime { get => m_startLifetime.constant; set => m_startLifetime = value; }
        public bool loop { get => m_loop; set => m_loop = value; }
        public float duration => m_duration;
        public float emissionRate { get => m_rateOverTime; set => m_rateOverTime = value; }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public TrailModule trails => new TrailModule(this);
        public SizeOverLifetimeModule sizeOverLifetime => new SizeOverLifetimeModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        public struct MainModule
        {
            readonly ParticleSystem s;
            internal MainModule(ParticleSystem s) { this.s = s; }
            public float duration { get => s.m_duration; set => s.m_duration = value; }
            public bool loop { get => s.m_loop; set => s.m_loop = value; }
            public bool playOnAwake { get => s.m_playOnAwake; set => s.m_playOnAwake = value; }
            public float simulationSpeed { get => s.m_simulationSpeed; set => s.m_simulationSpeed = value; }
            public MinMaxCurve startSize { get => s.m_startSize; set => s.m_startSize = value; }
            public float startSizeMultiplier { get => s.m_startSize.constant; set => s.m_startSize = value; }
            public MinMaxCurve startSpeed { get => s.m_startSpeed; set => s.m_startSpeed = value; }
            public float startSpeedMultiplier { get => s.m_startSpeed.constant; set => s.m_startSpeed = value; }
            public MinMaxCurve startLifetime { get => s.m_startLifetime; set => s.m_startLifetime = value; }
            public float startLifetimeMultiplier { get => s.m_startLifetime.constant; set => s.m_startLifetime = value; }
            public MinMaxCurve gravityModifier { get => s.m_gravityModifier; set => s.m_gravityModifier = value; }
            public MinMaxGradient startColor { get => s.m_startColor; set => s.m_startColor = value; }
            public int maxParticles { get => s.m_maxParticles; set => s.m_maxParticles = value; }
            public ParticleSystemStopAction stopAction { get => s.m_stopAction; set => s.m_stopAction = value; }
            public ParticleSystemSimulationSpace simulationSpace { get => s.m_simulationSpace; set => s.m_simulationSpace = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem s;
            internal EmissionModule(ParticleSystem s) { this.s = s; }
            public bool enabled { get => s.m_emissionEnabled; set => s.m_emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => s.m_rateOverTime; set => s.m_rateOverTime = value.constant; }
            public float rateOverTimeMultiplier { get => s.m_rateOverTime; set => s.m_rateOverTime = value; }
            public MinMaxCurve rateOverDistance { get => s.m_rateOverDistance; set => s.m_rateOverDistance = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem s;
            internal ShapeModule(ParticleSystem s) { this.s = s; }
            public bool enabled { get => s.m_shapeEnabled; set => s.m_shapeEnabled = value; }
            public ParticleSystemShapeType shapeType { get => s.m_shapeType; set => s.m_shapeType = value; }
            public float radius { get => s.m_radius; set => s.m_radius = value; }
            public MeshRenderer meshRenderer { get => s.m_meshRenderer; set => s.m_meshRenderer = value; }
            public SkinnedMeshRenderer skinnedMeshRenderer { get => s.m_skinnedMeshRenderer; set => s.m_skinnedMeshRenderer = value; }
            public Mesh mesh { get => s.m_mesh; set => s.m_mesh = value; }
        }

        public struct TrailModule
        {
            readonly ParticleSystem s;
            internal TrailModule(ParticleSystem s) { this.s = s; }
            public bool enabled { get => s.m_trailsEnabled; set => s.m_trailsEnabled = value; }
            public MinMaxGradient colorOverLifetime { get => s.m_colorOverLifetime; set => s.m_colorOverLifetime = value; }
            public MinMaxGradient colorOverTrail { get => s.m_colorOverTrail; set => s.m_colorOverTrail = value; }
        }

        public struct SizeOverLifetimeModule
        {
            readonly ParticleSystem s;
            internal SizeOverLifetimeModule(ParticleSystem s) { this.s = s; }
            public float sizeMultiplier { get => s.m_sizeMultiplier; set => s.m_sizeMultiplier = value; }
        }

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem s;
            internal ColorOverLifetimeModule(ParticleSystem s) { this.s = s; }
            public MinMaxGradient color { get => s.m_colorOverLifetime; set => s.m_colorOverLifetime = value; }
        }
    }
}
