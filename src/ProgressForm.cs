/*
 * Shows a fixed dialog with a message and a progress bar. When built with a delegate, showing the
 * form starts that delegate once on a background STA thread and closes the form when the delegate
 * returns or throws. The setters and CloseForm may be called from the worker: they move to the UI
 * thread first, and CloseForm ignores every call after the first.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 処理中の進行状況を表示します。ThreadStart を渡すと、表示時にその処理を別スレッドで実行し、
	/// 処理側が CloseForm を呼ぶと閉じます。SetMaximum/SetProgress/CloseForm はどのスレッドからも呼べます。
	/// </summary>
	public class ProgressForm : StandardForm
	{
		private ProgressBar _pb;
		private Label _la;
		private ThreadStart _work;
		private Thread _thread;
		private bool _bClosing = false;

		public ProgressForm()
		{
			InitializeComponent();
		}

		public ProgressForm(ThreadStart work) : this()
		{
			this._work = work;
		}

		public ProgressBarStyle ProgressBarStyle
		{
			get { return this._pb.Style; }
			set { this._pb.Style = value; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The null check keeps a second Shown from starting the work again.
			if (this._work != null && this._thread == null)
			{
				// 処理が CloseForm を呼ばずに終わっても(例外を含む)閉じるようにします
				this._thread = new Thread(delegate ()
				{
					try
					{
						this._work();
					}
					finally
					{
						this.CloseForm();
					}
				});
				this._thread.IsBackground = true;
				this._thread.SetApartmentState(ApartmentState.STA);
				this._thread.Start();
			}
		}

		public void SetMaximum(int n)
		{
			if (this.InvokeRequired)
			{
				// Invoke waits, so the worker resumes only after the bar has changed.
				this.Invoke(new Action<int>(this.SetMaximum), n);
				return;
			}
			this._pb.Maximum = Math.Max(n, 1);
			this._pb.Value = 0;
			this.Refresh();
		}

		public void SetProgress(int n)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Action<int>(this.SetProgress), n);
				return;
			}
			// 最大値を超える値は最大値に丸めます
			this._pb.Value = Math.Max(this._pb.Minimum, Math.Min(n, this._pb.Maximum));
			this.Refresh();
		}

		/// <summary>
		/// スレッドセーフに閉じます。二度目以降の呼び出しは何もしません。
		/// </summary>
		public void CloseForm()
		{
			if (this.InvokeRequired)
			{
				// BeginInvoke does not wait, so the worker's finally block does not stall on the
				// UI thread.
				this.BeginInvoke(new MethodInvoker(this.CloseForm));
				return;
			}
			if (this._bClosing || this.IsDisposed)
			{
				return;
			}
			this._bClosing = true;
			this.Close();
		}

		private void InitializeComponent()
		{
			this._la = new Label();
			this._pb = new ProgressBar();
			this.SuspendLayout();
			this._la.AutoSize = true;
			this._la.Location = new Point(12, 12);
			this._la.Text = "処理中です。しばらくお待ちください。";
			this._pb.Location = new Point(12, 36);
			this._pb.Size = new Size(360, 23);
			this._pb.MarqueeAnimationSpeed = 50;
			this.ClientSize = new Size(384, 72);
			this.Controls.Add(this._la);
			this.Controls.Add(this._pb);
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "ProgressForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = Global.ProductName;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
