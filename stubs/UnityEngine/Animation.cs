// Stand-ins for Unity's legacy Animation, AnimationState and AnimationClip, and Animator: nothing moves; a played
// clip counts as playing for its length in scaled time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AnimationState
    {
        readonly AnimationClip clip;
        float baseTime, baseClock;
        internal bool playing;
        internal AnimationState(AnimationClip clip) { this.clip = clip; }

        public float length { get { return clip.length; } }

        // A clip that has run its length stops and rewinds, as in Unity.
        internal bool IsPlaying
        {
            get
            {
                // Unlike Unity, wrap mode is not honoured here: a looping clip also stops once its
                // length has passed.
                if (playing && baseTime + Time.time - baseClock >= length) { playing = false; baseTime = 0; }
                return playing;
            }
        }
        public float time { set { baseTime = value; baseClock = Time.time; } }
        public float normalizedTime { set { time = value * length; } }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        [SerializeField] List<string> clipNames = new List<string>();
        Dictionary<string, AnimationState> states;

        Dictionary<string, AnimationState> States
        {
            get
            {
                if (states != null) return states;
                states = new Dictionary<string, AnimationState>();
                for (int i = 0; i < clips.Count; i++) if (clips[i] != null) states[clipNames[i]] = new AnimationState(clips[i]);
                if (clip != null && !states.ContainsKey(clip.name)) states[clip.name] = new AnimationState(clip);
                return states;
            }
        }

        public AnimationState this[string name] { get { return States.TryGetValue(name, out AnimationState s) ? s : null; } }
        public void AddClip(AnimationClip clip, string newName)
        {
            clips.Add(clip);
            clipNames.Add(newName);
            States[newName] = new AnimationState(clip);
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState o in States.Values) o.playing = false;
            s.time = 0;
            s.playing = true;
            return true;
        }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.playing = false; s.time = 0; } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.IsPlaying; }
        /// <summary>
        /// Does nothing here; Unity samples the current states onto the object.
        /// </summary>
        public void Sample() { }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Does nothing here; Unity switches the Animator to the named state.
        /// </summary>
        public void Play(string stateName) { }
    }
}
