// Stand-in for the Unity engine (UnityEngine): the Animator plays the clip named by a trigger from
// its start and, as time passes, sends each AnimationEvent's function to its own object. Clips are
// blank placeholders of 1 second, named in the layout (clips=Idle,Run,...).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public float length => 1f;
        public void AddEvent(AnimationEvent evt) => events.Add(evt);
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public AnimationClip playing;
        float clipTime;

        /// <summary>The layout's clip names.</summary>
        public string[] clips
        {
            get => runtimeAnimatorController.animationClips.Select(c => c.name).ToArray();
            set => runtimeAnimatorController.animationClips = value.Select(n => new AnimationClip { name = n }).ToArray();
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            AnimationClip clip = runtimeAnimatorController.animationClips.FirstOrDefault(c => c.name == name);
            if (clip == null) return;
            playing = clip;
            clipTime = 0;
        }

        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetFloat(string name, float value) => floats[name] = value;

        internal void Advance(float deltaTime)
        {
            if (playing == null || !enabled) return;
            AnimationClip clip = playing;
            float from = clipTime;
            clipTime = System.Math.Min(clipTime + deltaTime, clip.length);
            foreach (var e in clip.events.Where(e => e.time > from && e.time <= clipTime).OrderBy(e => e.time).ToList())
            {
                if (playing != clip) return;
                gameObject.SendMessage(e.functionName);
            }
        }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: each Play prints one line naming the clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        bool playing;
        int playFrame;

        /// <summary>A blank clip has no length: a looping one plays on, another ends with its frame.</summary>
        public bool isPlaying => playing && (loop || playFrame == Time.frameCount);

        public void Play()
        {
            playing = true;
            playFrame = Time.frameCount;
            Console.WriteLine("Sound: " + clip?.name);
        }

        public void Stop() => playing = false;
    }
}
