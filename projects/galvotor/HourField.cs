/// <summary>
/// Cron field over hours 0 to 23, where "9-17/4" expands to 9, 13, 17.
/// </summary>
internal class HourField : CronField
{
    public HourField(string expression)
    {
        Initialize(expression, 0, 23);
    }
}
