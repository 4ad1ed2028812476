/// <summary>
/// Creates entrance queues that all share one entity radius and one capacity. Instance lazily
/// builds a shared factory from the map entrance settings on first access, while the public
/// constructor allows other values. Each Create returns a new queue.
/// </summary>
public class EntranceQueueFactory : IEntranceQueueFactory
{
    private static EntranceQueueFactory _instance;
    public static EntranceQueueFactory Instance => _instance ??= new EntranceQueueFactory(Settings.MapEntranceSettings.QUEUE_ENTITY_RADIUS, Settings.MapEntranceSettings.QUEUE_CAPACITY);

    private readonly int entityRadius;
    private readonly int queueCapacity;

    public int QueueSize => queueCapacity;

    public EntranceQueueFactory(int entityRadius, int queueCapacity)
    {
        this.entityRadius = entityRadius;
        this.queueCapacity = queueCapacity;
    }

    public IEntranceQueueModel Create()
    {
        return new EntranceQueueModel(entityRadius) { Capacity = queueCapacity };
    }
}
