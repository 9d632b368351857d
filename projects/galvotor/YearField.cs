// Year will be a year 2000+ (Since the DateTime type only goes to the year 9999
internal class YearField : CronField
{
    public YearField(string expression) : base()
    {
        // The allowed range is 2000 to 9999, so parsed years stay within it.
        Initialize(expression, 2000, 9999);
    }
}
