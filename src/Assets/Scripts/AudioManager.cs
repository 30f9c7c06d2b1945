/*
 * Keeps one AudioManager across scene loads and plays or stops sounds by name. Awake gives each
 * Sound its own AudioSource with that Sound's clip, volume and loop settings. PlaySound and
 * StopSound look the Sound up through Find, which logs a warning and returns null for an unknown
 * name, so those calls then do nothing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager _instance;

    public Sound[] sounds;

    void Awake()
    {
        // A second manager, such as one in a newly loaded scene, destroys itself before creating
        // any sources, so the first manager's sounds play on.
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.playOnAwake = false;
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.loop = s.loop;
        }
    }

    public void PlaySound(string name)
    {
        Sound s = Find(name);
        if (s != null)
        {
            s.source.Play();
        }
    }

    public void StopSound(string name)
    {
        Sound s = Find(name);
        if (s != null)
        {
            s.source.Stop();
        }
    }

    Sound Find(string name)
    {
        // Array.Find returns the first match, so a later Sound with a duplicate name can never be
        // played.
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound " + name + " not found");
        }
        return s;
    }
}
