using System;

namespace galvotor.Library.DataProviders.OData
{
    /// <summary>
    /// Walks a result page by page: Next moves to the next row and, when the current page is used
    /// up, asks for the next one (skip, take) through the page callback. A page shorter than asked
    /// for (SetPageSize) is the last one; a top of 0 means no limit on the number of rows.
    /// </summary>
    public class Pager
    {
        private readonly int _pageSize;
        private readonly int _top;
        private readonly Action<int, int?> _takePage;
        private int _nextSkip;
        private int _rowsInPage;
        private int _rowsTaken;
        private bool _started;
        private bool _lastPage;
        private int _index;

        public Pager(int skip, int pageSize, int top, Action<int, int?> takePage)
        {
            _nextSkip = skip;
            _pageSize = pageSize;
            _top = top;
            _takePage = takePage;
        }

        /// <summary>The position of the current row in the current page; int.MaxValue when there are no more rows.</summary>
        public int Index => _index;

        public void Next()
        {
            if (_started && _index + 1 < _rowsInPage)
            {
                _index++;
                return;
            }

            var take = _pageSize;
            if (_top > 0)
                take = Math.Min(take, _top - _rowsTaken);
            if ((_started && _lastPage) || take <= 0)
            {
                _index = int.MaxValue;
                return;
            }

            _started = true;
            _rowsInPage = take;
            _takePage(_nextSkip, take);
            _nextSkip += take;
            _rowsTaken += _rowsInPage;
            _index = 0;
        }

        /// <summary>Called by the page callback when the page came back shorter than asked for.</summary>
        public void SetPageSize(int rows)
        {
            _rowsInPage = rows;
            _lastPage = true;
        }
    }
}
