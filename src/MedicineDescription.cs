/*
 * Holds a medicine's description text and an optional image; the copy constructor clones the
 * image.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	[Serializable]
	public class MedicineDescription
	{
		public String Text = "";
		private Image _image;

		public MedicineDescription()
		{
		}

		/// <summary>
		/// Clone
		/// </summary>
		/// <param name="source"></param>
		public MedicineDescription(MedicineDescription source)
		{
			if(source.Image != null)
			{
				_image = (Image)source.Image.Clone();
			}
			Text = source.Text;
		}

		/// <summary>
		/// XML serialization skips the image, so only Text is written.
		/// </summary>
		[XmlIgnore()]
		public Image Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
			}
		}

        /// <summary>
        /// An image alone does not count as data.
        /// </summary>
        public bool HasData()
        {
            return Text.Length > 0;
        }

	}
}
