/*
 * Reports whether two parameter values differ by negating CompareHelper.AreEqual. The two
 * definitions are built on first access into a static list shared by all instances. The counts are
 * overridden to exactly two, because the default base constructor leaves them at zero.
 */
using galvotor.Library.Mapping.Helpers;
using System.Collections.Generic;

namespace galvotor.Library.Mapping.Processors.CompareProcessors
{
    public class NotEqualsProcessor : BaseProcessor
    {
        private static List<ProcessorParameterDefinition> _processorParameterDefinitions;

        public NotEqualsProcessor()
        {
        }

        public override List<ProcessorParameterDefinition> ProcessorParameterDefinitions
        {
            get
            {
                // Built only once; every later read from any instance returns this same list.
                if (_processorParameterDefinitions == null)
                {
                    _processorParameterDefinitions = new List<ProcessorParameterDefinition>();

                    ProcessorParameterDefinition pPD;

                    // Param1
                    pPD = new ProcessorParameterDefinition();
                    pPD.Name = "param1";
                    pPD.Description = "The first parameter.";
                    _processorParameterDefinitions.Add(pPD);

                    // Param2
                    pPD = new ProcessorParameterDefinition();
                    pPD.Name = "param2";
                    pPD.Description = "The second parameter.";
                    _processorParameterDefinitions.Add(pPD);
                }

                return _processorParameterDefinitions;
            }
        }

        /// <summary>
        /// Exactly two inputs; index 0 maps to param1 and index 1 to param2.
        /// </summary>
        public override int MaxAmountOfParameters => 2;

        public override int MinAmountOfParameters => 2;

        public override object Execute()
        {
            // Gives the opposite of EqualsProcessor for the same pair. Both values are read
            // eagerly, so ParameterValues must hold at least two entries.
            return !CompareHelper.AreEqual(ParameterValues[0], ParameterValues[1]);
        }
    }
}
