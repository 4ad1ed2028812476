/*
 * Subscribes OnClick to the serialized button in Awake. OnClick has an empty body, so clicks do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lormero.Ads.Core.Tests
{
    public class AdTestSuiteButton : MonoBehaviour
    {
        [SerializeField] Button button;


        void Awake()
        {
            button.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
        }
    }
}
