/*
 * World-space label showing a generator's latest reward; Dispose destroys its object.
 */
using System;
using TMPro;
using UnityEngine;

[RequireComponent(typeof(WorldSpaceUI))]
public class TimedGeneratorUIView : MonoBehaviour, IDisposable
{
    [SerializeField] private TextMeshProUGUI rewardText;

    /// <summary>
    /// Each reward replaces the previous text.
    /// </summary>
    public void OnRewarded(AbsoluteCurrency reward) => rewardText.text = reward.ToEmojiString();

    public void Dispose()
    {
        Destroy(gameObject);
    }
}
