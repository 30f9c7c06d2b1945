/*
 * The settings for one named clip, which AudioManager copies into the AudioSource it stores in
 * source.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume = 1f;
    public bool loop;

    [HideInInspector]
    public AudioSource source;
}
