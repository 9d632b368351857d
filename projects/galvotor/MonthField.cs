/// <summary>
/// Cron field over 1 to 12, where a lone "0" throws because it is below the minimum.
/// </summary>
internal class MonthField : CronField
{
    public MonthField(string expression)
    {
        Initialize(expression, 1, 12);
    }
}
