namespace galvotor.Library.Language
{
    /// <summary>
    /// Texts shared by many expressions and processors, resolved through the language provider.
    /// </summary>
    public enum StandardExpressionIdentifierEnum
    {
        ValueOrSubcollection,
        ValueOrSubcollection_Description,
        NotValidExpression
    }
}
