/*
 * Tests whether the text of the first value begins with the text of the second, passing both
 * parameter definitions to the base constructor.
 */
using System;
using galvotor.Library.Language.Objects.Attributes;

namespace galvotor.Library.Mapping.Processors.StringProcessors
{
    [LanguageDisplayName("STARTSWITH")]
    public class StartsWithProcessor : BaseProcessor
    {
        public StartsWithProcessor()
            : base(new ProcessorParameterDefinition[] 
                    { new ProcessorParameterDefinition{ Name="value", Description="The string to process."}
                    , new ProcessorParameterDefinition{ Name="toCompare", Description="The item to compare with."}
                    })
        { 
        }


        public override object Execute()
        {
            // If either value is null, the result is false rather than null; the check uses the
            // culture-sensitive String.StartsWith(string) overload.
            if (this.ParameterValues[0] != null && this.ParameterValues[1] != null)
                return this.ParameterValues[0].ToString().StartsWith(this.ParameterValues[1].ToString());
            else
                return false;
        }
    }
}
