namespace galvotor.Library.TabularData.Objects
{
    /// <summary>
    /// Where a column lies in a fixed-length text record.
    /// </summary>
    public class FixedLengthColumnDefinition
    {
        public int Ordinal { get; set; }

        public int LineNumber { get; set; }

        public int StartPosition { get; set; }

        public int Length { get; set; }
    }
}
