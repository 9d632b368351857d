using galvotor.Common.Scheduling.Cron.galvotor.Common.Scheduling.CronFunctions;
using System;
using System.Collections.Generic;

/// <summary>
/// Base for every field: validates an expression against the subclass's range and expands it into
/// Values.
/// </summary>
internal abstract class CronField : ICronEntry
{
    protected CronField()
    {

    }

    private List<int> _values;
    public List<int> Values
    {
        get
        {
            return _values;
        }
        private set
        {
            _values = value;
        }
    }

    private string _expression;
    public string Expression
    {
        get
        {
            return _expression;
        }
        private set
        {
            _expression = value;
        }
    }

    private int _minValue;
    public int MinValue
    {
        get
        {
            return _minValue;
        }
        private set
        {
            _minValue = value;
        }
    }

    private int _maxValue;
    public int MaxValue
    {
        get
        {
            return _maxValue;
        }
        private set
        {
            _maxValue = value;
        }
    }

    /// <summary>
    /// Returned by Next when no listed value is at or above the requested minimum.
    /// </summary>
    public static int NoValue = -1;

    public int First
    {
        get
        {
            // Values are kept in ascending order, so this is the smallest value.
            return Values[0];
        }
    }

    public int Next(int minValue)
    {
        // Scans in ascending order, so the result is the smallest value at or above
        // minValue.
        foreach (int value in Values)
            if (value >= minValue)
                return value;
        return NoValue;
    }
    
    protected void Initialize(string expression, int minValue, int maxValue)
    {
        // Rejecting null or empty here means parse can call IndexOf on Expression without a null
        // check.
        if (string.IsNullOrEmpty(expression))
            throw new CronEntryException("Cron entry expression is null or empty");
        Expression = expression;
        // The range must be set before parse, because every item is checked against MinValue and
        // MaxValue.
        MinValue = minValue;
        MaxValue = maxValue;
        parse();
    }

    private void parse()
    {
        // A new list is created on every parse, so values are never carried over from an earlier
        // expression.
        Values = new List<int>();
        // * Any time
        // x-y All times from x to y
        // x/y Each y minutes after an occurance of x
        // x,y A list or range of values
        // x A specific value
        if (Expression.IndexOf(",") == -1)
        {
            // Single or range value
            parseItem(Expression);
            // An expression without a comma is treated as one item and is not trimmed.
            return;
        }
        // Multiple values (comma separated)
        foreach (string item in Expression.Split(','))
            parseItem(item.Trim());
        Values.Sort();
    }

    private void parseItem(string item)
    {
        if (string.IsNullOrEmpty(item))
            throw new CronEntryException("Cron entry item is null or empty");
        // * or Mixed / or - values return full range
        int minValue = MinValue;
        int maxValue = MaxValue;
        // A step of -1 means no step was given, and addMultipliers then uses 1.
        int step = -1;
        // Check for "/" first since those should return full
        if (item.IndexOf("/") != -1)
        {
            var split = item.Split('/');
            // Only the text before the first '/' is kept as the base item. Anything after a second
            // '/' is ignored.
            item = split[0];
            // There should be a character in front of the "/"
            if (string.IsNullOrEmpty(item))
                throw new CronEntryException("Cron entry item is null or empty");
            // And there should be a number in behind the "/"
            if (!int.TryParse(split[1], out step))
                throw new CronEntryException("Cannot parse cron item: " + item);
            // Validate
            if (step < 1)
                throw new CronEntryException("Cron step item must be greater than 0");
        }
        // If the item is * then this will be full for unspecified values
        if (item[0] == '*' && item.Length == 1)
        {
            addMultipliers(minValue, maxValue, step);
            return;
        }
        // Check for a "-" value
        if (item.IndexOf("-") != -1)
        {
            // Only the first two parts of the split are read. A missing bound fails TryParse.
            var split = item.Split('-');
            // This will be a range X-Y
            if (!int.TryParse(split[0], out minValue))
                throw new CronEntryException("Cannot parse cron item: " + item);
            if (minValue < MinValue)
                throw new CronEntryException("Cron minValue item must be greater than min value");
            if (!int.TryParse(split[1], out maxValue))
                throw new CronEntryException("Cannot parse cron item: " + item);
            if (maxValue > MaxValue)
                throw new CronEntryException("Cron maxValue item must be less than max value");
            if (minValue > maxValue)
                throw new CronEntryException("Cron minValue item must be less than maxValue value");
            // "1-10/3" gives 1, 4, 7 and 10, and the step also applies inside a range.
            addMultipliers(minValue, maxValue, step);
            return;
        }
        // If we get to this point it should just be a number
        if (!int.TryParse(item, out minValue))
            throw new CronEntryException("Cannot parse cron item: " + item);
        if (minValue < MinValue)
            throw new CronEntryException("Cron item must be greater than min value");
        // If we didn't get a step then add it and we're done.
        if (step == -1)
        {
            // A single value becomes a one-element range.
            maxValue = minValue;
            if (maxValue > MaxValue)
                throw new CronEntryException("Cron item must be less than max value");
            addMultipliers(minValue, maxValue, step);
            return;
        }
        // A number with a step runs up to the field maximum. In a 0-59 field, "10/20" gives 10, 30
        // and 50.
        maxValue = MaxValue;
        addMultipliers(minValue, maxValue, step);
    }

    private void addMultipliers(int minValue, int maxValue, int step)
    {
        if (step == -1)
            step = 1;
        // The Contains check leaves out duplicates when items overlap, so "1-3,2" gives 1, 2 and
        // 3.
        for (int i = minValue; i <= maxValue; i += step)
            if (!Values.Contains(i))
                Values.Add(i);
    }
}
