/*
 * Holds one field of a CashWin record as raw bytes plus its type, and converts it to strings,
 * numbers and dates. GetString is the base, and the numeric and date getters decode its text.
 * Record-level values such as start, size and buffer come from the CashRecord passed to the
 * constructor. The encoding given there is used for string fields, while year and date fields
 * always decode as ASCII.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;

namespace galvotor.Library.DataProviders.CashWin.Objects
{
    public class CashField
    {
        CashRecord myRecord;
        Encoding encode;

        public CashField(ref CashRecord record, ref Encoding encoding)
        {
            myRecord = record;
            encode = encoding;
        }

        [XmlIgnore]
        public byte[] FieldNumberBytes { get; set; }

        [XmlIgnore]
        public byte[] FieldSizeBytes { get; set; }

        [XmlIgnore]
        public byte[] FieldValueBytes { get; set; }

        [XmlIgnore]
        public byte[] FillerEnd { get; set; }

        public int FieldNumber { get; set; }

        public int FieldSize { get; set; }

        public string FieldName { get; set; }

        public CashFieldTypeEnum FieldType { get; set; }

        public bool IsDBNull { get; set; }

        public string GetByteArrayHexString()
        {
            return CashWinDataReaderHelper.ByteArrayToString(FieldValueBytes);
        }

        public int GetInt()
        {
            if (FieldType == CashFieldTypeEnum.CashYear)
            {
                return GetYear(GetString());
            }

            return int.Parse(GetString());
        }

        /// <summary>
        /// The first character gives the decade and the second the year digit; a first character
        /// from 'A' up counts decades from 2000, and one below it from 1900. Example: "A2" gives
        /// 2002, "72" gives 1972 and "B5" gives 2015. Text shorter than two characters throws.
        /// </summary>
        private static int GetYear(string rv)
        { 
            var year = 0;
            var yearFirstDigit = rv.ToCharArray(0, 1)[0]; 

            if (yearFirstDigit >= '\x0041') 
            { 
                year = 2000 + ((yearFirstDigit - '\x0041') * 10); 
            }
            else 
            { 
                year = 1900 + ((yearFirstDigit - '\x0030') * 10); 
            }

            var yearSecondDigit = rv.ToCharArray(1, 1)[0]; 
            year += yearSecondDigit - '\x0030';
            return year;
        }

        /// <summary>
        /// Reads six characters as year code, month and day, so "700101" gives 1 January 1970. A
        /// month or day out of range throws from the DateTime constructor.
        /// </summary>
        public DateTime GetDateTime()
        {
            var strDate = GetString();
            var rvyear = GetYear(strDate);
            var rvmonth = int.Parse(strDate.Substring(2, 2));
            var rvday = int.Parse(strDate.Substring(4, 2));
            return new DateTime(rvyear, rvmonth, rvday);
        }

        /// <summary>
        /// Text from the first '~' on is dropped, and a blank value gives zero. A leading character
        /// above '9' is stripped, and the rest is divided by 100. Example: "-4830" gives -48.30.
        /// </summary>
        public decimal GetDecimal()
        {
            var rvstrvalue = GetString();
            string NumberStr = string.Empty;
            if (rvstrvalue.Contains("~"))
            {
                rvstrvalue = rvstrvalue.Split('~')[0];
            }

            if (string.IsNullOrWhiteSpace(rvstrvalue))
            {
                return decimal.Zero;
            }

            var firstCharacter = rvstrvalue.ToCharArray(0, 1)[0];

            if (firstCharacter > '9') // '9' = x39
            {
                if (firstCharacter == '~')
                {
                    NumberStr = NumberStr.Replace("~", string.Empty);
                }
                else
                {
                    NumberStr = rvstrvalue.Substring(1, rvstrvalue.Length - 1);
                }
            }
            else
            {
                NumberStr = rvstrvalue;
            }

            var exp = System.Math.Pow(10, 2);
            return decimal.Parse(NumberStr, CultureInfo.InvariantCulture) / (decimal)exp;
        }

        public string GetString()
        {
            switch (FieldType)
            {
                case CashFieldTypeEnum.CashHexString:
                    return "0x" + GetByteArrayHexString();
                case CashFieldTypeEnum.RecordBufferHexString:
                    return "0x" + CashWinDataReaderHelper.ByteArrayToString(myRecord.RecordBufferBytes);
                default:
                    // The hex types return above, so a null value becomes an empty string only for
                    // the decoded types.
                    if (this.FieldValueBytes == null)
                    {
                        return string.Empty;
                    }

                    switch (FieldType)
                    {
                        case CashFieldTypeEnum.CashString:
                            // Strings are not unicode but depend on the environment;
                            // they are often close to the ASCII table, but may be encoded
                            // using another character encoding, so the configured one is used.
                            return encode.GetString(this.FieldValueBytes);                        
                        case CashFieldTypeEnum.CashYear:
                            // #cashyear => e.g A2 AA AB (usually only the first or first two bytes are set)
                            return Encoding.ASCII.GetString(this.FieldValueBytes);
                        case CashFieldTypeEnum.CashDate:
                            return Encoding.ASCII.GetString(this.FieldValueBytes);
                        default:
                            return encode.GetString(this.FieldValueBytes);
                    }
            }
        }

        public long GetLong()
        {
            switch (this.FieldType)
            {
                case CashFieldTypeEnum.RecordStartLong:
                    // #RecordStart            
                    return this.myRecord.RecordStart;
                case CashFieldTypeEnum.RecordSizeLong:
                    // #RecordSize
                    return this.myRecord.RecordSize;
                case CashFieldTypeEnum.CashInteger:
                    // Undoes the division by 100 in GetDecimal, so "-4830" gives -48.30 and then
                    // -4830. Convert.ToInt32 throws OverflowException outside the Int32 range.
                    return Convert.ToInt32(GetDecimal() * (decimal)System.Math.Pow(10, 2));
                default:
                    // Any other field type gives 0.
                    return 0;
            }
        }
    }
}
