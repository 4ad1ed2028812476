/*
 * Serialized pair linking one workstation id to its fullscreen colour set, exposed read-only.
 */
using UnityEngine;

[System.Serializable]
public class AttractionColorDatabaseEntry
{
    [SerializeField]
    private WorkstationId id;
    [SerializeField]
    private FullscreenUIColors color;

    public WorkstationId Id => id;
    public FullscreenUIColors Color => color;
}
