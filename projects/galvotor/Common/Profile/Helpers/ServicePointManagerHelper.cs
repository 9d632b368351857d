using System.Net;
using System.Net.Security;
using galvotor.Common.Profile.Tools;

namespace galvotor.Common.Profile.Helpers
{
    /// <summary>
    /// This is a workaround for https://docs.microsoft.com/en-us/dotnet/framework/network-programming/certificate-validation?redirectedfrom=MSDN
    /// (which says this shouldn't be done anymore, but may obey the policy, so hopefully we don't have to go with sockets now)
    /// https://docs.microsoft.com/en-us/dotnet/api/system.net.servicepointmanager.getservicepoint?view=netframework-4.7.2
    /// 
    /// Note: It sounds risky (everyone could use this object to override us and sniff our communications),
    /// however, it currently didn't seem to work to just create a sub-class of ServicerPoint and override
    /// the relevant methods.
    /// </summary>
    public static class ServicePointManagerHelper
    {
        public static void DisableCertificateCheckIfNecessary(IConnectionWithCertificateCheck source)
        {
            if (source.ShouldCertificateCheckBeDisabled)
            {
                DisableCertificateCheck();
            }
        }

        /// <summary>
        /// Tests the same flag as the disable path, so additions and removals stay paired only if
        /// the flag is unchanged between both calls.
        /// </summary>
        public static void EnableCertificateCheckIfNecessary(IConnectionWithCertificateCheck source)
        {
            if (source.ShouldCertificateCheckBeDisabled)
            {
                EnableCertificateCheck();
            }
        }
        public static void DisableCertificateCheck()
        {
            // The callback is process-wide and multicast: each call appends another copy, so two
            // calls need two removals. With several handlers attached, only the last one's result
            // decides.
            ServicePointManager.ServerCertificateValidationCallback += CertificateHandlingMethodWithoutChecking;
        }
        public static void EnableCertificateCheck()
        {
            // Removes one copy per call. With none attached, this does nothing.
            ServicePointManager.ServerCertificateValidationCallback -= CertificateHandlingMethodWithoutChecking;
        }
        
        /// <summary>
        /// Accepts every certificate without checking anything.
        /// </summary>
        public static bool CertificateHandlingMethodWithoutChecking(object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return true;
        }
    }
}
