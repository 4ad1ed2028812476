/*
 * Builds the data for single calendar events. It makes either a fixed tutorial event on the first
 * workstation, or a random event on a built attraction whose settings, texts, multiplier and
 * duration are all drawn with the injected random provider. Both paths get their texts from
 * GetTexts, which looks them up by map and workstation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CalendarEventDataFactory : ICalendarEventDataFactory
{
    #region Fields

    private readonly IRandomProvider random;
    private readonly ICalendarEventSettings[] settings;
    private readonly IReadOnlyList<IMapAttractionModel> attractions;
    private readonly CalendarEventTextsData textData;

    #endregion

    #region Constructor

    public CalendarEventDataFactory(IRandomProvider random, ICalendarEventSettings[] settings, IReadOnlyList<IMapAttractionModel> attractions, CalendarEventTextsData textData)
    {
        this.random = random;
        this.settings = settings;
        this.attractions = attractions;
        this.textData = textData;
    }

    #endregion

    #region Public Methods

    public CalendarEventData CreateTutorialEvent(DateTime eventStartTime)
    {
        // Unlike random events, the tutorial event does not check whether the attraction is built.
        var target = attractions.First(x => x.Id == WorkstationId.Workstation1);

        var (title, description) = GetTexts(target);

        return new CalendarEventData(CalendarEventModel.TUTORIAL_EVENT_ID, target.MapId, target.Id, CalendarEventType.Income, title, description, eventStartTime, new CalendarEventBoostData()
        {
            Multiplier = 2,
            Duration = 60
        });
    }

    public CalendarEventData CreateRandom(DateTime eventStartTime)
    {
        // The settings are filtered by the chosen attraction's map and workstation, so a candidate
        // exists only if some ICalendarEventSettings entry matches that pair.
        var target = attractions.Where(x => x.IsEntityBuilt).Random(random);
        var eventSettings = settings
                            .Where(x => x.MapId == target.MapId && x.WorkstationId == target.Id)
                            .Random(random);

        var (title, description) = GetTexts(target);

        var multiplier = random.Range(eventSettings.MinMultiplier, eventSettings.MaxMultiplier);

        // Rounds to the nearest 0.5. For 1.74: doubled to 3.48, rounded to 3, halved to 1.5. For
        // 1.25: doubled to 2.5, which rounds away from zero to 3, giving 1.5.
        multiplier = (float)Math.Round(multiplier * 2, MidpointRounding.AwayFromZero) / 2f;

        var durationFloat = random.Range(eventSettings.MinDuration, eventSettings.MaxDuration);

        return new CalendarEventData(eventSettings.EventId, target.MapId, target.Id, eventSettings.EventType, title, description, eventStartTime, new CalendarEventBoostData()
        {
            Multiplier = multiplier,
            Duration = RoundToClosestN(durationFloat, 10)
        });
    }

    /// <summary>
    /// Rounds to the nearest multiple of n, with halves going up for positive input: 44 / 10 = 4.4
    /// gives 40, and 45 / 10 = 4.5 gives 50.
    /// </summary>
    private int RoundToClosestN(double i, int n) => (int)Math.Round(i / n, MidpointRounding.AwayFromZero) * n;

    private (string title, string description) GetTexts(IMapAttractionModel target)
    {
        // First throws InvalidOperationException when the text data has no entry for the target's
        // map or workstation.
        var textData = this.textData.Maps.First(x => x.MapId == target.MapId)
            .Workstations.First(x => x.WorkstationId == target.Id);

        // Title and description are drawn independently, so any title can pair with any
        // description.
        return (textData.Titles.Random(random), textData.Descriptions.Random(random));
    }

    #endregion
}
