/*
 * A singleton that holds sound and music volume and the game's audio sources. Start copies the
 * three inspector arrays into SortedLists keyed by each AudioSource's name, then sets both volumes
 * to 1. Every volume assignment raises its change event, which the icon, slider, text and volume
 * setter components subscribe to. ToggleMusic and ToggleSound switch between 0 and 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public AudioSource[] explosionSounds;
    public AudioSource[] weaponSounds;
    public AudioSource[] clickSounds;

    public SortedList<string, AudioSource> explosions = new SortedList<string, AudioSource>();
    public SortedList<string, AudioSource> weapons = new SortedList<string, AudioSource>();
    public SortedList<string, AudioSource> clicks = new SortedList<string, AudioSource>();

    void Start()
    {
        foreach (AudioSource explosion in explosionSounds)
        {
            // Add throws ArgumentException on a repeated key, so every source within one array
            // needs a distinct GameObject name.
            explosions.Add(explosion.name, explosion);
        }

        foreach (AudioSource weapon in weaponSounds)
        {
            weapons.Add(weapon.name, weapon);
        }

        foreach (AudioSource click in clickSounds)
        {
            clicks.Add(click.name, click);
        }

        InitializeVolume();
    }


    public event EventHandler<MusicVolumeEventArgs> MusicVolumeChanged;
    public event EventHandler<SoundVolumeEventArgs> SoundVolumeChanged;
    private float musicVolume;
    private float soundVolume;

    #region Music Volume
    protected virtual void OnMusicVolumeChanged()
    {
        // The null check skips raising the event when nothing is subscribed.
        if (MusicVolumeChanged != null)
            MusicVolumeChanged(this, new MusicVolumeEventArgs() { Volume = musicVolume });
    }

    public float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            this.musicVolume = value;
            OnMusicVolumeChanged();
        }
    }
    #endregion

    #region Sound Volume
    protected virtual void OnSoundVolumeChanged()
    {
        if (SoundVolumeChanged != null)
            SoundVolumeChanged(this, new SoundVolumeEventArgs() { Volume = soundVolume });
    }

    public float SoundVolume
    {
        get { return soundVolume; }
        set
        {
            // The event fires on every assignment, even with an unchanged value; SoundVolumeSetter
            // assigns the current volume to itself to trigger it.
            this.soundVolume = value;
            OnSoundVolumeChanged();
        }
    }
    #endregion

    public void ToggleMusic()
    {
        if (MusicVolume == 0)
        {
            MusicVolume = 1;
        }
        else { MusicVolume = 0; }
    }

    public void ToggleSound()
    {
        // The comparison with 0 is exact: any nonzero level, e.g. 0.4, becomes 0, and turning back
        // on restores 1, not 0.4.
        if (SoundVolume == 0)
        {
            SoundVolume = 1;
        }
        else { SoundVolume = 0; }
    }

    public void InitializeVolume()
    {
        SoundVolume = 1;
        MusicVolume = 1;
    }
}
