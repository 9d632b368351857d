internal class SecondField : CronField
{
    public SecondField(string expression)
    {
        // Seconds are numbered 0 to 59.
        Initialize(expression, 0, 59);
    }
}
