/*
 * A bottom bar button type that adds nothing to LockableBottomBarButton.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class OpenProductionMultiplierButton : LockableBottomBarButton
{
}
