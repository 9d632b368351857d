/*
 * Splits expression text into a flat list of tokens in one pass of a character state machine, then
 * hands those tokens to a parser through an index cursor. Tokenize tracks the current token kind
 * and where it starts. It emits literal, number, string and boolean tokens directly and passes
 * each run of operator characters to EvaluateVariable, which splits the run into the longest
 * operators found in OperatorType.OperatorLookup. The first "$" operator divides the stream:
 * tokens before it form a separate lookup tokenizer, and only later tokens stay in the main one.
 * Current, Next, Check and EvaluateParentheses then move the shared Index, and EvaluateParentheses
 * cuts a bracketed group out as its own tokenizer.
 */
using galvotor.Library.Expressions;
using System;
using System.Collections.Generic;
using System.Text;


internal sealed class ExpressionTokenizer
{
    /// <summary>
    /// Source text that token positions refer to; it is passed on to every tokenizer split off from
    /// this one.
    /// </summary>
    internal string Expression;
    internal List<Token> Tokens;
    /// <summary>
    /// Cursor into Tokens. It may equal Tokens.Count, which means past the end, and the readers
    /// then return null.
    /// </summary>
    internal int Index;

    /// <summary>
    /// Instances come only from Tokenize and EvaluateParentheses; the cursor starts at the first
    /// token.
    /// </summary>
    private ExpressionTokenizer(string Expression, List<Token> Tokens)
    {
        this.Expression = Expression;
        this.Tokens = Tokens;
        this.Index = 0;
    }

