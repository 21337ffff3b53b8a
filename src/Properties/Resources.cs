// The Resources class's resource manager and culture: no image data exists, so every bitmap is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace cylelin.ui.Properties {
    internal sealed partial class Resources {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        private static readonly Dictionary<string, Bitmap> bitmaps = new Dictionary<string, Bitmap>();

        internal Resources() {
        }

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new PlaceholderResourceManager();
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        private static Icon resourceIcon;

        // The window icon: blank, 32 x 32.
        internal static Icon ResourceIcon {
            get {
                if (resourceIcon == null) {
                    resourceIcon = Icon.FromHandle(Blank(32).GetHicon());
                }
                return resourceIcon;
            }
        }

        internal static string ResourceString7 => ResourceManager.GetString(nameof(ResourceString7), resourceCulture);

        internal static string ResourceString8 => ResourceManager.GetString(nameof(ResourceString8), resourceCulture);

        internal static string S3_Browser_node_loading => ResourceManager.GetString(nameof(S3_Browser_node_loading), resourceCulture);

        internal static string CreateBucket_S3_Browser_bucket_name_is_not_valid_ => ResourceManager.GetString(nameof(CreateBucket_S3_Browser_bucket_name_is_not_valid_), resourceCulture);

        // Blank DPI variants (100% to 300%) of an icon of the given size, for the image sets whose art is missing altogether.
        internal static Image[] BlankSet(int size) {
            float[] scales = { 1f, 1.25f, 1.5f, 1.75f, 2f, 2.25f, 2.5f, 3f };
            var images = new Image[scales.Length];
            for (int i = 0; i < scales.Length; i++) {
                int scaled = (int)(size * scales[i]);
                images[i] = new Bitmap(scaled, scaled, PixelFormat.Format32bppArgb);
            }
            return images;
        }

        // A square blank bitmap named after the calling member.
        private static Bitmap Blank(int size, [CallerMemberName] string name = null) {
            return Blank(name, size, size);
        }

        // A blank bitmap of the given width and height named after the calling member.
        private static Bitmap Blank(int width, int height, [CallerMemberName] string name = null) {
            return Blank(name, width, height);
        }

        // A transparent bitmap of the given size, made once per resource name.
        private static Bitmap Blank(string name, int width, int height) {
            lock (bitmaps) {
                Bitmap bitmap;
                if (!bitmaps.TryGetValue(name, out bitmap)) {
                    bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    bitmaps.Add(name, bitmap);
                }
                return bitmap;
            }
        }

        // Serves resources by name: strips cut into icons, the sizes the Designer members' names state, else a 16-pixel icon.
        // No string data exists: strings are empty.
        private sealed class PlaceholderResourceManager : ResourceManager {

            private static readonly int[] stripSizes = { 16, 20, 24, 28, 32, 36, 40, 48 };

            private readonly Dictionary<string, Size> sizes = new Dictionary<string, Size>();

            public PlaceholderResourceManager() {
                AddStrips("MOUSE_", 20);                        // IconAtlas: its 20 mouse-tool icons
                AddStrips(ResourceStrings.GetString(25542), 4);  // IconSets: 4 tab icons, classic
                AddStrips(ResourceStrings.GetString(25591), 4);  // and black
                foreach (var entry in DesignerSizes) {
                    sizes[entry.Key] = entry.Value;
                }
            }

            // A strip per icon size (prefix + size): count icons of size x size side by side.
            private void AddStrips(string prefix, int count) {
                foreach (int size in stripSizes) {
                    sizes[prefix + size] = new Size(count * size, size);
                }
            }

            public override object GetObject(string name) {
                return GetObject(name, null);
            }

            public override object GetObject(string name, CultureInfo culture) {
                if (name == null) {
                    throw new ArgumentNullException(nameof(name));
                }
                Size size;
                if (!sizes.TryGetValue(name, out size)) {
                    size = new Size(16, 16);
                }
                return Blank(name, size.Width, size.Height);
            }

            public override string GetString(string name) {
                return GetString(name, null);
            }

            public override string GetString(string name, CultureInfo culture) {
                if (name == null) {
                    throw new ArgumentNullException(nameof(name));
                }
                return string.Empty;
            }
        }
    }
}
