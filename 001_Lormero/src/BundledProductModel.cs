/// <summary>
/// Wraps one reward, tagged Product when it carries a ProductReward and Currency otherwise.
/// </summary>
public class BundledProductModel
{
	public readonly BundledProductType Type;
	public readonly GenericRewardData Reward;

	public BundledProductModel(GenericRewardData data)
	{
		if (data.ProductReward != null)
		{
			Reward = data;
			Type = BundledProductType.Product;
			return;
		}

		Reward = data;
		Type = BundledProductType.Currency;
	}
}
