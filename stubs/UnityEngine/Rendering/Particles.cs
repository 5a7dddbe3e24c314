// Stand-in for UnityEngine's ParticleSystem and its modules: settings are stored and play state kept; no particles are simulated.
namespace UnityEngine
{
    public enum ParticleSystemStopAction { None, Disable, Destroy }
    public enum ParticleSystemShapeType { Cone = 4, Mesh = 6, MeshRenderer = 13, SkinnedMeshRenderer = 14 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemCurveMode { Constant }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax, curveMultiplier;
            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = curveMultiplier = constant; }
            public float constant { get => constantMax; set { constantMin = constantMax = value; } }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public Color colorMin, colorMax;
            public MinMaxGradient(Color color) { colorMin = colorMax = color; }
            public Color color { get => colorMax; set { colorMin = colorMax = value; } }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        // Settings are this component's own fields; each module struct writes through to its system, as in Unity.
        internal float m_duration = 5f, m_rateOverTime = 10f, m_sizeMultiplier = 1f, m_radius = 1f;
        internal bool m_loop = true, m_playOnAwake = true, m_emissionEnabled = true, m_trailsEnabled, m_shapeEnabled = true;
        internal MinMaxCurve m_startSize = 1f, m_startSpeed = 5f;
        internal MinMaxGradient m_startColor = Color.white, m_colorOverLifetime = Color.white, m_colorOverTrail = Color.white;
        internal int m_maxParticles = 1000;
        internal ParticleSystemStopAction m_stopAction;
        internal ParticleSystemShapeType m_shapeType = ParticleSystemShapeType.Cone;
        internal MeshRenderer m_meshRenderer;
        internal SkinnedMeshRenderer m_skinnedMeshRenderer;
        bool? playing;
        /// <summary>
        /// particleCount is a writable field here that changes only through Emit and a clearing
        /// Stop, since nothing is simulated; in Unity it is read-only and counts live particles.
        /// </summary>
        public int particleCount;

        public bool isPlaying => playing ?? m_playOnAwake;
        public bool isPaused { get; private set; }
        public float time { get; set; }

        public void Play() => Play(true);
        public void Play(bool withChildren) { foreach (var ps in Family(withChildren)) { ps.playing = true; ps.isPaused = false; } }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (var ps in Family(withChildren))
            {
                // stopAction is never applied in this stub, whereas Unity disables or destroys the
                // GameObject, or makes a callback, once a stopped system's particles are gone.
                ps.playing = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.particleCount = 0;
            }
        }
        public void Emit(int count) => particleCount = Mathf.Min(particleCount + count, m_maxParticles);
        ParticleSystem[] Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        // Older direct settings that the mod still uses.
        public Color startColor { get => m_startColor.color; set => m_startColor = value; }
        public float startSpeed { get => m_startSpeed.constant; set => m_startSpeed = value; }
        public bool loop { get => m_loop; set => m_loop = value; }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public TrailModule trails => new TrailModule(this);
        public SizeOverLifetimeModule sizeOverLifetime => new SizeOverLifetimeModule(this);

        public struct MainModule
        {
            readonly ParticleSystem s;
            internal MainModule(ParticleSystem s) { this.s = s; }
            public float duration { get => s.m_duration; set => s.m_duration = value; }
            public bool loop { get => s.m_loop; set => s.m_loop = value; }
            public bool playOnAwake { get => s.m_playOnAwake; set => s.m_playOnAwake = value; }
            public MinMaxCurve startSize { get => s.m_startSize; set => s.m_startSize = value; }
            public ParticleSystemStopAction stopAction { get => s.m_stopAction; set => s.m_stopAction = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem s;
            internal EmissionModule(ParticleSystem s) { this.s = s; }
            public bool enabled { get => s.m_emissionEnabled; set => s.m_emissionEnabled = value; }
            /// <summary>
            /// Only the constant (the max) of the assigned curve is kept, so a curve's min value
            /// and mode are lost; Unity stores the whole curve.
            /// </summary>
            public MinMaxCurve rateOverTime { get => s.m_rateOverTime; set => s.m_rateOverTime = value.constant; }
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
    }
}
