/*
 * IAP bundle model listing its bundled products and their total hard currency value. It raises an
 * event carrying itself when its content updates.
 */
using System;
using System.Collections.Generic;

public interface IProductBundleIAPModel : IIAPProductModel {
    event Action<IProductBundleIAPModel> OnContentUpdated;

    IReadOnlyList<BundledProductModel> Products { get; }
    int TotalHardCurrencyValue { get; }
}