    /// <summary>
    /// Scans expression once and returns the main token stream. LookupTokenizer receives the tokens
    /// that came before the first "$" operator, or null when there was no such operator or nothing
    /// came before it.
    /// </summary>
    internal static ExpressionTokenizer Tokenize(string expression, out ExpressionTokenizer LookupTokenizer)
    {
        char c;
        // i marks where the current token starts; ii is the scan position.
        int i, ii;
        TokenType tokenType;
        List<Token> Tokens = new List<Token>();
        List<Token> LookupTokens = null;
        // Quote character that opened the current string, so a string opened with ' ends only at '
        // and one opened with " ends only at ".
        char q;

        i = 0;
        tokenType = TokenType.Default;
        // Set while scanning a 0x number: a-f then count as digits, and the text is parsed in base
        // 16.
        bool IsNumberExponent = false;
        // Set right after an exponent letter so that one following + or - is kept as the exponent
        // sign; any digit clears it.
        bool dotBehindNumber = false;
        // Set for @-prefixed strings: backslashes are kept as written and a doubled quote stands
        // for one quote.
        bool IsStringLiteral = false;
        q = '\"';

        // Collects the decoded characters of a string literal; a fresh builder replaces it after
        // each string token.
        StringBuilder TokenBuilder = new StringBuilder();

        for (ii = 0; ii < expression.Length; ii++)
        {
            c = expression[ii];
            // One-character lookahead, '\0' past the end, which matches none of the two-character
            // tests below.
            char c2 = ii + 1 < expression.Length ? expression[ii + 1] : '\0';

            switch (tokenType)
            {
                case TokenType.Default:
                    // Whitespace and control characters (everything at or below space) between
                    // tokens are skipped.
                    if (c <= ' ')
                    {
                        continue;
                    }

                    // Every token begins here, so i records the position of the token this
                    // character starts.
                    i = ii;

                    if (c == '/' && c2 == '/')
                    {
                        // Single Line Comment
                        ii++;
                        tokenType = TokenType.CommentSingleLine;
                        continue;
                    }
                    else if (c == '/' && c2 == '*')
                    {
                        // Multi Line Comment
                        ii++;
                        tokenType = TokenType.CommentMultiLine;
                        continue;
                    }
                    else if (c == '@')
                    {
                        // '@' starts a string only when a quote follows. Otherwise it falls
                        // through and, being no digit, dot or letter, starts an operator run at
                        // the end of this case.
                        if (c2 == '\"' || c2 == '\'')
                        {
                            // Escaped String Start
                            ii++;
                            q = c2;
                            tokenType = TokenType.StringLiteral;
                            IsStringLiteral = true;
                            continue;
                        }
                    }
                    else if (c == '\"' || c == '\'')
                    {
                        // String Start
                        q = c;
                        tokenType = TokenType.StringLiteral;
                        continue;
                    }
                    else if (c == '0')
                    {
                        // A '0' without x falls through to the decimal test below. For 0x, i stays
                        // on the '0', so the token text keeps the 0x prefix, which
                        // Convert.ToUInt64 with base 16 accepts.
                        if (c2 == 'x' || c2 == 'X')
                        {
                            // Hex Number Start
                            ii++;
                            tokenType = TokenType.NumberLiteral;
                            IsNumberExponent = true;
                            continue;
                        }
                    }

                    if (c >= '0' && c <= '9')
                    {
                        // Number Start
                        tokenType = TokenType.NumberLiteral;
                        continue;
                    }
                    else if (c == '.')
                    {
                        // A dot followed by a digit starts a fraction such as .5; any other dot is
                        // operator text.
                        if (c2 >= '0' && c2 <= '9')
                        {
                            tokenType = TokenType.NumberLiteralDot;
                            continue;
                        }
                        else
                        {
                            tokenType = TokenType.Operator;
                            continue;
                        }
                    }
                    else if (c == '_' || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                    {
                        tokenType = TokenType.Literal;
                        continue;
                    }

                    // Any other character begins an operator run; how far the run reaches is
                    // decided in the Operator state.
                    tokenType = TokenType.Operator;
                    continue;
                case TokenType.CommentSingleLine:
                    // The newline that ends the comment is consumed as well, which is harmless
                    // because it would be skipped as whitespace anyway.
                    if (c != '\n')
                    {
                        continue;
                    }

                    tokenType = TokenType.Default;
                    continue;
                case TokenType.CommentMultiLine:
                    if (c != '*' || c2 != '/')
                    {
                        continue;
                    }

                    ii++;
                    tokenType = TokenType.Default;
                    continue;
                case TokenType.StringLiteral:
                    // Backslash escapes apply only to non-@ strings. ii++ consumes the escape
                    // letter; for example \n appends a newline, and an unlisted escape such as \\
                    // or \" appends the escaped character itself.
                    if (!IsStringLiteral && c == '\\')
                    {
                        // Escape Character Inside Normal String
                        ii++;

                        switch (c2)
                        {
                            case '0':
                                TokenBuilder.Append('\x00');
                                break;
                            case 'n':
                                TokenBuilder.Append('\n');
                                break;
                            case 't':
                                TokenBuilder.Append('\t');
                                break;
                            case 'r':
                                TokenBuilder.Append('\r');
                                break;
                            case 'a':
                                TokenBuilder.Append('\a');
                                break;
                            case 'b':
                                TokenBuilder.Append('\b');
                                break;
                            case 'v':
                                TokenBuilder.Append('\v');
                                break;
                            case 'f':
                                TokenBuilder.Append('\f');
                                break;
                            case 'U':
                            case 'u':
                            case 'x':
                                int count;
                                // Counts up to 8 hex digits after \U and up to 4 otherwise,
                                // stopping at the first non-hex character or at the end of the
                                // text.
                                for (count = 0; count < (c2 == 'U' ? 8 : 4); count++)
                                {
                                    c = (ii + count + 1 < expression.Length) ? expression[ii + count + 1] : '\x00';

                                    if (c == '\x00' || !((c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f')))
                                    {
                                        // End Of String - Valid Hex Token Not Found
                                        break;
                                    }
                                }

                                if (count == 0 || (c2 == 'u' && count < 4) || (c2 == 'U' && count < 8))
                                {
                                    throw new ExprException("Unrecognized escape sequence \\" + c2.ToString() + "...");
                                }
                                else
                                {
                                    TokenBuilder.Append((char)Convert.ToInt16("0x" + expression.Substring(ii + 1, count), 16));
                                    // Skips the digits just decoded, so the scan resumes after the
                                    // escape.
                                    ii += count;
                                    break;
                                }
                            default:
                                TokenBuilder.Append(c2);
                                break;
                        }

                        continue;
                    }
                    else if (IsStringLiteral && c == q && c2 == q)
                    {
                        // Tokenize Escaped Double Quote
                        TokenBuilder.Append(c);
                        ii++;
                        continue;
                    }
                    else if (c == q)
                    {
                        // The position is that of the opening quote, or of the '@' when the string
                        // started from the Default state; the text is the decoded content without
                        // quotes.
                        Tokens.Add(new Token(i, TokenType.StringLiteral, null, TokenBuilder.ToString()));
                        TokenBuilder = new StringBuilder();
                        tokenType = TokenType.Default;
                        IsStringLiteral = false;
                        continue;
                    }

                    TokenBuilder.Append(c);

                    continue;

                case TokenType.NumberLiteral:
                    // Inside 0x numbers a-f count as digits, so the e/E exponent test below never
                    // sees them there.
                    if ((c >= '0' && c <= '9') || (IsNumberExponent && ((c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))))
                    {
                        continue;
                    }
                    else if (c == '.' && !IsNumberExponent)
                    {
                        tokenType = TokenType.NumberLiteralDot;
                        continue;
                    }
                    else if (c == 'e' || c == 'E')
                    {
                        if (!IsNumberExponent)
                        {
                            tokenType = TokenType.NumberLiteralDot;
                            dotBehindNumber = true;
                            continue;
                        }
                    }

                    // The number ends at c. Hex text is converted to its decimal string here, so
                    // 0xFF becomes "255"; decimal text is kept as written.
                    string strVal = IsNumberExponent ? Convert.ToUInt64(expression.Substring(i, ii - i), 16).ToString() : expression.Substring(i, ii - i);
                    if (c <= ' ')
                    {
                        Tokens.Add(new Token(i, tokenType, null, strVal));
                        tokenType = TokenType.Default;
                    }
                    else if (c == '/' && c2 == '/')
                    {
                        Tokens.Add(new Token(i, tokenType, null, strVal));
                        tokenType = TokenType.CommentSingleLine;
                        ii++;
                    }
                    else if (c == '/' && c2 == '*')
                    {
                        Tokens.Add(new Token(i, tokenType, null, strVal));
                        tokenType = TokenType.CommentMultiLine;
                        ii++;
                    }
                    else if ((c == 'U' || c == 'u'))
                    {
                        if (c2 == 'L' || c2 == 'l')
                        {
                            Tokens.Add(new Token(i, TokenType.NumberLiteralUL, null, strVal));
                            tokenType = TokenType.Default;
                            ii++;
                        }
                        else
                        {
                            Tokens.Add(new Token(i, TokenType.NumberLiteralU, null, strVal));
                            tokenType = TokenType.Default;
                        }
                    }
                    else if ((c == 'L' || c == 'l'))
                    {
                        if (c2 == 'U' || c2 == 'u')
                        {
                            Tokens.Add(new Token(i, TokenType.NumberLiteralUL, null, strVal));
                            tokenType = TokenType.Default;
                            ii++;
                        }
                        else
                        {
                            Tokens.Add(new Token(i, TokenType.NumberLiteralL, null, strVal));
                            tokenType = TokenType.Default;
                        }
                    }
                    else if (!IsNumberExponent && (c == 'f' || c == 'F'))
                    {
                        Tokens.Add(new Token(i, TokenType.NumberLiteralF, null, expression.Substring(i, ii - i)));
                        tokenType = TokenType.Default;
                    }
                    else if (!IsNumberExponent && (c == 'd' || c == 'D'))
                    {
                        Tokens.Add(new Token(i, TokenType.NumberLiteralD, null, expression.Substring(i, ii - i)));
                        tokenType = TokenType.Default;
                    }
                    else if (!IsNumberExponent && (c == 'm' || c == 'M'))
                    {
                        Tokens.Add(new Token(i, TokenType.NumberLiteralM, null, expression.Substring(i, ii - i)));
                        tokenType = TokenType.Default;
                    }
                    else if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_')
                    {
                        Tokens.Add(new Token(i, tokenType, null, strVal));
                        i = ii;
                        tokenType = TokenType.Literal;
                    }
                    else
                    {
                        // Any other character ends the number and starts an operator run at
                        // itself; in 3+4, the '+' begins the next token.
                        Tokens.Add(new Token(i, tokenType, null, strVal));
                        i = ii;
                        tokenType = TokenType.Operator;
                    }

                    // Reset on every exit from the number so the next number starts as decimal.
                    IsNumberExponent = false;
                    break;
                case TokenType.NumberLiteralDot:
                    // Digits extend the fraction or exponent and clear dotBehindNumber, so a sign
                    // is allowed only directly after e/E.
                    if (c >= '0' && c <= '9')
                    {
                        dotBehindNumber = false;
                        continue;
                    }
                    else if ((c == '+' || c == '-') && dotBehindNumber)
                    {
                        dotBehindNumber = false;
                        continue;
                    }
                    else
                    {
                        if (c <= ' ')
                        {
                            Tokens.Add(new Token(i, tokenType, null, expression.Substring(i, ii - i)));
                            tokenType = TokenType.Default;
                        }
                        else if (c == '/' && c2 == '/')
                        {
                            Tokens.Add(new Token(i, tokenType, null, expression.Substring(i, ii - i)));
                            tokenType = TokenType.CommentSingleLine;
                            ii++;
                        }
                        else if (c == '/' && c2 == '*')
                        {
                            Tokens.Add(new Token(i, tokenType, null, expression.Substring(i, ii - i)));
                            tokenType = TokenType.CommentMultiLine;
                            ii++;
                        }
                        else if ((c == 'e' || c == 'E') && expression.IndexOfAny(new[] { 'e', 'E' }, i, ii - i) < 0)
                        {
                            // Exponent after a decimal fraction, e.g. "1.5e10"; one sign may follow.
                            dotBehindNumber = true;
                            continue;
                        }
                        else if (c == 'f' || c == 'F')
                        {
                            Tokens.Add(new Token(i, TokenType.NumberLiteralF, null, expression.Substring(i, ii - i)));
                            tokenType = TokenType.Default;
                        }
                        else if (c == 'd' || c == 'D')
                        {
                            Tokens.Add(new Token(i, TokenType.NumberLiteralD, null, expression.Substring(i, ii - i)));
                            tokenType = TokenType.Default;
                        }
                        else if (c == 'm' || c == 'M')
                        {
                            Tokens.Add(new Token(i, TokenType.NumberLiteralM, null, expression.Substring(i, ii - i)));
                            tokenType = TokenType.Default;
                        }
                        else if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_')
                        {
                            Tokens.Add(new Token(i, tokenType, null, expression.Substring(i, ii - i)));
                            i = ii;
                            tokenType = TokenType.Literal;
                        }
                        else
                        {
                            Tokens.Add(new Token(i, tokenType, null, expression.Substring(i, ii - i)));
                            i = ii;
                            tokenType = TokenType.Operator;
                        }
                    }
                    // Cleared whenever the number ends so the next number starts with no sign
                    // pending.
                    dotBehindNumber = false;
                    break;
                case TokenType.Literal:
                    if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_')
                    {
                        continue;
                    }

                    string str = expression.Substring(i, ii - i);
                    // true and false become Boolean tokens, while null becomes a StringLiteral
                    // token whose TokenStr is null rather than empty.
                    if (str == "true" || str == "false")
                    {
                        Tokens.Add(new Token(i, TokenType.Boolean, null, str));
                    }
                    else if (str == "null")
                    {
                        Tokens.Add(new Token(i, TokenType.StringLiteral, null, null));
                    }
                    else if (str == "new" || str == "typeof" || str == "sizeof" || str == "checked" || str == "unchecked")
                    {
                        EvaluateVariable(i, str, ref Tokens, ref LookupTokens);
                    }
                    else
                    {
                        Tokens.Add(new Token(i, tokenType, null, str));
                    }

                    // The character that ended the identifier is not consumed: unless it is
                    // whitespace or a comment start, it begins an operator run at i = ii.
                    if (c <= ' ')
                    {
                        tokenType = TokenType.Default;
                    }
                    else if (c == '/' && c2 == '/')
                    {
                        tokenType = TokenType.CommentSingleLine;
                        ii++;
                    }
                    else if (c == '/' && c2 == '*')
                    {
                        tokenType = TokenType.CommentMultiLine;
                        ii++;
                    }
                    else
                    {
                        tokenType = TokenType.Operator;
                    }
                    i = ii;

                    break;
                case TokenType.Operator:
                    // An operator run grows until whitespace, a comment, or the start of a number,
                    // string or identifier; only then is the whole run split by EvaluateVariable.
                    if (c <= ' ')
                    {
                        EvaluateVariable(i, expression.Substring(i, ii - i), ref Tokens, ref LookupTokens);
                        tokenType = TokenType.Default;
                    }
                    else if (c == '/' && c2 == '/')
                    {
                        EvaluateVariable(i, expression.Substring(i, ii - i), ref Tokens, ref LookupTokens);
                        tokenType = TokenType.CommentSingleLine;
                        ii++;
                    }
                    else if (c == '/' && c2 == '*')
                    {
                        EvaluateVariable(i, expression.Substring(i, ii - i), ref Tokens, ref LookupTokens);
                        tokenType = TokenType.CommentMultiLine;
                        ii++;
                    }
                    else
                    {
                        // 0x inside an operator run starts a hex number: the run so far is flushed
                        // first, and ii++ skips the x.
                        if (c == '0')
                        {
                            if (c2 == 'x' || c2 == 'X')
                            {
                                EvaluateVariable(i, expression.Substring(i, ii - i), ref Tokens, ref LookupTokens);
                                i = ii;
                                IsNumberExponent = true;
                                tokenType = TokenType.NumberLiteral;
                                ii++;
                                continue;
                            }
                        }

                        if (c >= '0' && c <= '9')
                        {
                            EvaluateVariable(i, expression.Substring(i, ii - i), ref Tokens, ref LookupTokens);
                            i = ii;
                            tokenType = TokenType.NumberLiteral;
                        }
                        else if (c == '@')
                        {
                            if (c2 == '\"' || c2 == '\'')
                            {
                                // Escaped String Start
                                EvaluateVariable(i, expression.Substring(i, ii - i), ref Tokens, ref LookupTokens);
                                ii++;
                                i = ii;
                                tokenType = TokenType.StringLiteral;
                                q = c2;
                                IsStringLiteral = true;
                                continue;
                            }
                        }
                        else if (c == '\"' || c == '\'')
                        {
                            EvaluateVariable(i, expression.Substring(i, ii - i), ref Tokens, ref LookupTokens);
                            i = ii;
                            tokenType = TokenType.StringLiteral;
                            q = c;
                        }
                        else if (c == '.' && c2 >= '0' && c2 <= '9')
                        {
                            EvaluateVariable(i, expression.Substring(i, ii - i), ref Tokens, ref LookupTokens);
                            i = ii;

                            // After flushing, a dot followed by a digit is read as a fraction
                            // unless the last token is an operator whose Meaning is CLOSE. In
                            // (a).5, if ')' is such an operator, the tokens are ( a ) . 5.
                            if (Tokens.Count > 0 && Tokens[Tokens.Count-1].OperatorType != null && Tokens[Tokens.Count - 1].OperatorType.Meaning == OPERATOR_TYPE.CLOSE)
                            {
                                tokenType = TokenType.Operator;
                            }
                            else
                            {
                                tokenType = TokenType.NumberLiteralDot;
                            }
                        }
                        else if (c == '_' || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                        {
                            EvaluateVariable(i, expression.Substring(i, ii - i), ref Tokens, ref LookupTokens);
                            i = ii;
                            tokenType = TokenType.Literal;
                        }
                    }

                    break;
            }
        }

        if (tokenType == TokenType.CommentMultiLine || tokenType == TokenType.StringLiteral)
        {
            throw new ExprException("Unexpected end of Expression");
        }
        else if (tokenType != TokenType.Default && tokenType != TokenType.CommentSingleLine)
        {
            // The token still open is flushed here, because the loop emits a token only when a
            // following character ends it.
            if (tokenType == TokenType.Operator)
            {
                EvaluateVariable(i, expression.Substring(i, expression.Length - i), ref Tokens, ref LookupTokens);
            }
            else
            {
                string rest = expression.Substring(i, expression.Length - i);
                if (tokenType == TokenType.Literal && (rest == "true" || rest == "false"))
                {
                    Tokens.Add(new Token(i, TokenType.Boolean, null, rest));
                }
                else if (tokenType == TokenType.Literal && rest == "null")
                {
                    Tokens.Add(new Token(i, TokenType.StringLiteral, null, null));
                }
                else
                {
                    Tokens.Add(new Token(i, tokenType, null, tokenType == TokenType.NumberLiteral && IsNumberExponent ? Convert.ToUInt64(rest, 16).ToString() : rest));
                }
            }
        }

        // A "$" at the very start leaves an empty lookup list, which gives null here, the same as
        // having no "$".
        LookupTokenizer = (LookupTokens != null && LookupTokens.Count > 0 ? new ExpressionTokenizer(expression, LookupTokens) : null);
        return new ExpressionTokenizer(expression, Tokens);
    }

    /// <summary>
    /// start is the run's offset in the expression, so each operator token gets its own position.
    /// Both lists are passed by ref because a "$" operator replaces Tokens with a new list, and
    /// callers such as Tokenize go on using the replaced one.
    /// </summary>
    internal static void EvaluateVariable(int start, string str, ref List<Token> Tokens, ref List<Token> LookupTokens)
    {
        // Evaluate "str" as one or more operators, always taking the longest known operator first (ex. >=)
        // A rest of "str" that is no known operator is added as one unknown operator token

        int ii = 0;
        int len = str.Length;
        Token opToken = Tokens.Count > 0 ? Tokens[Tokens.Count - 1] : null;
        string op;
        OperatorType foundOp;

        // This Bool keeps track if the previous token leaves a statement open
        // true = no previous token or the previous operator was not a closing one
        // false = any other token
        bool statementOpen = opToken == null || (opToken.OperatorType != null && opToken.OperatorType.Meaning != OPERATOR_TYPE.CLOSE);

        // Each pass tries op = str[ii..ii+len]. On a miss len shrinks by one; on a hit ii jumps
        // past the match and len resets to the rest. If ">=" and "-" are both in the table, ">=-"
        // tries ">=-", then ">=", then "-", giving two tokens.
        while (len > 0)
        {
            op = str.Substring(ii, len);
            foundOp = null;
            // Where an operand is expected, an entry keyed with "(" appended is preferred, so the
            // same text can map to a different operator there, such as at the start of an
            // expression or after another operator.
            if (statementOpen && OperatorType.OperatorLookup.ContainsKey(op + "("))
            {
                foundOp = OperatorType.OperatorLookup[op + "("];
            }
            else if (OperatorType.OperatorLookup.ContainsKey(op))
            {
                foundOp = OperatorType.OperatorLookup[op];
            }

            if (foundOp != null)
            {
                // Add an operator token
                Token newToken = new Token(start + ii, TokenType.Operator, foundOp, op);

                // Only the first "$" splits the lists; any later "$" is stored as an ordinary
                // operator token.
                if (newToken.TokenStr == "$" && LookupTokens == null)
                {
                    // Move current tokens to LookupTokens - all following tokens are collected separately
                    LookupTokens = Tokens;
                    Tokens = new List<Token>();
                    opToken = null;
                }
                else
                {
                    // Add the operator token to the Tokens and save the operator as new last token added
                    Tokens.Add(newToken);
                    opToken = newToken;
                }

                // continue the loop with the rest of the string
                ii += len;
                len = str.Length - ii;

                // Only a CLOSE operator leaves the following text outside an operand position.
                statementOpen = !(foundOp.Meaning == OPERATOR_TYPE.CLOSE);
            }
            else
            {
                len--;
            }
        }

        // The loop ends with len at 0 either when str is used up (ii equals str.Length and nothing
        // is added) or when no prefix at ii matched. In the second case the whole remainder, even
        // parts that would match on their own, becomes one UNKNOWN token. An empty str adds
        // nothing.
        if (len == 0 && ii < str.Length)
        {
            // The rest of the string is no known operator

            Token newToken = new Token(start + ii, TokenType.Operator, new OperatorType(OPERATOR_TYPE.UNKNOWN, 0), str.Substring(ii));
            Tokens.Add(newToken);
        }
    }

    /// <summary>
    /// Token at the cursor, or null once Index has passed the last token.
    /// </summary>
    internal Token Current()
    {
        return this.Index < this.Tokens.Count ? this.Tokens[this.Index] : null;
    }

    internal string CurrentToken()
    {
        return this.Index < this.Tokens.Count ? this.Tokens[this.Index].TokenStr : null;
    }

    /// <summary>
    /// Moves the cursor one step but never beyond Tokens.Count and returns the token now under it.
    /// Called on the last token, it returns null and leaves Index at Count.
    /// </summary>
    internal Token Next()
    {
        // Returns the Next Token - if there is one
        if (this.Index < this.Tokens.Count)
        {
            this.Index += 1;
        }

        return this.Index >= this.Tokens.Count ? null : this.Tokens[this.Index];
    }

    /// <summary>
    /// Peeks next positions from the cursor without moving it. Negative values look back, any
    /// offset out of range gives null, and Check(0) equals Current().
    /// </summary>
    internal Token Check(int next)
    {
        return this.Index + next < 0 || this.Index + next >= this.Tokens.Count ? null : this.Tokens[this.Index + next];
    }

    internal string CheckToken(int next)
    {
        Token token = this.Check(next);
        return token?.TokenStr;
    }

    /// <summary>
    /// Expects the cursor on an opening operator token and returns a tokenizer over the tokens
    /// between it and its matching closer, leaving Index just past the closer. Only tokens with the
    /// same text as the opener raise the depth, so "(a[b)" closes at the ")". String and literal
    /// tokens with bracket text are ignored because their OperatorType is null. Throws when no
    /// closer is found.
    /// </summary>
    internal ExpressionTokenizer EvaluateParentheses()
    {
        Token openPar = this.Current();
        int ParOpen = 1;

        // Tokenize Paranthesis
        List<Token> ParTokens = new List<Token>();

        this.Index += 1;
        while (this.Index < Tokens.Count)
        {
            Token tok = this.Tokens[Index];

            if (tok.OperatorType != null)
            {
                if (openPar.TokenStr == tok.TokenStr)
                {
                    ParOpen++;
                }
                else if ((openPar.TokenStr == "[" && tok.TokenStr == "]") || (openPar.TokenStr == "(" && tok.TokenStr == ")") || (openPar.TokenStr == "{" && tok.TokenStr == "}") || (openPar.TokenStr == "<" && tok.TokenStr == ">"))
                {
                    ParOpen--;
                }
                else if (openPar.TokenStr == "<" && tok.TokenStr == ">>" && ParOpen >= 2)
                {
                    ParOpen -= 2;
                    ParTokens.Add(new Token(tok.Position, TokenType.Operator,
                        OperatorType.OperatorLookup[">"], ">"));
                    tok = new Token(tok.Position + 1, TokenType.Operator,
                        OperatorType.OperatorLookup[">"], ">");
                }

                // The closer that brings the depth to zero is not added to ParTokens.
                if (ParOpen == 0)
                {
                    break;
                }
            }

            ParTokens.Add(tok);
            this.Index++;
        }

        if (ParOpen != 0)
        {
            throw new ExprException("Parentheses (" + openPar.TokenStr + ") Unclosed ");
        }

        // Steps over the closing token so the caller continues after the group.
        this.Index += 1;
        return new ExpressionTokenizer(this.Expression, ParTokens);
    }
}
