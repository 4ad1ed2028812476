/*
 * Time unit flags; All is ~1, every bit except None's.
 */
using System;

[Flags]
public enum TimeFormatterUnit
{
	None = 1,
	Seconds = 2,
	Minutes = 4,
	Hours = 8,
	Days = 16,
	All = ~None
}
