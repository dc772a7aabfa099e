/*
 * Typed access to the images in Resources.resx.
 */
using System.Drawing;
using System.Resources;

namespace FENDARIA.Properties
{
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ??= new ResourceManager("FENDARIA.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Form1's background. The original art is missing: a blank placeholder in the form's
        /// own blue stands in for it.
        /// </summary>
        internal static Bitmap cristiano_firmani_tmTidmpILWw_unsplash =>
            (Bitmap)ResourceManager.GetObject("cristiano_firmani_tmTidmpILWw_unsplash");
    }
}
