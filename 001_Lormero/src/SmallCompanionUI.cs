/*
 * Holds one small companion panel's next button, body text and animator.
 * TutorialCompanionSmallUIView hands these to its base view when that panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class SmallCompanionUI : MonoBehaviour
{
    [SerializeField]
    private Button nextButton = null;
    [SerializeField]
    private TextMeshProUGUI bodyText = null;
    [SerializeField]
    private Animator animator = null;

    public Button NextButton => nextButton;
    public TextMeshProUGUI BodyText => bodyText;
    public Animator Animator => animator;
}
