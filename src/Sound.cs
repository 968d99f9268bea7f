using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// One entry of AudioManager's sounds; AudioManager fills source at Awake.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume = 1f;
    public float pitch = 1f;
    public bool loop;
    public AudioMixerGroup am;

    [HideInInspector]
    public AudioSource source;
}
