using System;

/// <summary>
/// The cached picture of the signed-in social user, kept in LocalSocialUserCache.
/// </summary>
[Serializable]
public class SocialUserPicture
{
}
