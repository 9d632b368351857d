using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace galvotor.Library.FileHandlers
{
    /// <summary>
    /// Hashes the files on disk the way the portal describes a product version's files: Base64 of
    /// the MD5 of the content.
    /// </summary>
    public static class FileHasher
    {
        /// <summary>
        /// The folder (IsRootDir) and every folder below it, each with the files directly in it.
        /// A local file's Id is its MD5 as a Guid, so files with the same content have the same Id.
        /// A file or folder that cannot be read (in use, or removed meanwhile) is left out.
        /// </summary>
        public static List<DirectoryHash> GetAllFileHashesFromRootDirectory(DirectoryInfo rootDirectory)
        {
            List<DirectoryHash> directoryHashes = new List<DirectoryHash>();
            AddDirectory(directoryHashes, rootDirectory, rootDirectory.FullName.TrimEnd('\\', '/'), true);
            return directoryHashes;
        }

        private static void AddDirectory(List<DirectoryHash> directoryHashes, DirectoryInfo directory, string rootLocation, bool isRootDir)
        {
            DirectoryHash directoryHash = new DirectoryHash
            {
                AbsoluteLocation = directory.FullName.TrimEnd('\\', '/'),
                IsRootDir = isRootDir
            };
            directoryHash.RelativeLocation = directoryHash.AbsoluteLocation.Substring(rootLocation.Length);
            directoryHashes.Add(directoryHash);

            if (!directory.Exists)
            {
                return;
            }

            DirectoryInfo[] subDirectories;
            try
            {
                foreach (FileInfo file in directory.GetFiles())
                {
                    FileHash fileHash = GetFileHash(file);
                    if (fileHash != null)
                    {
                        directoryHash.FileHashes.Add(fileHash);
                    }
                }
                subDirectories = directory.GetDirectories();
            }
            catch (IOException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }

            foreach (DirectoryInfo subDirectory in subDirectories)
            {
                AddDirectory(directoryHashes, subDirectory, rootLocation, false);
            }
        }

        private static FileHash GetFileHash(FileInfo file)
        {
            byte[] hash;
            try
            {
                using (MD5 md5 = MD5.Create())
                using (FileStream stream = file.OpenRead())
                {
                    hash = md5.ComputeHash(stream);
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }

            return new FileHash
            {
                Id = new Guid(hash),
                FileName = file.Name,
                RelativeLocation = string.Empty,
                Hash = Convert.ToBase64String(hash),
                HashType = "MD5"
            };
        }
    }
}
