/*
 * Base for objects saved as JSON under DataFileName in platform storage. Load and Save each hold a
 * per-instance lock and log any exception through Logger instead of throwing it. Subclasses set
 * DataFileName and implement PopulateFromJsonWithTempCopy to read into a temporary object and copy
 * it in. Reset deletes the file and copies the default values of a freshly built instance.
 */
using System;
using System.IO;
using System.Reflection;
using Drasatix.Mobil.ClientCommon.Platform;

namespace Drasatix.Mobil.ClientCommon.IO
{
    public abstract class ClientData
    {
        protected string DataFileName;
        protected PlatformStorage Storage;
        protected abstract void PopulateFromJsonWithTempCopy();
        protected object ThreadSynchronizationObject = new object();

        public ClientData(PlatformStorage storage)
        {
            Storage = storage;
        }

        public virtual void Load()
        {
            lock (ThreadSynchronizationObject)
            {
                try
                {
                    PopulateFromJsonWithTempCopy();
                }
                catch (Exception e)
                {
                    // A missing file or folder gets its own message, separate from parse or read
                    // errors.
                    if (e is FileNotFoundException || e is DirectoryNotFoundException)
                        Logger.Error("File not found: " + DataFileName + ".");
                    else
                        Logger.Error("Error loading " + DataFileName + ". Reason: " + e.Message);
                }
            }
        }

        public virtual void Save()
        {
            lock (ThreadSynchronizationObject)
            {
                try
                {
                    Storage.WriteObjectToJsonFile(this, DataFileName);
                }
                catch (Exception e)
                {
                    Logger.Error("Error saving " + DataFileName + ". Reason: " + e.Message);
                }

            }
        }

        public virtual void Reset()
        {
            Storage.DeleteFile(DataFileName);
            var type = GetType();
            // Needs a public constructor on the concrete type that takes one PlatformStorage;
            // otherwise Activator throws.
            var instance = Activator.CreateInstance(type, Storage) as ClientData;
            CopyJsonFieldsFrom(instance);
        }

        /// <summary>
        /// Uses reflection on the runtime type to copy each public field and property value from
        /// source onto this object; protected members such as Storage and DataFileName are left
        /// unchanged, and the method returns true whenever it completes.
        /// </summary>
        protected bool CopyJsonFieldsFrom(ClientData source)
        {
            var type = GetType();
            var fields = type.GetFields();
            var properties = type.GetProperties();
            foreach (FieldInfo field in fields)
            {
                var value = field.GetValue(source);
                field.SetValue(this, value);
            }
            foreach (PropertyInfo prop in properties)
            {

                var value = prop.GetValue(source);
                prop.SetValue(this, value);
            }
            return true;
        }
    }
}
