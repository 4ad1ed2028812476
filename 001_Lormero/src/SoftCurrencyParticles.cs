/// <summary>
/// A UIParticles subtype with no members of its own.
/// </summary>
public class SoftCurrencyParticles : UIParticles
{
}
