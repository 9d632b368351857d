using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.Converters
{
    /// <summary>
    /// A converter class between Base10 and other number systems.
    /// </summary>
    public class Base10Converter
    {
        private readonly Dictionary<char, int> _DigitsKeyValues;
        private readonly Dictionary<int, char> _DigitsValuesKey;
        private readonly int _DigitsCount;

        /// <param name="digits">digits of the number system, sorted by value. ("0123456789ABCDEF" for Hex</param>
        /// <param name="shouldSupportRoundTripping">if enabled the empty string is also supported for <see cref="StringToBase10(string)"/> and <see cref="Base10ToString(long)"/></param>
        public Base10Converter(string digits, bool shouldSupportRoundTripping = false) : this(digits.ToCharArray(), shouldSupportRoundTripping) { }

        /// <param name="digits">digits of the number system, sorted by value. {'0','1','2','3','4','5','6','7','8','9','A','B','C','D','E','F'} for Hex</param>
        /// <param name="shouldSupportRoundTripping">if enabled the empty string is also supported for <see cref="StringToBase10(string)"/> and <see cref="Base10ToString(long)"/></param>
        public Base10Converter(IEnumerable<char> digits, bool shouldSupportRoundTripping = false)
        {
            if (digits == null)
            {
                throw new ArgumentNullException("The digit-collection is not allowed to be null");
            }
            else
            {
                if (digits.Count() == 0)
                {
                    throw new ArgumentException("The digit-collection must not be empty", "digits");
                }
                else
                {
                    if (!digits.Distinct().SequenceEqual(digits))
                    {
                        throw new ArgumentException("The digit-collection must not contain any duplicates", "digits");
                    }
                    else
                    {
                        if (shouldSupportRoundTripping)
                        {
                            digits = new char[1] { '\0' }.Concat(digits);
                        }
                        this._DigitsKeyValues = digits.Select((c, i) => new { digit = c, value = i }).ToDictionary(a => a.digit, a => a.value);
                        this._DigitsCount = this._DigitsKeyValues.Count;
                        this._DigitsValuesKey = this._DigitsKeyValues.ToDictionary(kv => kv.Value, kv => kv.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a number in Base 10 from a valid string in the defined number system.
        /// </summary>
        /// <param name="number">the number as string</param>
        /// <returns>the number as int64 (long)</returns>
        public long StringToBase10(string number)
        {
            return number.Select((c, i) => this._DigitsKeyValues[c] * (long)Math.Pow(this._DigitsCount, number.Length - 1 - i))
                .Sum();
        }

        /// <summary>
        /// Gets a string from a number in Base 10 in the defined number system.
        /// </summary>
        /// <param name="number">the number as int 64 (long)</param>
        /// <returns>the number as string</returns>
        public string Base10ToString(long number)
        {
            if (number < 0)
            {
                throw new ArgumentOutOfRangeException("number", "The parameter number must not be negative.");
            }
            else
            {
                string t_ = string.Empty;
                if (number == 0 && _DigitsValuesKey[0] == '\0')
                {
                    return t_;
                }

                do
                {
                    long remainder;
                    number = Math.DivRem(number, _DigitsCount, out remainder);
                    char digit;
                    if (!_DigitsValuesKey.TryGetValue((int)remainder, out digit) || digit == '\0')
                    {
                        throw new ArgumentException("The number can not be represented by the digits defined", "number");
                    }
                    else
                    {
                        t_ = digit + t_;
                    }
                } while (number > 0);
                return t_;
            }
        }
    }
}
