// Stand-in for Unity's animation, audio, particles and art assets: no pictures or sound, only the
// state the game reads back. An Animator keeps its bools and moves to the state named like each
// trigger; an AudioSource plays for its clip's length (a blank clip lasts 1 s, a looping one until
// stopped); Sprite, AudioClip and AnimationClip are blank placeholders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AnimationClip : Object { }

    public class AudioClip : Object
    {
        internal float length = 1f;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public struct AnimatorStateInfo
    {
        public int nameHash, fullPathHash;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Component
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal string state = "Base Layer.Idle";

        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { state = "Base Layer." + name; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            int hash = StringToHash(state);
            return new AnimatorStateInfo { nameHash = hash, fullPathHash = hash };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state.Substring(state.IndexOf('.') + 1) } } };
        }

        /// <summary>A stable FNV-1a hash of the name.</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }
    }

    public class Animation : Component
    {
        internal string played;
        public bool Play(string animation)
        {
            played = animation;
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        internal int plays;
        public void Play() { plays++; }
    }

    public class AudioSource : Component
    {
        double startedAt = double.NaN;
        bool paused;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public bool isPlaying
        {
            get
            {
                if (double.IsNaN(startedAt) || paused) return false;
                return loop || StandIn.time - startedAt < (clip == null ? 0 : clip.length);
            }
        }

        public void Play()
        {
            startedAt = StandIn.time;
            paused = false;
        }

        public void Stop() { startedAt = double.NaN; }
        public void Pause() { paused = true; }
    }
}
