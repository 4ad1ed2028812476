/*
 * Resources-backed data asset holding the stadium quest sprite and the stadium and default icon
 * background colors, exposed read-only.
 */
using UnityEngine;

public class QuestIconDatabase : ResourcesDatabase<QuestIconDatabase>
{
    [SerializeField] private Sprite stadiumSprite;
    [SerializeField] private Color stadiumBackgroundColor;
    [SerializeField] private Color defaultIconBackgroundColor;

    public Sprite StadiumSprite => stadiumSprite;

    public Color DefaultIconBackgroundColor => defaultIconBackgroundColor;

    public Color StadiumBackgroundColor => stadiumBackgroundColor;
}
