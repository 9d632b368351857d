/*
 * Makes plural and singular forms of English names with simple suffix rules, for the expression
 * translation extension.
 */
using System;

internal sealed class ExpressionTypeCheckExtension : IExpressionTranslationExtension
{
    public ExpressionTypeCheckExtension()
    {
    }

    /// <summary>
    /// Names ending in s stay unchanged, a final y becomes ies (Category becomes Categories), and
    /// any other name gets s.
    /// </summary>
    public string Pluralize(string name)
    {
        if (name.EndsWith("s", StringComparison.InvariantCultureIgnoreCase))
        {
            return name;
        }

        if (name.EndsWith("y", StringComparison.InvariantCultureIgnoreCase))
        {
            return name.Substring(0, name.Length - 1) + "ies";
        }

        return name + "s";
    }

    /// <summary>
    /// Reverses Pluralize: ies becomes y, and a final s is dropped.
    /// </summary>
    public string Singularize(string name)
    {
        if (name.EndsWith("ies", StringComparison.InvariantCultureIgnoreCase))
        {
            return name.Substring(0, name.Length - 3) + "y";
        }

        if (name.EndsWith("s", StringComparison.InvariantCultureIgnoreCase))
        {
            return name.Substring(0, name.Length - 1);
        }

        return name;
    }
}
