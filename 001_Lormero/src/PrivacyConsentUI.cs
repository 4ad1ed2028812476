/*
 * Keeps at most one consent notice alive through a static instance. Show loads the notice from
 * Resources only if none exists. Hide starts a one-second fade of the text, waits, then destroys
 * the object and clears the instance so a later Show builds a new one. Start fills the localized
 * text with two policy links and passes it through SanitizeQuotes.
 */
using System.Collections;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PrivacyConsentUI : MonoBehaviour
{
	private static PrivacyConsentUI instance;

	[SerializeField]
	private TextMeshProUGUI consentDescription;

	private void Start()
	{
		consentDescription.text = string.Format(ScriptLocalization.Generic.privacy_policy_accept_passive, "https://studio.example/games_privacy_policy/", "http://www.studio.example/terms-and-conditions/");
		consentDescription.text = consentDescription.text.SanitizeQuotes();
	}

	public static void Show()
	{
		if (instance == null)
		{
			instance = UnityEngine.Object.Instantiate(Resources.Load<PrivacyConsentUI>("PrivacyConsentUI"));
		}
	}

	public static void Hide()
	{
		if (instance != null)
		{
			instance.StartCoroutine(HideRoutine());
		}
	}

	private static IEnumerator HideRoutine()
	{
		instance.consentDescription.CrossFadeColor(Color.clear, 1f, ignoreTimeScale: false, useAlpha: true);
		yield return Yielder.WaitOneSecond;
		UnityEngine.Object.Destroy(instance.gameObject);
		instance = null;
	}
}
