/*
 * View that shows an earnable item, reporting animation end and close.
 */
using System;
using UnityEngine;

public interface IEarnedItemView
{
    event Action OnAnimationComplete;
    event Action OnClose;
    bool CanClose { get; set; }
    void Show(IEarnableItem earnable);
}
