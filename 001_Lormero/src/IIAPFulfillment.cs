/// <summary>
/// Grants a purchase reward.
/// </summary>
public interface IIAPFulfillment
{
    void GrantReward();
}
