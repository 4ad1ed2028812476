/*
 * Forwards Unity's LateUpdate as one shared event so that each WorldSpaceAnchor can reposition
 * after regular Update work.
 */
using System;
using Lormero.Utils;
using UnityEngine;

public class WorldSpaceAnchorManager : SingletonMonoBehaviour<WorldSpaceAnchorManager>
{
    public event Action OnLateUpdate;

    private void LateUpdate()
    {
        OnLateUpdate?.Invoke();
    }
}
