/*
 * Caches a social user's name and picture in Unity-serialized fields. Clear sets the picture to
 * null and the name to empty.
 */
using JetBrains.Annotations;
using Newtonsoft.Json;
using UnityEngine;
using Application = UnityEngine.Application;

[System.Serializable]
public class LocalSocialUserCache
{
    [SerializeField] private SocialUserPicture picture = default;
    [SerializeField] private string name = default;

    public SocialUserPicture Picture { get => picture; set { picture = value; } }
    public string Name { get => name; set { name = value; } }

    public void Clear()
    {
        Picture = null;
        Name = "";
    }
}
