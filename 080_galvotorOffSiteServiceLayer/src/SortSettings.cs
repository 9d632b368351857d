using galvotor.Library.ConfigItems.Config;

/// <summary>
/// Plain holder: no validation, and both values stay null until set.
/// </summary>
internal sealed class SortSettings {
   private string _sortKey;
   private ISortable _sorter;

   public string GetSortKey() {
      return _sortKey;
   }

   public void SetSortKey(string sortKey) {
      _sortKey = sortKey;
   }

   public ISortable GetSorter() {
      return _sorter;
   }

   public void SetSorter(ISortable sorter) {
      _sorter = sorter;
   }
}
