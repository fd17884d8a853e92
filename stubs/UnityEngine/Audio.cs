// Plain stand-in for the Unity engine's audio: no sound device. A source records what it plays
// and how: it is playing until the clip's length has passed in real time, unless it loops.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        float playingUntil = float.NegativeInfinity;
        readonly List<(AudioClip clip, float until)> oneShots = new List<(AudioClip, float)>();

        float Now { get { return Time.realtimeSinceStartup; } }
        float Length(AudioClip c) { return c == null ? 0 : c.length / (pitch > 0 ? pitch : 1); }

        public bool isPlaying
        {
            get { return (loop && playingUntil > float.NegativeInfinity) || Now < playingUntil || oneShots.Exists(s => Now < s.until); }
        }

        public void Play() { playingUntil = Now + Length(clip); }
        public void Stop() { playingUntil = float.NegativeInfinity; oneShots.Clear(); }
        public void PlayOneShot(AudioClip shot, float volumeScale)
        {
            oneShots.RemoveAll(s => Now >= s.until);
            oneShots.Add((shot, Now + Length(shot)));
        }
    }
}
