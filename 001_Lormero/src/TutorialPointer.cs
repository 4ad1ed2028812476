/*
 * Base tutorial pointer whose Show and Hide set its object active or inactive.
 */
using Zaldetro.MonoBehaviour;
using UnityEngine;

public abstract class TutorialPointer : UnityEngine.MonoBehaviour
{
    public void Show()
    {
        this.SetActive(true);
    }

    public void Hide()
    {
        this.SetActive(false);
    }
}
