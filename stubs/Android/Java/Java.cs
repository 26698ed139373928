// Stands in for the Java classes the app names: Java.Lang exceptions and Runtime.exec, Java.IO files and data streams, Java.Text.
using System;
using System.IO;
using System.Text;

namespace Java.Lang
{
    public interface ICharSequence : Android.Runtime.IJavaObject
    {
    }

    public class Exception : System.Exception
    {
        public Exception(string message) : base(message)
        {
        }

        public Class Class
        {
            get { return new Class(GetType()); }
        }
    }

    public sealed class Class : Object
    {
        readonly Type type;

        internal Class(Type type)
        {
            this.type = type;
        }

        public string Name
        {
            get { return type.Namespace.ToLowerInvariant() + "." + type.Name; }
        }
    }

    public sealed class Runtime : Object
    {
        static readonly Runtime Instance = new Runtime();

        public static Runtime GetRuntime()
        {
            return Instance;
        }

        /// <summary>Runs a program of the device's shell; one that cannot be started gives an IOException.</summary>
        public Process Exec(string command)
        {
            // The command is split once, into the program and one argument string, where Java's
            // exec(String) splits at every run of whitespace. The process runs on the host
            // machine.
            string[] parts = command.Split(' ', 2);
            var info = new System.Diagnostics.ProcessStartInfo(parts[0], parts.Length > 1 ? parts[1] : "")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            try
            {
                return new Process(System.Diagnostics.Process.Start(info));
            }
            catch (System.ComponentModel.Win32Exception e)
            {
                throw new Java.IO.IOException("Cannot run program \"" + parts[0] + "\": " + e.Message);
            }
        }
    }

    public sealed class Process : Object
    {
        readonly System.Diagnostics.Process process;

        internal Process(System.Diagnostics.Process process)
        {
            this.process = process;
        }

        public Stream OutputStream
        {
            get { return process.StandardInput.BaseStream; }
        }

        public Stream InputStream
        {
            get { return process.StandardOutput.BaseStream; }
        }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message)
        {
        }
    }

    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }

    public class DataOutputStream : Java.Lang.Object
    {
        readonly Stream stream;

        public DataOutputStream(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>Writes the low byte of each char, as Java's writeBytes does.</summary>
        public void WriteBytes(string text)
        {
            foreach (char c in text)
            {
                stream.WriteByte((byte)c);
            }
        }

        public void Flush()
        {
            stream.Flush();
        }
    }

    public class DataInputStream : Java.Lang.Object
    {
        readonly Stream stream;

        public DataInputStream(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>Bytes up to a line end; null at the end of the stream.</summary>
        public string ReadLine()
        {
            var line = new StringBuilder();
            int b;
            // Java's readLine also ends a line at a lone '\r'. Here only '\n' ends a line, and
            // every '\r' is dropped.
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                }
            }
            return b < 0 && line.Length == 0 ? null : line.ToString();
        }
    }
}

namespace Java.Text
{
    /// <summary>Only the type of a field of the swipe library.</summary>
    public class NumberFormat : Java.Lang.Object
    {
    }
}
