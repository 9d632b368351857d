/// <summary>
/// Cron field over 1 to 31, where "5,1" yields values sorted as 1, 5.
/// </summary>
internal class DayOfMonthField : CronField
{
    public DayOfMonthField(string expression)
    {
        Initialize(expression, 1, 31);
    }
    
}
