/*
 * Groups the music and sound-effect models, building both from the same settings, clip data and
 * audio source factory.
 */
using System;

public class AudioModel : IAudioModel, IDisposable
{
	public IMusicModel Music { get; }
	public ISoundEffectsModel SFX { get; }

	public AudioModel(GameSettingsModel gameSettings, AudioData data, 
		AudioSourceFactory audioSourceFactory,
		ICoroutineRunner coroutineRunner)
	{
		Music = new MusicModel(gameSettings, data, audioSourceFactory, coroutineRunner);
		SFX = new SoundEffectsModel(gameSettings, data, audioSourceFactory, TimeProvider.Instance);
	}

	/// <summary>
	/// Disposing runs MusicModel.Dispose, which stops the music loop and its source.
	/// </summary>
	public void Dispose()
	{
		Music.Dispose();
	}
}
