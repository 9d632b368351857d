namespace galvotor.Library.DataProviders.Base
{
    /// <summary>
    /// A column in a fixed-width text layout, located by line, start position and length.
    /// </summary>
    public class DataProviderFixedLenghtColumn : DataProviderColumn , IDataProviderFixedLengthColumn
    {
        #region IDataProviderFixedLengthColumn Members

        private int _lineNumber;

        /// <summary>
        /// line number on which this column is placed
        /// </summary>
        public int LineNumber
        {
            set { _lineNumber = value; }
            get { return _lineNumber; }
        }

        /// <summary>
        /// Nothing in this class checks the start position or length against the line length.
        /// </summary>
        private int _startPosition;

        /// <summary>
        /// start position of the column relative to the line
        /// </summary>
        public int StartPosition
        {
            set { _startPosition = value; }
            get { return _startPosition; }
        }

        private int _length;

        /// <summary>
        /// length of the column
        /// </summary>
        public int Length
        {
            set { _length = value; }
            get { return _length; }
        }

        #endregion
    }
}
