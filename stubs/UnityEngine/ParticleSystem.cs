// Stand-in for the Unity engine (not Unity's code): a particle system that only keeps its values.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float rate = 10f, lifetime = 5f, speed = 5f, size = 1f;

        /// <summary>Like Unity's modules, a copy that writes through to its system.</summary>
        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule { system = this };

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public float rateOverTime { get => system.rate; set => system.rate = value; }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public float startLifetime { get => system.lifetime; set => system.lifetime = value; }
            public float startSpeed { get => system.speed; set => system.speed = value; }
            public float startSize { get => system.size; set => system.size = value; }
        }
    }
}
