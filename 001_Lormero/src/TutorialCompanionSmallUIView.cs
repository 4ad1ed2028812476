using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small companion view with a left and a right panel. Show hides both, moves the panel on the
/// anchor's side to that anchor's pivot, points the inherited body, animator and next button at it,
/// and activates it. It then calls the base Show. Awake wires both panels' next buttons to the base
/// click event, so whichever panel is active reports clicks.
/// </summary>
public class TutorialCompanionSmallUIView : BaseTutorialCompanionUIView
{
    [SerializeField]
    private SmallCompanionUI leftCompanion = null;
    [SerializeField]
    private SmallCompanionUI rightCompanion = null;

    [SerializeField]
    private RectTransform TopLeftPivot = null;
    [SerializeField]
    private RectTransform UpperMidLeftPivot = null;
    [SerializeField]
    private RectTransform MidLeftPivot = null;
    [SerializeField]
    private RectTransform BotLeftPivot = null;
    [SerializeField]
    private RectTransform TopRightPivot = null;
    [SerializeField]
    private RectTransform MidRightPivot = null;
    [SerializeField]
    private RectTransform BotRightPivot = null;

    /// <summary>
    /// Panel chosen by the latest Show: left for the four left anchors, right for the three right
    /// ones.
    /// </summary>
    private SmallCompanionUI activeCompanionUI = null;

    protected override void Awake()
    {
        base.Awake();
        leftCompanion.NextButton.onClick.AddListener(RaiseOnClick);
        rightCompanion.NextButton.onClick.AddListener(RaiseOnClick);
    }

    public override void Show(CompanionAnchor anchor)
    {
        // Both panels are hidden first so only the chosen one ends up active. For example, going
        // from TopLeft to MidRight hides the left panel.
        leftCompanion.SetActive(false);
        rightCompanion.SetActive(false);

        RectTransform leftCompanionRT = leftCompanion.GetComponent<RectTransform>();
        RectTransform rightCompanionRT = rightCompanion.GetComponent<RectTransform>();
        switch (anchor)
        {
            case CompanionAnchor.TopLeft:
                activeCompanionUI = leftCompanion;
                // World positions are copied, so the panel lands on the pivot whatever parents
                // each has.
                leftCompanionRT.position = TopLeftPivot.position;
                break;
            case CompanionAnchor.UpperMidLeft:
                activeCompanionUI = leftCompanion;
                leftCompanionRT.position = UpperMidLeftPivot.position;
                break;
            case CompanionAnchor.MidLeft:
                activeCompanionUI = leftCompanion;
                leftCompanionRT.position = MidLeftPivot.position;
                break;
            case CompanionAnchor.BotLeft:
                activeCompanionUI = leftCompanion;
                leftCompanionRT.position = BotLeftPivot.position;
                break;
            case CompanionAnchor.TopRight:
                activeCompanionUI = rightCompanion;
                rightCompanionRT.position = TopRightPivot.position;
                break;
            case CompanionAnchor.MidRight:
                activeCompanionUI = rightCompanion;
                rightCompanionRT.position = MidRightPivot.position;
                break;
            case CompanionAnchor.BotRight:
                activeCompanionUI = rightCompanion;
                rightCompanionRT.position = BotRightPivot.position;
                break;
            default:
                break;
        }
        // The inherited references are repointed on every call so base behaviour drives the panel
        // now showing.
        body = activeCompanionUI.BodyText;
        animator = activeCompanionUI.Animator;
        nextButton = activeCompanionUI.NextButton;

        activeCompanionUI.SetActive(true);
        base.Show(anchor);
    }
}
