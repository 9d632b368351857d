/*
 * Choices for evaluating a date: none, from a fixed date, or from the previous year.
 */
namespace galvotor.Plugins.Base.Enums
{
	public enum DateEvaluationMethodEnum
	{
		None,
		SinceFixedDate,
		SincePreviousYearStartingJanuary1st
	}
}
