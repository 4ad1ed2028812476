/*
 * Plays one-shot sound effects from the audio data through shared or caller-supplied sources.
 * Playback is muted by the model's own active flag and by the game sound setting. Each public play
 * method returns false only when a rate limit rejects the call, so a muted call still returns
 * true. Two throttles compare the time provider's clock with the time of the last accepted call.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundEffectsModel : ISoundEffectsModel
{
    /// <summary>
    /// Name of an exposed mixer parameter that is set before each upgrade click.
    /// </summary>
    private const string PITCH = "UpgradeButtonPitch";
    private const float MIN_PITCH_VARIATION = 0.9f;
    private const float MAX_PITCH_VARIATION = 1.1f;

    private readonly GameSettingsModel gameSettings;
    private readonly AudioData data;
    private readonly AudioSourceFactory audioSourceFactory;
    private readonly ITimeProvider timeProvider;

    private float lastUpgradeSoundTime;
    private float lastCurrencySoundTime;


    public bool IsActive { get; private set; } = true;


    public SoundEffectsModel(GameSettingsModel gameSettings, AudioData data, AudioSourceFactory audioSourceFactory, ITimeProvider timeProvider)
    {
        this.gameSettings = gameSettings;
        this.data = data;
        this.audioSourceFactory = audioSourceFactory;
        this.timeProvider = timeProvider;
    }


    public bool PlayStadiumBuilt()
    {
        Play(audioSourceFactory.SoundEffects, data.StadiumBuilt);
        return true;
    }

    public bool PlayButtonClick()
    {
        return PlayButtonClick(audioSourceFactory.SoundEffects);
    }

    public bool PlayButtonClick(AudioSource source)
    {
        Play(source, data.UpgradeClick);
        return true;
    }

    public bool PlayUpgradeButtonClick()
    {
        // Rejects calls within about 80 ms of the last accepted one; because the timestamp starts
        // at zero, a call at time 0.05 is rejected.
        if (timeProvider.Time - lastUpgradeSoundTime < 0.080000006f)
            return false;

        PlayWithPitchVariation(audioSourceFactory.UpgradeButton, data.UpgradeClick);
        // The timestamp advances even when the sound is muted, so the throttle applies either way.
        lastUpgradeSoundTime = timeProvider.Time;
        return true;
    }

    public bool PlayLevelBonus()
    {
        Play(audioSourceFactory.SoundEffects, data.LevelBonus);
        return true;
    }

    public bool PlayEarnSoftCurrency()
    {
        return PlayEarnSoftCurrency(audioSourceFactory.SoundEffects);
    }

    public bool PlayEarnSoftCurrency(AudioSource source)
    {
        Play(source, data.EarnSoftCurrency);
        return true;
    }

    private void PlayWithPitchVariation(AudioSource source, AudioClip clip)
    {
        // Checked before the mixer is touched. The active flag is checked only later, in Play, so
        // an inactive model still changes the pitch but plays nothing.
        if (!gameSettings.IsSoundActive) return;

        // Requires the source to have a mixer group. The parameter belongs to the whole mixer, so
        // the random pitch between 0.9 and 1.1 affects every source routed through it.
        source.outputAudioMixerGroup.audioMixer.SetFloat(PITCH, Random.Range(MIN_PITCH_VARIATION, MAX_PITCH_VARIATION));
        Play(source, clip);
    }

    private void Play(AudioSource source, AudioClip clip, float volume = 1)
    {
        if (!IsActive) return;
        if (!gameSettings.IsSoundActive) return;

        source.PlayOneShot(clip, volume);
    }

    public bool PlayWoosh()
    {
        Play(audioSourceFactory.SoundEffects, data.Woosh);
        return true;
    }
    public bool PlayShortButtonClick()
    {
        Play(audioSourceFactory.SoundEffects, data.ShortButtonClick);
        return true;
    }
    public bool PlayBus(AudioSource audioSource)
    {
        Play(audioSource, data.Bus);
        return true;
    }

    public bool PlayPopup()
    {
        Play(audioSourceFactory.SoundEffects, data.Popup);
        return true;
    }
    public bool PlayEntityUI()
    {
        Play(audioSourceFactory.SoundEffects, data.EntityUI);
        return true;
    }
    public bool PlayCurrencyParticle()
    {
        Play(audioSourceFactory.SoundEffects, data.CurrencyParticle);
        return true;
    }
    public bool PlayGuestSoftCurrency(AudioSource source)
    {
        // Allows at most one guest currency sound per second, played at 8% volume.
        if (timeProvider.Time - lastCurrencySoundTime < 1)
            return false;

        Play(source, data.EarnSoftCurrency, 0.08f);
        lastCurrencySoundTime = timeProvider.Time;
        return true;
    }

    public void SetActive(bool active)
    {
        IsActive = active;
    }
}
