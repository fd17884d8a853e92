// Plain stand-in for the Unity engine's animation and particles: nothing moves on screen; the
// components keep the states, clips and lifetimes that the scripts read and set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        public float length, speed = 1, time;
    }

    public class Animation : Behaviour
    {
        /// <summary>The default clip.</summary>
        public AnimationClip clip;
        public List<AnimationClip> clips = new List<AnimationClip>();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip newClip, string newName)
        {
            clips.Add(newClip);
            newClip.name = newName;
        }

        public AnimationState this[string name]
        {
            get
            {
                if (states.TryGetValue(name, out var s)) return s;
                var c = clips.Find(k => k.name == name) ?? (clip != null && clip.name == name ? clip : null);
                return c == null ? null : states[name] = new AnimationState { length = c.length };
            }
        }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name) { return this[name] != null; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        float playedAt = float.NegativeInfinity;
        bool stopped = true;

        public void Play() { playedAt = Time.time; stopped = false; }
        public void Stop() { stopped = true; }
        /// <summary>Alive from Play until its duration has passed in game time or Stop.</summary>
        public bool IsAlive() { return !stopped && Time.time - playedAt < duration; }
    }
}
