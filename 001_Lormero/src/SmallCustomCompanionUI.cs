/*
 * Small companion panel that also exposes a character image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmallCustomCompanionUI : SmallCompanionUI
{
    [SerializeField]
    private Image character = null;

    public Image Character => character;
}
