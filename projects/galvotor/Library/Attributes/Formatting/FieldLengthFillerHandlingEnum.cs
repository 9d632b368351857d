/*
 * Declares four enums of options for formatting a field: length filling, truncation, where filler
 * goes and which side truncation cuts.
 */
namespace galvotor.Library.Attributes.Formatting
{
	public enum FieldLengthFillerHandlingEnum
	{
		Fill
	}

    public enum FieldTruncateHandlingEnum
	{
		None,
		WithoutIndicator,
		WithIndicator,
		Full
	}

	public enum FillerPositionHandlingEnum
	{
		Before,
		After,
		Around
	}

	public enum TruncatePositionEnum
	{
		Left,
		Right
	}
}
