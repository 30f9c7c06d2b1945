// Stand-in for Unity's sprites, animator and audio: they keep their values; nothing is drawn, no clip is played but timed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// No states run, so a trigger stays set until ResetTrigger, where Unity consumes it on a
        /// transition.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Clips last one second unless set; Unity reads the length from the audio data.
        /// </summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        float endTime = -1f;

        public bool isPlaying
        {
            get { return endTime >= 0 && (loop || Time.time < endTime); }
        }

        public void Play()
        {
            endTime = Time.time + (clip == null ? 0f : clip.length);
        }

        public void Stop()
        {
            endTime = -1f;
        }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }

    public class AudioMixer : Object
    {
        public List<AudioMixerGroup> groups = new List<AudioMixerGroup>();

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return groups.FindAll(g => g.name.Contains(subPath)).ToArray();
        }
    }
}
