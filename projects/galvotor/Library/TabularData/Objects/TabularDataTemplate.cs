using galvotor.Library.Mapping;
using System.Collections.Generic;

namespace galvotor.Library.TabularData.Objects
{
    /// <summary>
    /// Describes a document in the rows: a row for which StartPredicate gives true starts one, a
    /// row for which EndPredicate gives true ends it (without EndPredicate the document is its
    /// start row). DataFieldExpressions compute its fields; Path is where they are written below
    /// the parent object (empty: the object itself).
    /// </summary>
    public class TabularDataTemplate
    {
        private List<DataFieldExpression> dataFieldExpressions = new List<DataFieldExpression>();
        private List<FixedLengthColumnDefinition> fixedLengthColumnDefinitions = new List<FixedLengthColumnDefinition>();

        public MappingObject StartPredicate { get; set; }

        public MappingObject EndPredicate { get; set; }

        public string Path { get; set; }

        public List<DataFieldExpression> DataFieldExpressions
        {
            get => dataFieldExpressions;
            set => dataFieldExpressions = value ?? new List<DataFieldExpression>();
        }

        public List<FixedLengthColumnDefinition> FixedLengthColumnDefinitions
        {
            get => fixedLengthColumnDefinitions;
            set => fixedLengthColumnDefinitions = value ?? new List<FixedLengthColumnDefinition>();
        }
    }
}
