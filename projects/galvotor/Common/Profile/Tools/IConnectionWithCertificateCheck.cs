/*
 * Exposes a single read-only flag telling whether certificate checking should be disabled for a
 * connection.
 */
using galvotor.Common.Profile.Helpers;

namespace galvotor.Common.Profile.Tools
{
  public interface IConnectionWithCertificateCheck
  {
    bool ShouldCertificateCheckBeDisabled { get; }
  }
}
