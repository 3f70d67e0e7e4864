// Stand-in for the Unity engine's audio types (not the engine): plain holders; no sound is played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }

        public float length { get; internal set; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        /// <summary>
        /// Both PlayOneShot overloads have empty bodies in this stub and play nothing; Unity plays
        /// the given clip.
        /// </summary>
        public void PlayOneShot(AudioClip oneShotClip) { }
        public void PlayOneShot(AudioClip oneShotClip, float volumeScale) { }
    }
}
