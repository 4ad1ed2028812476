/// <summary>
/// Creates a fulfiller for a product id.
/// </summary>
public interface IIAPFulfillmentFactory
{
    IIAPFulfillment CreateFulfiller(string productId);
}
