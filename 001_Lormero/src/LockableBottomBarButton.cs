/*
 * Bottom bar button that shows a locked look (padlock overlay, tinted icon) or an unlocked look
 * (no padlock, white icon) and can toggle a glow object. Awake wires clicks on the padlock to
 * raise OnPadlockClick.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LockableBottomBarButton : BaseBottomBarButton
{
    public event Action OnPadlockClick;

    [SerializeField]
    private ButtonBehaviourUI padlock = null;
    [SerializeField]
    private GameObject glow = null;
    [SerializeField]
    private Image icon = null;
    [SerializeField]
    private Color lockedColor;

    public bool GlowEnabled
    {
        get => glow.activeSelf;
        set => glow.SetActive(value);
    }

    protected override void Awake()
    {
        base.Awake();
        padlock.onClick.AddListener(RaiseOnPadlockClick);
    }

    public void SetLockedState()
    {
        padlock.SetActive(true);
        icon.color = lockedColor;
    }

    public void SetUnlockedState()
    {
        padlock.SetActive(false);
        icon.color = Color.white;
    }

    /// <summary>
    /// The null-conditional call lets the padlock be clicked when no one is subscribed.
    /// </summary>
    private void RaiseOnPadlockClick() => OnPadlockClick?.Invoke();
}
