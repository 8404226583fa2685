// Stand-in for the Unity engine's legacy animation and audio, with the members the game's
// scripts call. No pose or sound is produced: an animation state only keeps its time, and plays
// for its length divided by its speed unless it loops; an audio source only keeps whether it plays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public int layer;
        public WrapMode wrapMode;
        public float time;
        public bool enabled;
        /// <summary>Seconds at speed 1; the art is not here, so it is 1 unless the host sets it.</summary>
        public float length = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>The state of that clip, made on first use.</summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var state))
                    states[name] = state = new AnimationState { name = name };
                return state;
            }
        }

        public bool isPlaying => states.Values.Any(s => s.enabled);

        public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.enabled;

        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);

        /// <summary>Stops the others of its layer, or all; a clip already playing goes on where it is.</summary>
        public bool Play(string animation, PlayMode mode)
        {
            var state = this[animation];
            foreach (var other in states.Values)
                if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer))
                    other.enabled = false;
            if (!state.enabled)
                state.time = 0;
            state.enabled = true;
            return true;
        }

        /// <summary>Changes clip at once: there is no pose to blend.</summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);

        public void Stop()
        {
            foreach (var s in states.Values)
                s.enabled = false;
        }

        public void Stop(string name)
        {
            if (states.TryGetValue(name, out var s))
                s.enabled = false;
        }

        internal void Advance(float deltaTime)
        {
            foreach (var s in states.Values.Where(s => s.enabled))
            {
                s.time += deltaTime * s.speed;
                if (s.wrapMode != WrapMode.Loop && s.time >= s.length)
                    s.enabled = false;
            }
        }

        internal override Component Copy()
        {
            var copy = (Animation)base.Copy();
            copy.states = states.ToDictionary(p => p.Key, p => new AnimationState
            {
                name = p.Value.name, speed = p.Value.speed, layer = p.Value.layer, wrapMode = p.Value.wrapMode, length = p.Value.length
            });
            return copy;
        }
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds; 1 unless the host sets it.</summary>
        public float length = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float minDistance = 1;
        public bool isPlaying;

        public void Play() => isPlaying = clip != null;

        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        /// <summary>As in Unity: a "One shot audio" object plays the clip there and is removed when it ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var emitter = new GameObject("One shot audio");
            emitter.transform.position = position;
            var source = emitter.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(emitter, clip != null ? clip.length : 0);
        }
    }
}
