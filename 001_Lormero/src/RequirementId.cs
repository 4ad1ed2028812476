/// <summary>
/// Two requirement kinds: city built (0) and stadium built (1).
/// </summary>
public enum RequirementId
{
	CityBuiltRequirement,
	StadiumBuiltRequirement
}
