/*
 * Plays named game sounds through one AudioSource per Sound entry and routes each one through its
 * mixer group when it plays. The sources are created in Awake on this GameObject. startGame,
 * menuSound and creditsSound are fixed sequences of Stop and Play calls by name, while PauseGame
 * and UnPauseGame walk every entry. Start pushes the saved volumes into the mixer before the music
 * begins.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{

    /// <summary>
    /// Entries are looked up by exact name with Array.Find, so if two entries share a name, only
    /// the first is ever played, stopped or paused.
    /// </summary>
    public Sound[] sounds;

    public static bool createdAudioManager;

    public AudioMixer audioMixerSound;
    void Awake()
    {
        createdAudioManager = true;


        // Each entry's source is created here, before Play, Stop, Pause or UnPause can use it.
        // Their lookups only guard against a missing name, not a missing source.
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;

        }
    }

    public void setAudioSettings()
    {
            // The PlayerPrefs keys and the exposed mixer parameter names are the same strings. A
            // value that was never saved reads as 0.
            audioMixerSound.SetFloat("Sound",PlayerPrefs.GetFloat("Sound", 0));
            audioMixerSound.SetFloat("Music", PlayerPrefs.GetFloat("Music", 0));
    }

    public void Start()
    {
        setAudioSettings();
        Play("music");
    }

    public void startGame()
    {

        Stop("gameover");
        Stop("menu");
        Play("music");
        Play("Forrest");

    }
    public void PauseGame()
    {
        foreach (Sound sound in sounds)
        {
            Pause(sound.name);
        }
    }

    public void UnPauseGame()
    {
        foreach (Sound sound in sounds)
        {
            UnPause(sound.name);
        }
    }

    public void menuSound()
    {
        Play("menu");
        Stop("music");
        Stop("Forrest");
        Stop("gameover");
        Stop("credits");
    }

    public void creditsSound()
    {
        Stop("menu");
        Play("credits");
    }

    public void Play(string name)
    {
        // A name with no matching entry logs a warning and returns, so a misspelt name plays
        // nothing.
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound:" + name + " not found!");
            return;
        }
        // The mixer group is assigned on every play rather than in Awake, so a change to the
        // entry's group takes effect on its next Play.
        s.source.outputAudioMixerGroup = s.am;
        s.source.Play();
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound:" + name + " not found!");
            return;
        }
        s.source.Stop();
    }


    private void Pause(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound:" + name + " not found!");
            return;
        }
        s.source.Pause();
    }

    private void UnPause(string name)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound:" + name + "not found!");
            return;
        }
        s.source.UnPause();
    }


    

}
