/*
 * Carries the new sound volume to SoundVolumeChanged event handlers.
 */
using UnityEngine;
using System;

public class SoundVolumeEventArgs : EventArgs
{
	public float Volume { get; set; }
}
