/*
 * Asset holding camera positions; lookup returns the first entry with a matching id and throws if
 * none matches.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class CameraPositionDatabase : ScriptableObject
{
    [SerializeField] private CameraPosition[] entries;

    public CameraPosition GetByInterestPoint(InterestPoint id)
    {
        return entries.First(x => x.Id == id);
    }
}
