/*
 * Gives typed access to the images embedded under the base name FileTransfer.Properties.Resources.
 * Each property looks up its own name through one shared ResourceManager, which is created on
 * first use.
 */
namespace FileTransfer.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on the first property read and reused after that. The base name must
                // match the embedded .resources name, or GetObject throws for every lookup.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("FileTransfer.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// GetObject gives null for a name that is not in the resources, so each of these
        /// properties then returns null rather than throwing.
        /// </summary>
        internal static Bitmap NetworkIcon { get { return (Bitmap)ResourceManager.GetObject("NetworkIcon"); } }
        internal static Bitmap SearchIcon { get { return (Bitmap)ResourceManager.GetObject("SearchIcon"); } }
        internal static Bitmap WebIcon { get { return (Bitmap)ResourceManager.GetObject("WebIcon"); } }
        internal static Bitmap aplicar { get { return (Bitmap)ResourceManager.GetObject("aplicar"); } }
        internal static Bitmap qr_search { get { return (Bitmap)ResourceManager.GetObject("qr_search"); } }
        internal static Bitmap evrilio100X1001 { get { return (Bitmap)ResourceManager.GetObject("evrilio100X1001"); } }
    }
}
