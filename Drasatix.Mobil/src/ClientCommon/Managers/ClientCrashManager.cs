/*
 * Collects crash logs stored on disk and uploads them. Load reads each JSON file under
 * Logs/Crashes, plus Logs/crash.json, into Crashes and remembers the per-file paths. SendCrashes
 * posts that list and deletes the files on an Ok status. Add does not touch the list: it
 * serializes a new CrashLog with platform details and passes it to Logger.Fatal. Load must run
 * before SendCrashes, otherwise nothing is sent.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Drasatix.Mobil.ClientCommon.IO;
using Drasatix.Mobil.ClientCommon.Models;
using Drasatix.Mobil.ClientCommon.Network;
using Drasatix.Mobil.ClientCommon.Platform;
using Drasatix.Mobil.Common.Models;                                                                   

using Drasatix.Mobil.Common.Network.Responses;

namespace Drasatix.Mobil.ClientCommon.Managers
{
    public class ClientCrashManager
    {
        protected PlatformStorage Storage;
        protected PlatformDetailsRetriever PlatformDetailsRetriever;
        protected PlatformDetails PlatformDetails;
        protected APIHandler APIHandler;
        /// <summary>
        /// Both lists are appended to by Load and never cleared, so calling Load twice adds the
        /// same logs again.
        /// </summary>
        protected List<CrashLog> Crashes = new List<CrashLog>();
        protected List<string> CrashFiles = new List<string>();

        public ClientCrashManager(PlatformStorage storage, PlatformDetailsRetriever platformDetailsRetriever, APIHandler apiHandler)
        {
            Storage = storage;
            PlatformDetailsRetriever = platformDetailsRetriever;
            APIHandler = apiHandler;
        }

        public void Load()
        {
            PlatformDetails = PlatformDetailsRetriever.GetPlatformDetails();
                
            var list = Storage.GetFilesRelative("Logs/Crashes");

            foreach (var item in list)
            {
                // A file that fails to parse is skipped silently. Because it never enters
                // CrashFiles, it is not deleted after a send.
                try
                {
                    CrashLog crash = new CrashLog();
                    Storage.PopulateObjectFromJsonFile(crash, item);
                    Crashes.Add(crash);
                    CrashFiles.Add(item);
                }
                catch (Exception ex)
                {
                }
            }

            try
            {
                if (Storage.FileExists("Logs/crash.json"))
                {
                    CrashLog crash = new CrashLog();
                    Storage.PopulateObjectFromJsonFile(crash, "Logs/crash.json");
                    // crash.json is added to Crashes but not to CrashFiles, and DeleteCrashes
                    // removes it by its fixed path.
                    Crashes.Add(crash);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Adds the crash by writing it to the fatal log.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="stacktrace"></param>
        public void Add(String message, String stacktrace)
        {
            // Add may be called before Load, so the platform details are fetched here on first
            // use.
            if (PlatformDetails == null)
            {
                #region Get platform details
                PlatformDetails = PlatformDetailsRetriever.GetPlatformDetails();
                #endregion
            }

            var crashLog = new CrashLog()
            {
                ErrorSource = Source.Mobile,
                Message = message,
                StackTrace = stacktrace,
                CrashDate = DateTimeOffset.Now,
                Manufacturer = PlatformDetails.Manufacturer,
                Model= PlatformDetails.Model , 
                Platform =PlatformDetails.Platform,
                Version =PlatformDetails.Version, 
                
            };

            var serializedCrash = JsonConvert.SerializeObject(crashLog);
            Logger.Fatal(serializedCrash);
        }

        public void SendCrashes()
        {
            // An empty list skips the request. On a non-Ok status the files remain on disk for a
            // later send.
            if (Crashes.Count > 0)
            {
                APIHandler.SendCrashes(Crashes).ContinueWith(task =>
                {
                    if (task.Result.Status == ResponseStatus.Ok)
                    {
                        DeleteCrashes();
                    }
                });
            }
        }

        /// <summary>
        /// Deletes the crash files that Load read, so a file written after Load ran stays for the
        /// next send.
        /// </summary>
        private void DeleteCrashes()
        {
            foreach (var file in CrashFiles)
            {
                Storage.DeleteFile(file);
            }
            Storage.DeleteFile("Logs/crash.json");
        }
    }
}
