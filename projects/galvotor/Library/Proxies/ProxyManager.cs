/*
 * Reads and writes the proxy settings as a ProxySettings object stored in
 * GalvotorProxySettingsFile. The object is serialised to JSON and then encrypted by StringCipher
 * with a key taken from ResourceStrings. GetGalvotorProxySettings reads the whole file, decrypts
 * it and deserialises it. SaveGalvotorProxySettings first re-serialises the stored settings,
 * compares that text with the new JSON and writes only when they differ. EncryptSettings and
 * DecryptSettings use the same key, so text written by one can be read back by the other.
 */
namespace galvotor.Library.Proxies
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;

    using galvotor.Library.Converters;
    using galvotor.Library.Encryption;
    using galvotor.Library.OffSiteEnvironment;


    public static partial class ProxyManager
    {
        private static string lookupKey = ResourceStrings.an(1288630689);


        /// <summary>
        /// Returns the credentials of the current security context from CredentialCache, regardless
        /// of any stored settings.
        /// </summary>
        public static NetworkCredential GetNetworkCredentials()
        {
            return CredentialCache.DefaultNetworkCredentials;
        }

        public static IEnumerable<IWebProxy> GetProxies()
        {
            return GetAllProxies();
        }

        /// <summary>
        /// Item1 tells whether the settings file exists. Item2 holds the settings, or a new default
        /// ProxySettings when the file is missing or empty. Errors from reading, decrypting or
        /// deserialising are not caught here.
        /// </summary>
        public static Tuple<bool, ProxySettings> GetGalvotorProxySettings()
        {
            Tuple<bool, ProxySettings> result = new Tuple<bool, ProxySettings>(false, new ProxySettings());

            if (GalvotorFolders.GalvotorProxySettingsFile.Exists)
            {
                using (var streamReader = new StreamReader(GalvotorFolders.GalvotorProxySettingsFile.FullName))
                {
                    string text = streamReader.ReadToEnd();

                    if (!string.IsNullOrEmpty(text))
                    {
                        text = DecryptSettings(text);
                        result = new Tuple<bool, ProxySettings>(true, DeserializeProxySettings(text));
                    }
                    else
                    {
                        // An empty file still counts as found (true) but yields the defaults.
                        result = new Tuple<bool, ProxySettings>(true, new ProxySettings());
                    }
                }
            }

            return result;
        }

        public static bool SaveGalvotorProxySettings(ProxySettings source)
        {
            bool result = false;

            string storedText = null;
            try
            {
                storedText = SerializeProxySettings(GetGalvotorProxySettings().Item2);
            }
            catch (Exception)
            {
                // A stored file that cannot be read counts as different, so it is overwritten.
            }
            string newText = SerializeProxySettings(source);

            // Example: if source serialises to the same JSON as the stored file, newText equals
            // storedText, nothing is written and the method returns false.
            if (newText != storedText)
            {
                if (!string.IsNullOrEmpty(source.HostAndPort))
                {
                    // The Uri constructor throws for a value it cannot parse as an absolute URI.
                    // That happens before the file is opened, so a bad HostAndPort leaves the
                    // stored file unchanged; a null or empty value skips this check.
                    var uri = new Uri(source.HostAndPort);
                }

                // result is set before writing, but if opening or writing the file throws, the
                // exception leaves the method instead of returning true.
                result = true;
                // Passing false for append replaces the whole file, and WriteLine adds a line
                // break after the encrypted text.
                using (var streamWriter = new StreamWriter(GalvotorFolders.GalvotorProxySettingsFile.FullName, false))
                {
                    newText = EncryptSettings(newText);
                    streamWriter.WriteLine(newText);
                }
            }

            return result;
        }

        private static string SerializeProxySettings(ProxySettings source)
        {
            string result = null;
            // A null source yields null instead of JSON text.
            if (source != null)
            {
                result = JsonConverter.SerializeObject<ProxySettings>(source);
            }

            return result;
        }

        private static ProxySettings DeserializeProxySettings(string source)
        {
            ProxySettings result = new ProxySettings();
            // A null string returns a new default ProxySettings rather than null; for any other
            // string, the deserialiser's result is returned as it is.
            if (source != null)
            {
                result = JsonConverter.DeserializeObject<ProxySettings>(source);
            }

            return result;
        }

        private static string EncryptSettings(string text)
        {
            return StringCipher.Encrypt(text, ResourceStrings.an(1288630711));
        }

        private static string DecryptSettings(string text)
        {
            return StringCipher.Decrypt(text, ResourceStrings.an(1288630711));
        }
    }
}
