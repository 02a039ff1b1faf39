using System;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	static class Program
	{
		/// <summary>
		/// Splash, folders and settings, masters, dictionaries, then the main window. The splash
		/// closes itself on the first idle of the message loop.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			SplashForm.ShowSplash();

			DataFolder.CreateFolder();
			Global.Load();

			if (!MasterBase.Load())
			{
				SplashForm.CloseSplash();
				Util.ShowErrorMessage("マスターファイルを読み込めませんでした。");
				return;
			}
			// 郵便番号と保険者記号の辞書はバックグラウンドで読み込む
			ConvenienceDictionary.LoadDictionary();

			Application.Run(new FrameForm());
		}
	}
}
