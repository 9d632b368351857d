/*
 * Record of one token: source position, kind, operator entry (null unless an operator) and text.
 */
using System;

internal sealed class Token
{
    internal int Position;
    internal TokenType Type;
    internal OperatorType OperatorType;
    internal string TokenStr;


    internal Token(int pos, TokenType type, OperatorType op, string str)
    {
        this.Position = pos;
        this.Type = type;
        this.OperatorType = op;
        this.TokenStr = str;
    }
}
