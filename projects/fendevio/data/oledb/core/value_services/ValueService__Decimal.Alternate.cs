/*
 * Sizes Decimal parameter values as NUMERIC. Unlike most value services, it works out precision
 * and scale from the digits of the value itself, while the text lengths are a fixed worst case.
 * DBG__DecimalValue splits the value into whole and fraction parts. Precision and scale then clamp
 * those digit counts to the NUMERIC limits held in DBStruct__DB_NUMERIC__. The ANSI and bind-info
 * text members reuse the Unicode one.
 */
using System;
using System.Diagnostics;
using fendevio.lib.oledb;
using fendevio.lib.structure;
using fendevio.data.oledb.core.bind_services;

namespace fendevio.data.oledb.core.value_services
{
    sealed class ValueService__Decimal : ValueService
    {
        private const ErrSourceID c_ErrSrcID = ErrSourceID.ValueService__Decimal;

        public static readonly ValueService__Decimal Instance = new ValueService__Decimal();

        private ValueService__Decimal() : base( DataType_OleDbTypeDescrs.sm_NUMERIC
                                              , BindService_ParamIn__Decimal.Instance
                                              )
        {
        }

        /// <summary>
        /// The param size and the binary length are both the NUMERIC struct size from
        /// DBStructProps.
        /// </summary>
        public override Int32 GetParamValueSize(object value)                           { DBG__CheckValue(value); return DBStructProps.SizeOf__NUMERIC; }

        /// <summary>
        /// This method is not marked Conditional, so it runs in release builds too. It casts to
        /// Decimal, which throws InvalidCastException for any other boxed type, and counts the
        /// digits in the two parts.
        /// </summary>
        private void DBG__DecimalValue(   object value,
                                 out Int32 out_TotalDigitsNum,
                                 out Int32 out_DigitsRightAfterDecimalPointNum)
        {
            // format to string
            Struct__WholeAndFractionParts AsWholeAndFractionParts = DecimalUtils.From_Decimal.GetDecimalParts((Decimal)value);
            // Total digits are the lengths of both parts added together; for example, parts of
            // length 3 and 2 give 5.
            out_TotalDigitsNum             = AsWholeAndFractionParts.WholeNumberPart.Length + AsWholeAndFractionParts.FractionPart.Length;
            out_DigitsRightAfterDecimalPointNum = AsWholeAndFractionParts.FractionPart.Length;
        }

        public override Byte GetParamValuePrecision(object value)
        {
            Int32 TotalDigitsNum, DigitsRightAfterDecimalPointNum;
            DBG__DecimalValue(value, out TotalDigitsNum, out DigitsRightAfterDecimalPointNum);

            // These asserts check that the Decimal and NUMERIC precision limits agree; they run
            // only in debug builds.
            UInt32 Decimal__PreciseMaxPrecision = DecimalUtils.GetMaxPrecision();
            UInt32 Numeric__MaxPrecision        = DBStruct__DB_NUMERIC__.MaxPrecision;
            Debug.Assert(Decimal__PreciseMaxPrecision == Numeric__MaxPrecision);

            Int32 Numeric__MaxPrecision__I4 = Convert.ToInt32( Numeric__MaxPrecision );

            Debug.Assert(TotalDigitsNum <= Numeric__MaxPrecision__I4);
            // A digit count above the NUMERIC maximum is clamped to that maximum; otherwise the
            // count itself is returned, so parts of 3 and 2 digits give precision 5.
            return  (TotalDigitsNum > Numeric__MaxPrecision__I4)
                        ?   Convert.ToByte(Numeric__MaxPrecision)
                        :   Convert.ToByte(TotalDigitsNum);
        }

        public override Byte GetParamValueScale(object value)
        {
            Int32 TotalDigitsNum, DigitsRightAfterDecimalPointNum;
            DBG__DecimalValue(value, out TotalDigitsNum, out DigitsRightAfterDecimalPointNum);

            UInt32 Decimal__PreciseMaxScale = DecimalUtils.GetMaxScale();
            UInt32 Numeric__MaxScale        = DBStruct__DB_NUMERIC__.MaxScale;
            Debug.Assert(Decimal__PreciseMaxScale == Numeric__MaxScale);

            Int32 Numeric__MaxScale__I4 = Convert.ToInt32( Numeric__MaxScale );

            Debug.Assert(DigitsRightAfterDecimalPointNum <= Numeric__MaxScale__I4);
            // Scale is the fraction length, clamped the same way, so the 3-and-2 example gives
            // scale 2.
            return  (DigitsRightAfterDecimalPointNum > Numeric__MaxScale__I4)
                        ?   Convert.ToByte(Numeric__MaxScale)
                        :   Convert.ToByte(DigitsRightAfterDecimalPointNum);
        }

        public override Int32 GetUnicodeTextPresentationLength(Object value)
        {
            Int32 TotalDigitsNum, DigitsRightAfterDecimalPointNum;
            DBG__DecimalValue(value, out TotalDigitsNum, out DigitsRightAfterDecimalPointNum);

            // This length ignores the value: it reserves one place for a sign and one for the dot,
            // plus the NUMERIC maximum precision and scale. Every Decimal therefore gets the same
            // text size.
            Int32 MaxLength = Convert.ToInt32(
                                1   // reserve 1 space for negative sign
                            +   1   // reserve 1 space for a dot (".")
                            +   DBStruct__DB_NUMERIC__.MaxPrecision
                            +   DBStruct__DB_NUMERIC__.MaxScale);

            return MaxLength;
        }

        /// <summary>
        /// The ANSI length is taken directly from the Unicode one.
        /// </summary>
        public override Int32 GetAnsiTextPresentationLength(Object value)
        {
            return GetUnicodeTextPresentationLength(value);
        }
        public override Int32 GetBinaryPresentationLength(Object value)                 { DBG__CheckValue(value); return DBStructProps.SizeOf__NUMERIC; }
        
        /// <summary>
        /// The bind-info text lengths take the Int32 results above and convert them with
        /// CChecked.CUIntPtr.
        /// </summary>
        public override UIntPtr ParamBindInfo__GetUnicodeTextPresentationLength(Object value)
        {
            Int32 AsI4 = GetUnicodeTextPresentationLength(value);
            UIntPtr asUint = CChecked.CUIntPtr(AsI4);
            return asUint;
        }
        public override UIntPtr ParamBindInfo__GetAnsiTextPresentationLength(Object value)
        {
            Int32 AsI4 = GetAnsiTextPresentationLength(value);
            UIntPtr asUint = CChecked.CUIntPtr(AsI4);
            return asUint;
        }
        public override UIntPtr ParamBindInfo__GetBinaryPresentationLength(Object value)
        {
            return (UIntPtr)(UInt32)DBStructProps.SizeOf__NUMERIC;
        }

        [Conditional("DEBUG")]
        static void DBG__CheckValue(object value)    
        {
            Debug.Assert(value != null);
            Debug.Assert(value is Decimal);
        }
    }
}
