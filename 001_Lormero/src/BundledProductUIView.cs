/*
 * One reward row in a bundle card, with an icon, a description text and a duration marker that the
 * caller switches on or off.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BundledProductUIView : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private TextMeshProUGUI description;
    [SerializeField]
    private GameObject durationContainer;

    public void SetIcon(Sprite sprite)
    {
        icon.sprite = sprite;
    }

    public void SetDescription(string description)
    {
        this.description.text = description;
    }

    public void SetDurationContainerActive(bool active)
    {
        durationContainer.SetActive(active);
    }
}
