/*
 * A purchase card for one bundle. It holds the title, value and price labels, and it raises
 * OnClick with the stored product ID when the button's delayed click fires. SetProducts hides all
 * static and dynamic content, then chooses one content. It uses a preset prefab whose BundleId
 * equals ProductId, else static content whose ViewCount equals the product count, else the dynamic
 * list. A preset also copies the label texts, so SetId and the three label setters should run
 * before SetProducts.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class BundleIAPUIView : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI title;
    [SerializeField]
    private TextMeshProUGUI valueTag;
    [SerializeField]
    private TextMeshProUGUI priceTag;
    [SerializeField]
    private ButtonBehaviourUI button;
    [SerializeField]
    private DynamicBundleUIContent dynamicContent;
    [SerializeField]
    private StaticBundleUIContent[] staticContent;
    [SerializeField]
    private PresetBundleUIContent[] presetBundles;
    [SerializeField]
    private Transform presetParent;
    [SerializeField]
    private Transform defaultParent;

    /// <summary>
    /// The preset is instantiated at most once. After that, this instance is returned whenever any
    /// preset matches, whichever one it is.
    /// </summary>
    private BaseBundledUIContent activePreset;

    public event System.Action<string> OnClick;
    public string ProductId { get; private set; }

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    private void RaiseOnClick()
    {
        OnClick(ProductId);
    }

    public void SetId(string id)
    {
        ProductId = id;
    }

    public void SetTitle(string title)
    {
        this.title.text = title;
    }

    public void SetValueTag(string value)
    {
        valueTag.text = value;
    }

    public void SetPriceTag(string price)
    {
        priceTag.text = price;
    }

    public void SetProducts(IReadOnlyList<BundledProductModel> products)
    {
        staticContent.ForEach(x => x.SetActive(false));
        dynamicContent.SetActive(false);

        var content = GetContent(products);

        content.SetProducts(products);

        // A preset draws its own title, price and value tag, so the default layout is hidden and
        // the current label texts are handed over.
        if (content is PresetBundleUIContent preset)
        {
            defaultParent.SetActive(false);

            preset.SetTitle(title.text);
            preset.SetPrice(priceTag.text);
            preset.SetValueTag(valueTag.text);
        }

        content.SetActive(true);
    }

    private BaseBundledUIContent GetContent(IReadOnlyList<BundledProductModel> products)
    {
        if (presetBundles.Length > 0)
        {
            var preset = presetBundles.FirstOrDefault(x => x.BundleId == ProductId);
            if (preset != null)
            {
                if (activePreset == null)
                {
                    activePreset = Instantiate(preset, presetParent);
                }

                return activePreset;
            }
        }

        // Static layouts are matched by exact row count. With three products, only a static
        // content with ViewCount 3 is chosen.
        var staticContent = this.staticContent.FirstOrDefault(x => x.ViewCount == products.Count);
        if (staticContent != null)
        {
            return staticContent;
        }

        return dynamicContent;
    }
}
