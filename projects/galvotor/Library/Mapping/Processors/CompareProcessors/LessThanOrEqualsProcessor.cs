
/*
 * Tests whether the first of two values is less than or equal to the second, with the operator
 * bound at runtime. The two definitions passed to the base constructor set both counts to two.
 */
namespace galvotor.Library.Mapping.Processors.CompareProcessors
{
    public class LessThanOrEqualsProcessor : BaseProcessor
    {
        public LessThanOrEqualsProcessor()
            :
            base(new ProcessorParameterDefinition[] {
                new ProcessorParameterDefinition() {
                    Name="param1",
                    Description="The first parameter." },
                new ProcessorParameterDefinition() {
                    Name="param2",
                    Description="The second parameter." }
            })
        {
        }

        public override object Execute()
        {
            dynamic p1 = ParameterValues[0];
            dynamic p2 = ParameterValues[1];

            // Bound at runtime: int 3 and double 3.0 give true. Two strings throw
            // RuntimeBinderException because strings have no <= operator.
            return p1 <= p2;
        }
    }
}
