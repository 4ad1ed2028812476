/*
 * Plays background music by looping random tracks on the factory's music source. It follows the
 * music setting by starting or stopping that loop whenever the setting changes. One
 * UniqueCoroutine runs the loop.
 */
using System;
using System.Collections;
using UnityEngine;

public class MusicModel : IMusicModel, IDisposable
{
	private readonly GameSettingsModel gameSettings;
	private readonly AudioData data;
	private readonly AudioSourceFactory audioSourceFactory;
	private readonly UniqueCoroutine coroutineRunner;

	public MusicModel(GameSettingsModel gameSettings, AudioData data, AudioSourceFactory audioSourceFactory, ICoroutineRunner coroutineRunner)
	{
		this.gameSettings = gameSettings;
		this.data = data;
		this.audioSourceFactory = audioSourceFactory;
		this.coroutineRunner = new UniqueCoroutine(coroutineRunner);
		gameSettings.OnMusicChange += HandleMusicSettingsChange;
	}
	
	public void PlayMusic()
	{
		// When music is off in settings nothing starts; the settings handler starts playback
		// later.
		if (gameSettings.IsMusicActive)
		{
			coroutineRunner.Start(MusicRoutine());
		}
	}

	public void StopMusic()
	{
		// The source is also stopped so that a track already playing is cut off along with the
		// coroutine.
		coroutineRunner.Stop();

		var source = audioSourceFactory.Music;

		if (source != null)
		{
			source.Stop();
		}
	}

	private IEnumerator MusicRoutine()
	{
		while (true)
		{
			var source = audioSourceFactory.Music;
            AudioClip clip = data.Musics.Random();
			source.PlayOneShot(clip);

			// Checks once a second, so the next track starts up to about a second after the last
			// one ends.
			while (source.isPlaying)
			{
				yield return Yielder.WaitOneSecond;
			}

			source.Stop();
		}
	}

	private void HandleMusicSettingsChange(bool active)
	{
		if (active)
		{
			PlayMusic();
		}
		else
		{
			StopMusic();
		}
	}

	public void Dispose()
	{
		StopMusic();
	}
}
