/*
 * Entrance queue line that switches between open and closed indicators, keeping exactly one
 * active. It also exposes a pivot for placing a timer.
 */
using UnityEngine;

public class MapEntranceQueueView : BaseParticleLineView
{
    public Transform TimerPivot => timerPivot;

    [SerializeField] private GameObject queueClosedIndicator;
    [SerializeField] private GameObject queueOpenIndicator;
    [SerializeField] private Transform timerPivot;

    public void SetAsOpen()
    {
        queueOpenIndicator.SetActive(true);
        queueClosedIndicator.SetActive(false);
    }

    public void SetAsClosed()
    {
        queueOpenIndicator.SetActive(false);
        queueClosedIndicator.SetActive(true);
    }
}
