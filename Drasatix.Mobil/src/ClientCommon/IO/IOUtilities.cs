/*
 * Helpers over System.IO for emptying, creating and moving directory contents, plus
 * Newtonsoft.Json helpers that write an object to a file, read a new object back, or fill an
 * existing one.
 */
using System.IO;
using Newtonsoft.Json;

namespace Drasatix.Mobil.ClientCommon.IO
{
    public static class IOUtilities
    {
        public static void Empty(this DirectoryInfo directory)
        {
            foreach (FileInfo file in directory.GetFiles()) file.Delete();
            // Passing true deletes each subdirectory recursively, even when it is not empty.
            foreach (DirectoryInfo subDirectory in directory.GetDirectories()) subDirectory.Delete(true);
        }

        public static void CreateOrCleanFolder(string path)
        {            
            //Yol yoksa oluşturur, varsa içini temizler
            DirectoryInfo directory = new DirectoryInfo(path);
            // Create does nothing if the folder already exists, so Empty always runs on an
            // existing directory.
            directory.Create();
            directory.Empty();
        }

        public static void MoveFiles(string sourcePath, string destinationPath)
        {
            DirectoryInfo directory = new DirectoryInfo(sourcePath);

            // Moves only top-level files; subdirectories stay in the source.
            foreach (var file in directory.GetFiles())
            {
                file.MoveTo(Path.Combine(destinationPath, file.Name));
            }
        }

        public static void WriteObjectToJsonFile(this object objectToWrite, string fileName)
        {
            var json = JsonConvert.SerializeObject(objectToWrite);
            File.WriteAllText(fileName, json);
        }

        public static T LoadObjectFromJsonFile<T>(string fileName)
        {
            var json = File.ReadAllText(fileName);
            var objectInFile = JsonConvert.DeserializeObject<T>(json);
            return objectInFile;
        }

        /// <summary>
        /// PopulateObject writes onto the given instance, so members absent from the JSON keep
        /// their current values.
        /// </summary>
        public static void PopulateObjectFromJsonFile<T>(T objectToPopulate, string fileName)
        {
            var json = File.ReadAllText(fileName);
            JsonConvert.PopulateObject(json, objectToPopulate);
        }
    }
}
