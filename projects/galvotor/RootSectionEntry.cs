using galvotor.Library.ConfigItems.Config;

/// <summary>
/// Pairs a root config item container's id with its settings section. Plain holder: no
/// validation, and both values stay null until set.
/// </summary>
internal sealed class RootSectionEntry {
   private string _containerId;
   private ISortable _section;

   public string GetContainerId() {
      return _containerId;
   }

   public void SetContainerId(string containerId) {
      _containerId = containerId;
   }

   public ISortable GetSection() {
      return _section;
   }

   public void SetSection(ISortable section) {
      _section = section;
   }
}
