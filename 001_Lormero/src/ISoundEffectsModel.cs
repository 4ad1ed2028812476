/*
 * Sound effects model where SetActive toggles the whole model and every Play call returns a bool.
 * Overloads taking an AudioSource let callers choose which source plays the clip.
 */
using UnityEngine;

public interface ISoundEffectsModel {
    void SetActive(bool active);

    bool PlayWoosh();

    bool PlayStadiumBuilt();

    bool PlayShortButtonClick();
    
    bool PlayButtonClick();

    bool PlayButtonClick(AudioSource source);


    bool PlayLevelBonus();

    bool PlayEarnSoftCurrency(AudioSource source);

    bool PlayEarnSoftCurrency();

    bool PlayGuestSoftCurrency(AudioSource source);

    bool PlayCurrencyParticle();

    bool PlayEntityUI();

    bool PlayPopup();

    bool PlayBus(AudioSource audioSource);

    bool PlayUpgradeButtonClick();
}
