// Stands in for TextMesh Pro: TMP_Text, TextMeshProUGUI, TMP_FontAsset, TMP_Settings (text and settings are held, nothing is drawn).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
        [SerializeField] private List<TMP_FontAsset> m_FallbackFontAssetTable = new List<TMP_FontAsset>();

        public List<TMP_FontAsset> fallbackFontAssetTable { get => this.m_FallbackFontAssetTable; set => this.m_FallbackFontAssetTable = value; }
    }

    // Read from Resources/"TMP Settings" as TextMesh Pro does; without that asset, blank settings with a blank default font.
    public class TMP_Settings : ScriptableObject
    {
        private static TMP_Settings instance;

        [SerializeField] private TMP_FontAsset m_defaultFontAsset;

        private static TMP_Settings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<TMP_Settings>("TMP Settings");
                }
                if (instance == null)
                {
                    instance = CreateInstance<TMP_Settings>();
                    instance.name = "TMP Settings";
                }
                if (instance.m_defaultFontAsset == null)
                {
                    instance.m_defaultFontAsset = CreateInstance<TMP_FontAsset>();
                    instance.m_defaultFontAsset.name = "Default Font";
                }
                return instance;
            }
        }

        public static TMP_FontAsset defaultFontAsset => Instance.m_defaultFontAsset;
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private Material m_fontMaterial;
        [SerializeField] private int m_maxVisibleCharacters = 99999;

        /// <summary>
        /// Setting text here only stores the string; TextMesh Pro also marks the text dirty, so its
        /// mesh and layout are rebuilt.
        /// </summary>
        public virtual string text { get => this.m_text; set => this.m_text = value; }
        /// <summary>
        /// This is a plain field here; TextMesh Pro's getter hands back an instance material it
        /// creates from the shared one.
        /// </summary>
        public virtual Material fontMaterial { get => this.m_fontMaterial; set => this.m_fontMaterial = value; }
        public int maxVisibleCharacters { get => this.m_maxVisibleCharacters; set => this.m_maxVisibleCharacters = value; }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
