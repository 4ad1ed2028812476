/*
 * Keeps one shared set of four audio sources, cloned from Resources prefabs and kept alive across
 * scene loads.
 */
using UnityEngine;

    public class AudioSourceFactory
    {
        #region Fields
        private static AudioSourceFactory _instance;
        public readonly AudioSource Music;
        public readonly AudioSource UpgradeButton;
        public readonly AudioSource SoundEffects;
        public readonly AudioSource PositionalSoundEffects;
        #endregion

        #region Singleton
        /// <summary>
        /// Created lazily on first access. The constructor is public, so calling it directly makes
        /// another set of clones.
        /// </summary>
        public static AudioSourceFactory Instance => _instance ?? (_instance = new AudioSourceFactory());

        public AudioSourceFactory()
        {
            // If a prefab is missing, Resources.Load returns null and Instantiate throws, so no
            // instance is stored.
            Music = UnityEngine.Object.Instantiate(Resources.Load<AudioSource>("MusicAudioSource"));
            UpgradeButton =
                UnityEngine.Object.Instantiate(Resources.Load<AudioSource>("UpgradeButtonAudioSource"));
            SoundEffects =
                UnityEngine.Object.Instantiate(Resources.Load<AudioSource>("SoundEffectsAudioSource"));
            PositionalSoundEffects =
                UnityEngine.Object.Instantiate(Resources.Load<AudioSource>("PositionalSoundEffectsAudioSource"));
            // Without DontDestroyOnLoad, the clones would be destroyed on the next scene load
            // while these fields still pointed at them.
            UnityEngine.Object.DontDestroyOnLoad(Music);
            UnityEngine.Object.DontDestroyOnLoad(UpgradeButton);
            UnityEngine.Object.DontDestroyOnLoad(SoundEffects);
            UnityEngine.Object.DontDestroyOnLoad(PositionalSoundEffects);
        }
        #endregion

    }
