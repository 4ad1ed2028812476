/// <summary>
/// Three validation outcomes; Success is 0, so an unset status reads as Success.
/// </summary>
public enum ReceiptValidationStatus
{
	Success,
	Fail,
	PossibleHack
}
