/// <summary>
/// Days of the week are numbered 0 to 6.
/// </summary>
internal class DayOfWeekField : CronField
{
    public DayOfWeekField(string expression)
    {
        Initialize(expression, 0, 6); // With the range 0-6 being 0=Sunday, 1=Monday, 2=Tuesday...6=Saturday
    }
}
