/*
 * Lists IAP product models, looks one up by id, and exposes the least value product.
 */
using System.Collections.Generic;

public interface IIAPProductManagerModel
{
    IReadOnlyList<IIAPProductModel> IAPModels { get; }
    HardCurrencyIAPModel LeastValueProduct { get; }
    IIAPProductModel GetById(string id);
}
