/*
 * Keeps a "CachedFiles" folder in platform storage along with an in-memory list of its files,
 * sorted from oldest to newest write time. Initialize creates the folder if it is missing and
 * fills the list. CacheFile adds the new text's length to the list's total size. If that goes over
 * the limit, it deletes files from the front of the list, then writes "<filename>.json" and
 * refreshes the list. The load methods read that same path, either directly or on the thread pool.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Drasatix.Mobil.ClientCommon.Models;
using Drasatix.Mobil.ClientCommon.Platform;

namespace Drasatix.Mobil.ClientCommon.IO
{
    public class CacheHandler
    {
        protected PlatformStorage Storage;
        public List<FileInfo> CachedFiles;
        /// <summary>
        /// Equal to 2^32 bytes; CacheFile compares the listed files' total plus the new data length
        /// against it.
        /// </summary>
        protected readonly long MaxCacheSizeinByte = 4294967296; // 4 GB

        public CacheHandler(PlatformStorage storage)
        {
            Storage = storage;
            CachedFiles = new List<FileInfo>();
        }

        public void Initialize()
        {
            if (!Storage.DirectoryExists("CachedFiles"))
            {
                Storage.CreateDirectory("CachedFiles");
            }

            UpdateCachedFiles();
        }

        public void CacheFile(string filename, string data)
        {
            // Computed from CachedFiles, not from disk, so it only counts files seen by the last
            // UpdateCachedFiles.
            var filesLength = GetFilesLengthinByte();
            var dataLength = data.Length;
            if (filesLength + dataLength > MaxCacheSizeinByte)
            {
                List<FileInfo> toBeDeleted = new List<FileInfo>();
                long deltaSize = 0;
                // Because CachedFiles is sorted oldest first, this takes files from the front
                // until their sizes reach dataLength; for example, with dataLength 10 and oldest
                // files of 6, 7 and 3 bytes, it picks 6 (total 6), then 7 (total 13), and skips
                // the rest.
                foreach (var file in CachedFiles)
                {
                    //En eski dosyalardan dataLength kadar yer açmaya çalış
                    if (deltaSize < dataLength)
                    {
                        deltaSize += file.Length;
                        toBeDeleted.Add(file);
                    }
                }

                foreach (var file in toBeDeleted)
                {
                    // FileInfo.Name holds only the file name, so the folder prefix is added back
                    // to form the storage path.
                    Storage.DeleteFile("CachedFiles/" + file.Name);
                }
            }

            Storage.WriteAllText("CachedFiles/" + filename + ".json", data);
            // Refreshes the list so it reflects both the deletions and the new file before the
            // next size check.
            UpdateCachedFiles();
        }

        public bool CachedFileExists(string filename)
        {
            return Storage.FileExists("CachedFiles/" + filename + ".json");
        }

        public string LoadCachedFile(string filename)
        {
            return Storage.ReadAllText("CachedFiles/" + filename + ".json");
        }

        /// <summary>
        /// The token only stops the task if it is cancelled before the read starts; a read already
        /// running is not interrupted.
        /// </summary>
        public Task<string> LoadCachedFileAsync(string filename, CancellationToken token)
        {
            return Task.Run(() => {
                return Storage.ReadAllText("CachedFiles/" + filename + ".json");
                }, token);
        }

        public Task<string> LoadCachedFileAsync(string filename)
        {
            return Task.Run(() => {
                return Storage.ReadAllText("CachedFiles/" + filename + ".json");
            });
        }

        /// <summary>
        /// Returns the text together with its item, so a caller running several loads at once can
        /// tell which result belongs to which download.
        /// </summary>
        public Task<DicomResponse> LoadCachedFileAsync(DicomDownloadItem item)
        {
            return Task.Run(() => {

                var text = Storage.ReadAllText("CachedFiles/" + item.Filename + ".json");
                return new DicomResponse() { Data = text, Item = item };
            });
        }

        public void UpdateCachedFiles()
        {
            // Ascending write time puts the oldest file at index 0, which the eviction loop in
            // CacheFile depends on.
            CachedFiles = Storage.GetFileInfosRelative("CachedFiles").OrderBy(x => x.LastWriteTimeUtc).ToList();
        }

        /// <summary>
        /// Sums as a long but returns a double; an empty list gives 0.
        /// </summary>
        public double GetFilesLengthinByte()
        {
            long total = 0;
            foreach (var file in CachedFiles)
            {
                total += file.Length;
            }

            return total;
        }

        public void DeleteAllFiles()
        {
            // Only deletes files present in the list, so files added to the folder since the last
            // refresh stay.
            foreach (var file in CachedFiles)
            {
                Storage.DeleteFile("CachedFiles/" + file.Name);
            }
            UpdateCachedFiles();
        }
    }
}
