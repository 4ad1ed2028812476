/*
 * Small companion view that draws a random character portrait before showing, and adds the
 * matching angry portrait when asked. It places them on the left or right images by anchor, then
 * runs the base positioning. The one-argument Show throws, so callers must use the overload that
 * takes angry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TutorialCompanionSmallCustomUIView : TutorialCompanionSmallUIView
{
    [SerializeField]
    private Image companionUILeft = null;
    [SerializeField]
    private Image companionUIRight = null;
    [SerializeField]
    private Image companionAngryUILeft = null;
    [SerializeField]
    private Image companionAngryUIRight = null;

    public override void Show(CompanionAnchor anchor)
    {
        throw new NotSupportedException();
    }

    public void Show(CompanionAnchor anchor, bool angry)
    {
        Sprite regularSprite;
        // Stays null when not angry, which hides the angry image in the switch below.
        Sprite angrySprite = null;
        if (angry)
        {
            var sprites = CompanionCharactersSpriteDatabase.Instance.GetRandomAngry();
            regularSprite = sprites.normalSprite;
            angrySprite = sprites.angrySprite;
        }
        else
        {
            regularSprite = CompanionCharactersSpriteDatabase.Instance.GetRandom();
        }

        // Left anchors fill the left images and right anchors the right ones; an anchor outside
        // these cases changes no images.
        switch (anchor)
        {
            case CompanionAnchor.TopLeft:
            case CompanionAnchor.UpperMidLeft:
            case CompanionAnchor.MidLeft:
            case CompanionAnchor.BotLeft:
                companionUILeft.sprite = regularSprite;
                companionAngryUILeft.SetActive(angrySprite != null);
                companionAngryUILeft.sprite = angrySprite;
                break;
            case CompanionAnchor.TopRight:
            case CompanionAnchor.MidRight:
            case CompanionAnchor.BotRight:
                companionUIRight.sprite = regularSprite;
                companionAngryUIRight.SetActive(angrySprite != null);
                companionAngryUIRight.sprite = angrySprite;
                break;
            default:
                break;
        }
        // The base Show moves and activates the panel, so the images are already set when it
        // appears.
        base.Show(anchor);
    }
}
