using System.Collections.Generic;
using System.IO;
using System.Linq;
using Drasatix.Mobil.ClientCommon.IO;

namespace Drasatix.Mobil.ClientCommon.Platform
{
    /// <summary>
    /// File access relative to the application's storage folder, which is the platform's storage
    /// path followed by the optional prefix and suffix folders.
    /// </summary>
    public abstract class PlatformStorage
    {
        protected string FolderPrefix;
        protected string FolderSuffix;

        public PlatformStorage()
        {
        }

        public PlatformStorage(string folderPrefix, string folderSuffix)
        {
            FolderPrefix = folderPrefix;
            FolderSuffix = folderSuffix;
        }

        protected abstract string GetStoragePath();

        /// <summary>
        /// The storage path is read on each call, since subclasses set up what it depends on after
        /// this constructor. The root ends with a separator, so "" gives the root itself.
        /// </summary>
        public string GetFullPathFromRelative(string relativePath)
        {
            string root = Path.Combine(GetStoragePath(), FolderPrefix ?? "", FolderSuffix ?? "");
            return Path.Combine(root + Path.DirectorySeparatorChar, relativePath);
        }

        public bool DirectoryExists(string relativePath)
        {
            return Directory.Exists(GetFullPathFromRelative(relativePath));
        }

        public void CreateDirectory(string relativePath)
        {
            Directory.CreateDirectory(GetFullPathFromRelative(relativePath));
        }

        public void DeleteDirectory(string relativePath)
        {
            Directory.Delete(GetFullPathFromRelative(relativePath), true);
        }

        public bool FileExists(string relativePath)
        {
            return File.Exists(GetFullPathFromRelative(relativePath));
        }

        public void DeleteFile(string relativePath)
        {
            File.Delete(GetFullPathFromRelative(relativePath));
        }

        public string ReadAllText(string relativePath)
        {
            return File.ReadAllText(GetFullPathFromRelative(relativePath));
        }

        public void WriteAllText(string relativePath, string text)
        {
            string fullPath = GetFullPathFromRelative(relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            File.WriteAllText(fullPath, text);
        }

        /// <summary>
        /// A folder that does not exist yet holds no files.
        /// </summary>
        public IEnumerable<FileInfo> GetFileInfosRelative(string relativePath)
        {
            DirectoryInfo directory = new DirectoryInfo(GetFullPathFromRelative(relativePath));
            return directory.Exists ? directory.GetFiles() : new FileInfo[0];
        }

        public IEnumerable<string> GetFilesRelative(string relativePath)
        {
            return GetFileInfosRelative(relativePath).Select(x => Path.Combine(relativePath, x.Name)).ToList();
        }

        public void WriteObjectToJsonFile(object objectToWrite, string relativePath)
        {
            string fullPath = GetFullPathFromRelative(relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            objectToWrite.WriteObjectToJsonFile(fullPath);
        }

        public void PopulateObjectFromJsonFile<T>(T objectToPopulate, string relativePath)
        {
            IOUtilities.PopulateObjectFromJsonFile(objectToPopulate, GetFullPathFromRelative(relativePath));
        }
    }
}
