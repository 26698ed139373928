using System.IO;
using System.Linq;
using System.Reflection;

namespace Drasatix.Mobil.Common
{
    public static class DrasatixResourceLoader
    {
        /// <summary>
        /// The assembly that embeds the resources; set before the first load.
        /// </summary>
        public static Assembly ResourceAssembly { get; set; }

        /// <summary>
        /// Reads the embedded resource whose manifest name ends with the given file name.
        /// </summary>
        public static string GetEmbeddedResourceString(string name)
        {
            string resourceName = ResourceAssembly.GetManifestResourceNames().First(x => x.EndsWith("." + name));
            using (StreamReader reader = new StreamReader(ResourceAssembly.GetManifestResourceStream(resourceName)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
