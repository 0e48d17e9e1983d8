/*
 * Plays music only when it is not already playing, so calling it again doesn't restart the track.
 */
using UnityEngine;

public static class Methods
{
	public static void playMusic(AudioSource music) {
		if (!music.isPlaying)
			music.Play ();
	}

	public static void stopMusic(AudioSource music) {
		music.Stop ();
	}
}
