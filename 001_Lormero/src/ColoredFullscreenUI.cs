/*
 * A full-screen panel whose background sprite and tab colors come from a color database entry,
 * looked up by a FullscreenUIColors value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColoredFullscreenUI : BaseFullscreenUI
{
	[SerializeField] private Image background = default;
	[SerializeField] protected TabSelectionUI tabs = default;

	public void SetTabsInteractable(bool interactable)
	{
		this.tabs.Interactable = interactable;	
	}

	public virtual void SetColor(FullscreenUIColors color)
	{
		var colorDatabaseEntry = ResourcesDatabase<FullscreenUIColorDatabase>.Instance.GetById(color);

		this.background.sprite = colorDatabaseEntry.BackgroundGradient;

		// Tabs are optional here, but SetTabsInteractable uses them without a check, so it needs a
		// tabs reference to be assigned.
		if (this.tabs != null)
		{
			this.tabs.SetColors(
				colorDatabaseEntry.ActiveTabColor,
				colorDatabaseEntry.InactiveTabColor,
				colorDatabaseEntry.FontColor);
		}
	}
}
