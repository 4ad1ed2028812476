/*
 * Captures everything the calendar reward popup shows at construction time, from the calendar
 * event and the map settings; later changes to either are not picked up.
 */
using Lormero.Formatters;
using UnityEngine;

public class EarnedItemCalendar : IEarnableItem
{
	public EarnableItemType Type => EarnableItemType.CalendarReward;
	public string Title { get; }
	public string Description { get; }

	public string BoostDescription { get; }
	public Color BackgroundColor { get; }
	public Sprite Sprite { get; }
	public Sprite BoostSprite { get; }

	public EarnedItemCalendar(ICalendarEventModel eventModel, IMapSettings mapSettings)
	{
		Title = eventModel.Title;
		Description = eventModel.Description;
		// The event type's description is formatted with the boost multiplier and with the boost
		// duration written out in all time units.
		BoostDescription = eventModel.Type.ToDescription()
										.Format(eventModel.BoostMultiplier, TimeFormatter
																				.Format(eventModel.BoostDuration, TimeFormatterUnit.All));
		Sprite = mapSettings.WorkstationIcons.GetById(eventModel.WorkstationId).Icon;
		BoostSprite = ResourcesDatabase<CalendarBoostIconDatabase>.Instance.Get(eventModel.Type);
		// The workstation's attraction color id selects a fullscreen color entry, whose
		// ActiveTabColor becomes the background.
		BackgroundColor = ResourcesDatabase<FullscreenUIColorDatabase>.Instance
																	  .GetById(mapSettings.AttractionColors.GetById(eventModel.WorkstationId).Color)
																	  .ActiveTabColor;
	}
}
