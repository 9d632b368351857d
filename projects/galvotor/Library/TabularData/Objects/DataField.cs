namespace galvotor.Library.TabularData.Objects
{
    /// <summary>
    /// A value computed for a document and the property path it is written to.
    /// </summary>
    public class DataField
    {
        public string Path { get; set; }

        public object Value { get; set; }
    }
}
