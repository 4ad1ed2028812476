/*
 * Holds the serialized queue length that its paired QueueView reads.
 */
using ReadOnlyGameConfiguration;
using UnityEngine;

[ExecuteAlways]
[RequireComponent(typeof(QueueView))]
public class QueueViewDatabaseWatcher : MonoBehaviour
{
    public float Length => length;

    [SerializeField][Label] private float length;
}
