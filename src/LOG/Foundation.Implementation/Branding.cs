using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace PRIRETIA.ACE.LOG.Foundation.Implementation
{
    using Media = System.Windows.Media;

    /// <summary>
    /// The branding service that Brandings loads by name. A branding package is an assembly that holds its art as
    /// WPF resources (Resources/NAME.png, .ico and .cur, in ASSEMBLY.g.resources, where pack URIs find them) and its
    /// strings in ASSEMBLY.Strings.resources. The default branding is this assembly.
    /// </summary>
    public class Branding : Brandings
    {
        /// <summary>
        /// The name of the icon and cursor given when none is named.
        /// </summary>
        private const string DefaultResourceName = "Default";

        #region Private Methods
        /// <summary>
        /// The package file fileName in folder packageName, or the default branding when either is empty.
        /// </summary>
        private Assembly Package(string packageName, string fileName)
        {
            if (string.IsNullOrEmpty(packageName) || string.IsNullOrEmpty(fileName))
            {
                return GetType().Assembly;
            }
            return Assembly.LoadFrom(Path.Combine(packageName, fileName));
        }

        /// <summary>
        /// The package's art.
        /// </summary>
        private static ResourceManager Art(Assembly package)
        {
            return new ResourceManager(package.GetName().Name + ".g", package);
        }

        /// <summary>
        /// The stream of the package's art Resources/resourceName.extension; null when it has none.
        /// </summary>
        private static Stream Resource(Assembly package, string resourceName, string extension)
        {
            return Art(package).GetStream(("Resources/" + resourceName + extension).ToLowerInvariant());
        }
        #endregion

        #region Brandings implementation
        protected override Image GetImageImpl(string resourceName)
        {
            return GetImageImpl(resourceName, null, null);
        }

        public override Image GetImageImpl(string resourceName, string packageName, string fileName)
        {
            Stream image = Resource(Package(packageName, fileName), resourceName, ".png");
            return null == image ? null : Image.FromStream(image);
        }

        /// <summary>
        /// The image resourceName, loaded by WPF from the resource URI; null when the branding has none.
        /// </summary>
        protected override Media.Imaging.BitmapImage GetBitmapImageImpl(string resourceName)
        {
            if (null == Resource(GetType().Assembly, resourceName, ".png"))
            {
                return null;
            }
            return new Media.Imaging.BitmapImage(new Uri(GetResourceURIStringImpl() + "Resources/" + resourceName + ".png"));
        }

        protected override string GetStringImpl(string resourceName)
        {
            return GetStringImpl(resourceName, null, null);
        }

        public override string GetStringImpl(string resourceName, string packageName, string fileName)
        {
            Assembly package = Package(packageName, fileName);
            return new ResourceManager(package.GetName().Name + ".Strings", package).GetString(resourceName);
        }

        protected override Icon GetIconImpl(string packageName, string fileName)
        {
            return GetIconImpl(DefaultResourceName, packageName, fileName);
        }

        /// <summary>
        /// The icon resourceName of the package, its default icon when resourceName is empty; null when it has none.
        /// </summary>
        protected override Icon GetIconImpl(string resourceName, string packageName, string fileName)
        {
            Stream icon = Resource(Package(packageName, fileName), string.IsNullOrEmpty(resourceName) ? DefaultResourceName : resourceName, ".ico");
            return null == icon ? null : new Icon(icon);
        }

        protected override Cursor GetCursorImpl(string packageName, string fileName)
        {
            return GetCursorImpl(packageName, fileName, DefaultResourceName);
        }

        /// <summary>
        /// The cursor resourceName of the package, its default cursor when resourceName is empty; null when it has none.
        /// </summary>
        protected override Cursor GetCursorImpl(string packageName, string fileName, string resourceName)
        {
            Stream cursor = Resource(Package(packageName, fileName), string.IsNullOrEmpty(resourceName) ? DefaultResourceName : resourceName, ".cur");
            return null == cursor ? null : new Cursor(cursor);
        }

        /// <summary>
        /// A PictureBox for each image of the default branding, named after it.
        /// </summary>
        protected override List<PictureBox> GetPicturesImpl()
        {
            List<PictureBox> pictures = new List<PictureBox>();
            foreach (DictionaryEntry entry in Art(GetType().Assembly).GetResourceSet(CultureInfo.InvariantCulture, true, true))
            {
                string path = (string)entry.Key;
                if (path.EndsWith(".png"))
                {
                    pictures.Add(new PictureBox { Name = Path.GetFileNameWithoutExtension(path), Image = Image.FromStream((Stream)entry.Value) });
                }
            }
            return pictures;
        }

        /// <summary>
        /// The pack URI of this assembly's WPF resources. Reading PackUriHelper's scheme registers it with Uri, which a
        /// program that is not a WPF application has not done.
        /// </summary>
        protected override string GetResourceURIStringImpl()
        {
            return System.IO.Packaging.PackUriHelper.UriSchemePack + "://application:,,,/" + GetType().Assembly.GetName().Name + ";component/";
        }
        #endregion
    }
}
