// Stand-in for Unity's animation, audio, particles and art assets: no pictures or sound, only the
// state the game reads back. An Animator moves to the state named like each trigger, and on to the
// next state after a time where the host sets such a step; an AudioSource plays for its clip's
// length (a blank clip lasts 1 s, a looping one until stopped); Sprite, AudioClip and AnimationClip
// are blank placeholders.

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
        string state = "Base Layer.Idle";
        string from, next;
        float after;
        double entered;

        /// <summary>The host's part of the animator controller: state from goes on to next after some seconds.</summary>
        internal void Step(string from, string next, float after)
        {
            this.from = "Base Layer." + from;
            this.next = "Base Layer." + next;
            this.after = after;
        }

        public void SetBool(string name, bool value) { }

        public void SetTrigger(string name)
        {
            state = "Base Layer." + name;
            entered = StandIn.time;
        }

        string Current()
        {
            if (state == from && StandIn.time - entered >= after - 1e-6)
            {
                state = next;
                entered = StandIn.time;
            }
            return state;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            int hash = StringToHash(Current());
            return new AnimatorStateInfo { nameHash = hash, fullPathHash = hash };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            string name = Current();
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = name.Substring(name.IndexOf('.') + 1) } } };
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
        public void Play() { }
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
