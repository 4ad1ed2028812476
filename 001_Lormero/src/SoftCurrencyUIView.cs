/*
 * Passive view that shows preformatted soft-currency text and exposes the particle pivot
 * transform.
 */
using TMPro;
using UnityEngine;

public class SoftCurrencyUIView : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI text;
	[SerializeField]
	private Transform particlePivot;

	public Transform ParticlePivot => particlePivot;

	public void SetText(string text)
	{
		this.text.text = text;
	}
}
