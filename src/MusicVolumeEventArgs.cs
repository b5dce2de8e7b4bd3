/*
 * Carries the new music volume to MusicVolumeChanged subscribers.
 */
using UnityEngine;

public class MusicVolumeEventArgs : System.EventArgs 
{
	public float Volume{get;set;}

}
