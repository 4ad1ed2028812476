/*
 * Gives preset bundle content read-only access to one reward entry's label, check mark object and
 * check background. All three are assigned in the inspector.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PresetBundleRewardUI : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private GameObject check;
    [SerializeField]
    private Image checkBackground;

    public TextMeshProUGUI Text
    {
        get { return text; }
    }

    public GameObject Check
    {
        get { return check; }
    }

    public Image CheckBackground
    {
        get { return checkBackground; }
    }
}
