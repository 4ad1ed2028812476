/// <summary>
/// Creates an event model from current and next event data, a coroutine runner and a startup flag.
/// </summary>
public interface ICalendarEventModelFactory
{
    ICalendarEventModel Create(ICalendarEventData currentData, ICalendarEventData nextData, 
        ICoroutineRunner coroutineRunner, bool appStarting);
}
