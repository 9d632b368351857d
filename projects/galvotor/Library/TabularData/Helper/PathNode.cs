namespace galvotor.Library.TabularData.Helper
{
    /// <summary>
    /// One step of a property path: a property name, marked when it is a list ("Lines[]").
    /// </summary>
    public class PathNode
    {
        public PathNode(string name, bool isList)
        {
            Name = name;
            IsList = isList;
        }

        public string Name { get; }

        public bool IsList { get; }

        /// <summary>
        /// The property name of the step.
        /// </summary>
        public string GetString()
        {
            return Name;
        }
    }
}
