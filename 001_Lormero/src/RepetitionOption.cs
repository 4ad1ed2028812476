/// <summary>
/// Two repetition modes, Default (0) and Bundle (1); the default value is Default.
/// </summary>
public enum RepetitionOption
{
	Default,
	Bundle
}
