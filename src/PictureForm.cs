/*
 * Shows one image in a fixed tool window sized to the image plus 8 pixels wide and 26 high.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 画像を表示するフォーム
	/// </summary>
	public partial class PictureForm : StandardForm
	{
		public PictureForm(Image image)
		{
			InitializeComponent();
			this._pb.Image = image;
			this.Height = image.Height + 26;
			this.Width = image.Width + 8;


		}
	}
}
