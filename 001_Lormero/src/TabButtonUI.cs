/*
 * One tab in a tab bar, drawn as two images for its active and inactive states, each with its own
 * notification marker. Setup gives the tab a numeric id, and clicking the wrapped button raises
 * OnSelected with that id. SetAsActive and SetAsInactive swap which image is shown. The
 * notification toggles both markers together, so it stays visible in either state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TabButtonUI : MonoBehaviour, IInteractable
{
	[SerializeField]
	private ButtonBehaviourUI button;

	[SerializeField]
	private Image activeTab;

	[SerializeField]
	private GameObject activeTabNotification;

	[SerializeField]
	private Image inactiveTab;

	[SerializeField]
	private GameObject inactiveTabNotification;
	public int TabId { get; private set; }

	public bool Interactable
	{
		get
		{
			return button.Interactable;
		}
		set
		{
			button.Interactable = value;
		}
	}

	public event TabSelectedHandler OnSelected;

	private void Awake()
	{
		button.onClick.AddListener(RaiseSelected);
	}

	public void Setup(int tabId)
	{
		TabId = tabId;
	}

	public void SetColors(Color activeColor, Color inactiveColor, Color textColor)
	{
		activeTab.color = activeColor;
		inactiveTab.color = inactiveColor;
		// Only the inactive tab's label is recoloured. includeInactive finds the label even while
		// that image's object is hidden.
		inactiveTab.GetComponentInChildren<TextMeshProUGUI>(includeInactive: true).color = textColor;
	}

	public void SetNotificationActive(bool active)
	{
		activeTabNotification.SetActive(active);
		inactiveTabNotification.SetActive(active);
	}

	public void SetAsActive()
	{
		activeTab.SetActive(value: true);
		inactiveTab.SetActive(value: false);
	}

	public void SetAsInactive()
	{
		activeTab.SetActive(value: false);
		inactiveTab.SetActive(value: true);
	}

	public void Show()
	{
		this.SetActive(value: true);
	}

	public void Hide()
	{
		this.SetActive(value: false);
	}

	private void RaiseSelected()
	{
		this.OnSelected(TabId);
	}
}
