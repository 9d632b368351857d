/*
 * Keeps a local copy of the default theme's settings file and small logo in a per-theme folder,
 * and syncs it from the server. A sync sends the newest file write time in that folder. It then
 * writes the returned settings and downloads, keeps or deletes the logo depending on the result.
 * The folder, file handles and service clients are created lazily on first use and cached in
 * static fields shared by all callers.
 */
using System;
using System.IO;
using System.Linq;
using galvotor.Common.Objects.Account;
using galvotor.Common.Objects.Theme;
using galvotor.Common.WCFClients;
using galvotor.Library.Extensions;
using galvotor.Library.FileHandlers;
using galvotor.Library.OffSiteEnvironment;

namespace galvotor.Common.Tools.Theme
{
    public class ThemeFileLoader
    {
        private static FileInfo _DefaultDbsicsThemeSettingsFileCached;
        private static FileInfo _GalvotorDefaultThemeSmallLogoFileCached;
        private static DirectoryInfo _DefaultGalvotorThemeFolder;
        private static SynchronizationClient _SynchronizationClientCached;
        private static SystemClient _SystemClientCached;

        private static DirectoryInfo DefaultGalvotorThemeFolder
        {
            get
            {
                // Built once from the themes folder and the default theme id, and created on disk
                // on first access, so later writes into it have a folder to land in.
                if (_DefaultGalvotorThemeFolder == null)
                {
                    _DefaultGalvotorThemeFolder = new DirectoryInfo(Path.Combine(GalvotorFolders.ThemesFolder.FullName, ThemeConstants.DefaultGalvotorThemeId.ToString()));
                    if (!_DefaultGalvotorThemeFolder.Exists)
                    {
                        _DefaultGalvotorThemeFolder.Create();
                    }
                }
                return _DefaultGalvotorThemeFolder;
            }
        }

        /// <summary>
        /// Both service clients are constructed with the same arguments and reused for every call
        /// after the first.
        /// </summary>
        private static SynchronizationClient Client
        {
            get
            {
                if (_SynchronizationClientCached == null)
                {
                    _SynchronizationClientCached = new SynchronizationClient(true, null, null, null);
                }
                return _SynchronizationClientCached;
            }
        }

        private static SystemClient FileClient
        {
            get
            {
                if (_SystemClientCached == null)
                {
                    _SystemClientCached = new SystemClient(true, null, null, null);
                }
                return _SystemClientCached;
            }
        }


        /// <summary>
        /// Only the path is cached here. The readers below check whether the file exists after
        /// calling Refresh.
        /// </summary>
        public static FileInfo _DefaultDbsicsThemeSettingsFile
        {
            get
            {
                if (_DefaultDbsicsThemeSettingsFileCached == null)
                {
                    _DefaultDbsicsThemeSettingsFileCached = new FileInfo(Path.Combine(ThemeFileLoader.DefaultGalvotorThemeFolder.FullName, "settings.json"));
                }
                return _DefaultDbsicsThemeSettingsFileCached;
            }
        }

        public static FileInfo _GalvotorDefaultThemeSmallLogoFile
        {
            get
            {
                if (_GalvotorDefaultThemeSmallLogoFileCached == null)
                {
                    _GalvotorDefaultThemeSmallLogoFileCached = new FileInfo(Path.Combine(ThemeFileLoader.DefaultGalvotorThemeFolder.FullName, "smalllogo.png"));
                }
                return _GalvotorDefaultThemeSmallLogoFileCached;
            }
        }
        public static void SynchronizeGalvotorDefaultTheme()
        {
            // The folder's newest write time is sent with the request, and an empty folder sends
            // null.
            var date = GetMaxWriteDate(DefaultGalvotorThemeFolder);
            // .Result blocks the calling thread until the server call finishes.
            ProcessThemeSyncResult(Client.GetDefaultTheme(ThemeConstants.DefaultGalvotorThemeId, date).Result);
        }

        public static ThemeSettings GetGalvotorDefaultTheme()
        {
            // FileInfo caches its state, so Refresh is needed to see a settings file written or
            // deleted since the object was created.
            _DefaultDbsicsThemeSettingsFile.Refresh();
            if (!_DefaultDbsicsThemeSettingsFile.Exists)
            {
                return null;
            }

            return JsonObjectHandler.DeserializeFromJson<ThemeSettings>(
                File.ReadAllText(_DefaultDbsicsThemeSettingsFile.FullName));
        }

        public static System.Drawing.Image GetGalvotorDefaultThemeSmallLogo()
        {
            _GalvotorDefaultThemeSmallLogoFile.Refresh();
            if (!_GalvotorDefaultThemeSmallLogoFile.Exists)
            {
                return null;
            }

            // The caller owns the returned Bitmap, and GDI+ keeps the file open until the Bitmap
            // is disposed.
            return new System.Drawing.Bitmap(_GalvotorDefaultThemeSmallLogoFile.FullName);
        }

        private static void ProcessThemeSyncResult(galvotor.Common.Objects.Communication.Theme.ThemeSyncResult result)
        {
            // A null result, a null theme list or no entry with the default theme id leaves the
            // local files untouched.
            var updatedTheme = result?.Themes?.Where(e => e.ThemeId == ThemeConstants.DefaultGalvotorThemeId)?.FirstOrDefault();
            if (updatedTheme != null)
            {
                // The settings content is overwritten on every match. The logo falls into three
                // cases: no logo id deletes any local logo, a missing local logo is downloaded,
                // and an existing logo is downloaded again only when the result's FileMetas lists
                // its file id.
                File.WriteAllText(_DefaultDbsicsThemeSettingsFile.FullName, updatedTheme.Content);
                if (updatedTheme.SmallLogoFileId == null)
                {
                    if(_GalvotorDefaultThemeSmallLogoFile.Exists)
                    {
                        _GalvotorDefaultThemeSmallLogoFile.Delete();
                    }
                }
                else
                {
                    if (!_GalvotorDefaultThemeSmallLogoFile.Exists)
                    {
                        ProcessSmallLogoDownload(updatedTheme);
                    }
                    else
                    {
                        // new Guid throws a FormatException when SmallLogoFileId is not a valid
                        // GUID string.
                        var updatedLogo = result.FileMetas?.Where(e => e.FileId == new System.Guid(updatedTheme.SmallLogoFileId)).FirstOrDefault();
                        if(updatedLogo != null)
                        {
                            ProcessSmallLogoDownload(updatedTheme);
                        }
                    }
                }
            }
        }

        private static void ProcessSmallLogoDownload(OfflineTheme updatedTheme)
        {
            var logoFileId = Guid.Parse(updatedTheme.SmallLogoFileId);
            using (var stream = FileClient.GetFileBlob(logoFileId))
            {
                // FileInfo.Create overwrites any existing logo file. Both the blob stream and the
                // file stream are disposed before the client is closed.
                using (var fileStream = _GalvotorDefaultThemeSmallLogoFile.Create())
                {
                    stream.CopyTo(fileStream);
                }
            }
            FileClient.Close();
        }

        private static DateTimeOffset? GetMaxWriteDate(DirectoryInfo folder)
        {
            DateTimeOffset? result = null;
            // Only files directly in the folder count. DateTimeExtensions.Max folds each
            // LastWriteTimeUtc into the running result, which starts from null.
            foreach (var file in folder.EnumerateFiles())
            {
                result = DateTimeExtensions.Max(result, file.LastWriteTimeUtc);
            }
            return result;
        }
    }
}
