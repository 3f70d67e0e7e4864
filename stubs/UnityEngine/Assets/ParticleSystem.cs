// Stand-in for the Unity engine's ParticleSystem (not the engine): keeps its playing state; no particles are simulated.
namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        public int particleCount { get; private set; }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            isPlaying = true;
            isPaused = false;
            ForChildren(withChildren, child => child.Play(false));
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            isPlaying = false;
            isPaused = false;
            if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
            {
                particleCount = 0;
            }
            ForChildren(withChildren, child => child.Stop(false, stopBehavior));
        }

        public void Pause(bool withChildren = true)
        {
            isPlaying = false;
            isPaused = true;
            ForChildren(withChildren, child => child.Pause(false));
        }

        public void Clear(bool withChildren = true)
        {
            particleCount = 0;
            ForChildren(withChildren, child => child.Clear(false));
        }

        public void Emit(int count)
        {
            // Only adds to the count in this stub. Nothing is simulated, so the count drops only
            // on Clear or on StopEmittingAndClear, whereas Unity's particles die over time.
            particleCount += count;
        }

        private void ForChildren(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren)
            {
                return;
            }
            foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
            {
                if (child != this)
                {
                    action(child);
                }
            }
        }
    }
}
