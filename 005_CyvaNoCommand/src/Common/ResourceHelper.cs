using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CyvaNo.Command.Common
{
	public sealed class ResourceHelper
	{
		private ResourceHelper()
		{
		}

		/// <summary>
		/// Cuts an embedded bitmap of the assembly holding assemblyType into an image list of
		/// imageSize cells; the colour at transparentPixel becomes transparent.
		/// </summary>
		public static ImageList LoadBitmapStrip(Type assemblyType, string resourceName, Size imageSize, Point transparentPixel)
		{
			ImageList images = new ImageList();
			images.ImageSize = imageSize;
			images.ColorDepth = ColorDepth.Depth32Bit;
			using (Stream stream = assemblyType.Assembly.GetManifestResourceStream(resourceName))
			using (Bitmap loaded = new Bitmap(stream))
			{
				// A copy, so the strip does not depend on the stream once it is closed.
				Bitmap strip = new Bitmap(loaded);
				strip.MakeTransparent(strip.GetPixel(transparentPixel.X, transparentPixel.Y));
				images.Images.AddStrip(strip);
			}
			return images;
		}

		/// <summary>The text a menu shows for a shortcut, such as "Ctrl+S".</summary>
		public static string GetShortcutText(Shortcut shortcut)
		{
			return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)shortcut);
		}
	}
}
