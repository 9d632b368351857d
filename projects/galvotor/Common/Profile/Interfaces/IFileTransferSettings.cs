namespace galvotor.Common.Profile.Interfaces
{
  /// <summary>
  /// Marks the profile objects that FileTransferHelper can send files with; the helper picks the
  /// transfer by the object's type.
  /// </summary>
  public interface IFileTransferSettings
  {
  }
}
