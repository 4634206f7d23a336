using System.IO;
using System.Reflection;

namespace Beldevia.Mercury.Common.Xml
{
    /// <summary>
    /// Wrapper for xsd resource.
    /// </summary>
    public static class Xsd
    {
        /// <summary>
        /// Looks up the embedded resource "&lt;namespace&gt;.&lt;name&gt;.xsd"; for example
        /// Carnet() asks for "Beldevia.Mercury.Common.Xml.carnet.xsd". The result is null when no
        /// resource has that name.
        /// </summary>
        private static Stream File(string name)
        {
            var type = typeof(Xsd);
            var assembly = type.Assembly;
            var resource = type.Namespace + "." + name + ".xsd";

            return assembly.GetManifestResourceStream(resource);
        }

        /// <summary>
        /// Carnet's xml Xsd.
        /// </summary>
        public static Stream Carnet() => File("carnet");

        /// <summary>
        /// Transaction's xml Xsd.
        /// </summary>
        public static Stream Transaction() => File("transaction");

        /// <summary>
        /// Manifest's xml Xsd.
        /// </summary>
        public static Stream Manifest() => File("manifest");
    }
}
