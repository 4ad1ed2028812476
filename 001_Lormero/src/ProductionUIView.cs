/*
 * Writes the production text it is given into its TextMeshPro label.
 */
using TMPro;
using UnityEngine;

public class ProductionUIView : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text = default;

    public void SetText(string text)
    {
     	this.text.text = text;   
    }
}
