/*
 * Interactable component that only stores its interactable flag.
 */
using UnityEngine;

public class PrestigeUnlockableElementUI : MonoBehaviour, IInteractable
{
    public bool Interactable { get; set; }
}
