/*
 * Panel that shows how long the player was offline against the maximum offline time, and forwards
 * accept-button clicks as OnOfferAccept. Setup formats both durations with all units into
 * localized strings and sets the button label from the LocalizedText fields declared below.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IdleRewardOfferUI : MonoBehaviour
{
	[SerializeField] private Button acceptOfferButton;
	[SerializeField] private TextMeshProUGUI acceptOfferButtonText;

	[SerializeField] private TextMeshProUGUI offlineTimeText;
	[SerializeField] private TextMeshProUGUI maxOfflineTimeText;

	public event Action OnOfferAccept;

	public void Awake()
	{
		acceptOfferButton.onClick.AddListener(() => {OnOfferAccept.Invoke();});
	}

	public void Setup(TimeSpan offlineTime, float maxOfflineTime)
	{
		// The first template receives both the actual offline time and the maximum; the template
		// on the next line receives only the maximum.
		offlineTimeText.text = timeOffline.Format(Lormero.Formatters.TimeFormatter.Format(offlineTime,TimeFormatterUnit.All),Lormero.Formatters.TimeFormatter.Format(maxOfflineTime,TimeFormatterUnit.All));
		maxOfflineTimeText.text = description.Format(Lormero.Formatters.TimeFormatter.Format(maxOfflineTime,TimeFormatterUnit.All));
		acceptOfferButtonText.text = hireText;
	}
	
	private readonly LocalizedText timeOffline =
		new LocalizedText("Main/idle_reward_max_time_description");
	
	private readonly LocalizedText description =
		new LocalizedText("Main/idle_reward_manager_hired_description");

	private readonly LocalizedText hireText =
		new LocalizedText("Main/generic_hire");
}
