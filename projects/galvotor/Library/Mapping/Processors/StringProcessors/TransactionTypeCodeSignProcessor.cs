/*
 * Builds a transaction type code with a suffix chosen from the signs of two amounts. Execute
 * passes the three parameter values to ExecuteFunction in the order that
 * ProcessorParameterDefinitions lists them. ExecuteFunction treats null amounts as zero. Its
 * chained tests pair a positive, zero or negative fee amount with I, D or DI, and the sign of the
 * amount excluding VAT adds +, nothing or -. The parameter definition list is built lazily in a
 * static field that all instances share.
 */
using System;
using System.Collections.Generic;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [LanguageDisplayName("Transaction type code sign processor")]
    [LanguageDescription("This processor enhances a transaction type code with indicators based on amount fields")]
    public class TransactionTypeCodeSignProcessor : BaseProcessor
    {
        public TransactionTypeCodeSignProcessor() : base()
        {

        }

        /// <summary>
        /// Together with MaxAmountOfParameters, this fixes the count at exactly three, one for each
        /// entry in ProcessorParameterDefinitions.
        /// </summary>
        public override int MinAmountOfParameters
        {
            get
            {
                return 3;
            }
        }

        public override int MaxAmountOfParameters
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Built once on first access and then shared by every instance of this processor.
        /// </summary>
        private static List<ProcessorParameterDefinition> _parameterDefinitions;
        public override List<ProcessorParameterDefinition> ProcessorParameterDefinitions
        {
            get
            {
                if (_parameterDefinitions == null)
                {
                    // The order of the three Add calls must match the indices Execute reads: the
                    // code first, then the fee amount, then the amount excluding VAT. Reordering
                    // them would change which value each index receives.
                    _parameterDefinitions = new List<ProcessorParameterDefinition>();
                    ProcessorParameterDefinition transactionTypeCodeParameter = new ProcessorParameterDefinition();
                    transactionTypeCodeParameter.Name = "Transaction type code";
                    transactionTypeCodeParameter.Description = "The code to enhance";
                    _parameterDefinitions.Add(transactionTypeCodeParameter);

                    ProcessorParameterDefinition fullFeeAmountParameter = new ProcessorParameterDefinition();
                    fullFeeAmountParameter.Name = "Amount 100 percent fee";
                    fullFeeAmountParameter.Description = "A value indicating the amount has 100 percent fee money";
                    _parameterDefinitions.Add(fullFeeAmountParameter);

                    ProcessorParameterDefinition amountExcludingVatParameter = new ProcessorParameterDefinition();
                    amountExcludingVatParameter.Name = "Amount excluding 19 percent VAT";
                    amountExcludingVatParameter.Description = "A value indication amount excluding 19 percent VAT";
                    _parameterDefinitions.Add(amountExcludingVatParameter);
                }

                return _parameterDefinitions;
            }
        }

        /// <summary>
        /// Min and Max are both 3, so ParameterValues always holds the code at index 0, the fee
        /// amount at 1 and the amount excluding VAT at 2.
        /// </summary>
        public override object Execute()
        {
            return ExecuteFunction(this.ParameterValues[0], this.ParameterValues[1], this.ParameterValues[2]);
        }

        /// <summary>
        /// The amounts are dynamic, so each comparison with a decimal is bound at runtime, and a
        /// value that cannot be compared with a decimal throws there.
        /// </summary>
        private string ExecuteFunction(dynamic transactionTypeCode, dynamic amount100PercentFee, dynamic amountExcluding19PercentVAT)
        {
            string letter = String.Empty;
            decimal zeroValue = 0M;
            // These bounds are the tolerance for the difference tests on amounts with the same
            // sign, so a difference smaller than 0.005 in magnitude counts as equal.
            decimal zeroThresholldPositiveValue = 0.005M;
            decimal zeroThresholldNegativeValue = -0.005M;

            // A null code gives a result that is only the suffix, such as "D".
            if (transactionTypeCode == null)
                transactionTypeCode = String.Empty;

            // A null amount becomes decimal zero, so it takes the "== zeroValue" branches below.
            // For example, code "AB" with both amounts null gives "ABD".
            if (amount100PercentFee == null)
                amount100PercentFee = zeroValue;

            if (amountExcluding19PercentVAT == null)
                amountExcluding19PercentVAT = zeroValue;

            // The order of the tests picks the suffix: the fee amount's sign chooses I, D or DI,
            // and the sign of the amount excluding VAT then adds +, nothing or -. When both
            // amounts are positive, all three difference tests give I+, so code "AB" with 10 and
            // 8.40 gives "ABI+". With -3 and -2, the difference is -1, which is below -0.005, so
            // the result is "ABDI-". A fee of 0 with a VAT amount of -5 gives "ABD-".
            if (amount100PercentFee > zeroValue && amountExcluding19PercentVAT > zeroValue && (amount100PercentFee - amountExcluding19PercentVAT) < zeroThresholldNegativeValue) { letter = "I+"; }
            else if (amount100PercentFee > zeroValue && amountExcluding19PercentVAT > zeroValue && Math.Abs(amount100PercentFee - amountExcluding19PercentVAT) < zeroThresholldPositiveValue) { letter = "I+"; }
            else if (amount100PercentFee > zeroValue && amountExcluding19PercentVAT > zeroValue && Math.Abs(amount100PercentFee - amountExcluding19PercentVAT) >= zeroThresholldPositiveValue) { letter = "I+"; }
            else if (amount100PercentFee > zeroValue && amountExcluding19PercentVAT == zeroValue) { letter = "I"; }
            else if (amount100PercentFee > zeroValue && amountExcluding19PercentVAT < zeroValue) { letter = "I-"; }
            else if (amount100PercentFee == zeroValue && amountExcluding19PercentVAT > zeroValue) { letter = "D+"; }
            else if (amount100PercentFee == zeroValue && amountExcluding19PercentVAT == zeroValue) { letter = "D"; }
            else if (amount100PercentFee == zeroValue && amountExcluding19PercentVAT < zeroValue) { letter = "D-"; }
            else if (amount100PercentFee < zeroValue && amountExcluding19PercentVAT < zeroValue && (amount100PercentFee - amountExcluding19PercentVAT) > zeroThresholldPositiveValue) { letter = "DI-"; }
            else if (amount100PercentFee < zeroValue && amountExcluding19PercentVAT < zeroValue && Math.Abs(amount100PercentFee - amountExcluding19PercentVAT) < zeroThresholldPositiveValue) { letter = "DI-"; }
            else if (amount100PercentFee < zeroValue && amountExcluding19PercentVAT < zeroValue && (amount100PercentFee - amountExcluding19PercentVAT) < zeroThresholldNegativeValue) { letter = "DI-"; }
            else if (amount100PercentFee < zeroValue && amountExcluding19PercentVAT == zeroValue) { letter = "DI"; }
            else if (amount100PercentFee < zeroValue && amountExcluding19PercentVAT > zeroValue) { letter = "DI+"; }

            // If no branch matched, letter stays empty and the code is returned unchanged.
            return string.Format("{0}{1}", transactionTypeCode, letter);

        }


    }
}
