using System.Drawing;
using System.Globalization;
using System.Resources;

namespace GarreRen.AllaRa.Properties
{
	/// <summary>
	/// Strongly typed access to Properties/Resources.resx (embedded as
	/// GarreRen.AllaRa.Properties.Resources.resources).
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (null == resourceMan)
				{
					resourceMan = new ResourceManager("GarreRen.AllaRa.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static Bitmap add_48
		{
			get { return (Bitmap)ResourceManager.GetObject("add_48", resourceCulture); }
		}

		internal static Bitmap add_file_48x48
		{
			get { return (Bitmap)ResourceManager.GetObject("add_file_48x48", resourceCulture); }
		}

		internal static Bitmap arrow_right_green_48
		{
			get { return (Bitmap)ResourceManager.GetObject("arrow_right_green_48", resourceCulture); }
		}

		internal static Bitmap cancel
		{
			get { return (Bitmap)ResourceManager.GetObject("cancel", resourceCulture); }
		}

		internal static Bitmap cancel1
		{
			get { return (Bitmap)ResourceManager.GetObject("cancel1", resourceCulture); }
		}

		internal static Bitmap comment_48
		{
			get { return (Bitmap)ResourceManager.GetObject("comment_48", resourceCulture); }
		}

		internal static Bitmap Document
		{
			get { return (Bitmap)ResourceManager.GetObject("Document", resourceCulture); }
		}

		internal static Bitmap Find_22
		{
			get { return (Bitmap)ResourceManager.GetObject("Find_22", resourceCulture); }
		}

		internal static Bitmap Find_23
		{
			get { return (Bitmap)ResourceManager.GetObject("Find_23", resourceCulture); }
		}

		internal static Bitmap logo3
		{
			get { return (Bitmap)ResourceManager.GetObject("logo3", resourceCulture); }
		}

		internal static Bitmap pencil_481
		{
			get { return (Bitmap)ResourceManager.GetObject("pencil_481", resourceCulture); }
		}

		internal static Bitmap Pills
		{
			get { return (Bitmap)ResourceManager.GetObject("Pills", resourceCulture); }
		}

		internal static Bitmap Printer_2
		{
			get { return (Bitmap)ResourceManager.GetObject("Printer_2", resourceCulture); }
		}

		internal static Bitmap Printer_4
		{
			get { return (Bitmap)ResourceManager.GetObject("Printer_4", resourceCulture); }
		}

		internal static Bitmap save_48x48
		{
			get { return (Bitmap)ResourceManager.GetObject("save_48x48", resourceCulture); }
		}

		internal static Bitmap save_48x481
		{
			get { return (Bitmap)ResourceManager.GetObject("save_48x481", resourceCulture); }
		}

		internal static Bitmap Temporary_tooth_48x482
		{
			get { return (Bitmap)ResourceManager.GetObject("Temporary_tooth_48x482", resourceCulture); }
		}

		internal static Bitmap Users_2
		{
			get { return (Bitmap)ResourceManager.GetObject("Users_2", resourceCulture); }
		}

		internal static Bitmap Users_21
		{
			get { return (Bitmap)ResourceManager.GetObject("Users_21", resourceCulture); }
		}
	}
}
