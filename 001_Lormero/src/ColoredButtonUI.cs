/*
 * Base for buttons whose background, outline and label colours come from ButtonColorDatabase by
 * key. Interactable is passed through to the required ButtonBehaviourUI on the same object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ButtonBehaviourUI))]
public class ColoredButtonUI : MonoBehaviour, IInteractable
{
    [SerializeField]
    protected TextMeshProUGUI text = null;
    [SerializeField]
    protected Image background = null;
    [SerializeField]
    protected Image outline = null;

    private ButtonBehaviourUI button;

    public bool Interactable
    {
        get => Button.Interactable;
        set => Button.Interactable = value;
    }

    public ButtonBehaviourUI Button
    {
        get
        {
            // The component is fetched once and cached, but SetAlpha is set to false on every
            // read, so the flag is always off before a caller uses the button.
            button = button ?? (button = GetComponent<ButtonBehaviourUI>());
            button.SetAlpha = false;
            return button;
        }
    }

    public void SetButtonColor(ButtonColors color)
    {
        ButtonColorDatabaseEntry colorInfo = ButtonColorDatabase.Instance.GetButtonColor(color);
        background.color = colorInfo.BackgroundColor;
        outline.color = colorInfo.OutlineColor;
        text.color = colorInfo.FontColor;
    }
}
