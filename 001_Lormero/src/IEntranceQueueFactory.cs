/// <summary>
/// Creates entrance queue models and exposes the queue size.
/// </summary>
public interface IEntranceQueueFactory
{
    int QueueSize { get; }
    IEntranceQueueModel Create();
}
