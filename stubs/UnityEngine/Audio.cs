// Stand-ins for Unity's AudioSource and AudioClip: no sound; a played clip counts as playing for its length
// (real time, as audio ignores timeScale).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip(float length) { this.length = length; }
        public float length { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing, paused;
        float playStart;

        float Now { get { return Time.realtimeSinceStartup; } }

        public bool isPlaying
        {
            get
            {
                if (playing && !paused && !loop && (clip == null || Now - playStart >= clip.length)) playing = false;
                return playing && !paused;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            paused = false;
            playStart = Now;
        }
        public void Pause() { if (playing) paused = true; }
        public void Stop() { playing = paused = false; }
    }
}
