using System;
using System.Drawing;
using System.Windows.Forms;
using Mars.Common.Tools;

namespace Mars.quariVia.Voice
{
	/// <summary>
	/// Shows Informant's countdown, a number a tick, and hides when it ends or is reset.
	/// </summary>
	public class InformantCountdownControl : UserControl
	{
		private readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

		/// <summary>
		/// Restarted on each tick, so it fires once the ticks have stopped coming a second apart.
		/// </summary>
		private readonly Timer hideTimer = new Timer { Interval = 1500 };

		public InformantCountdownControl()
		{
			label.Name = "label";
			label.Font = new Font(FontFamily.GenericSansSerif, 20F, FontStyle.Bold);
			Controls.Add(label);
			hideTimer.Tick += (sender, e) => HideCountdown();
		}

		private bool initialized;

		public void Initialize()
		{
			Visible = false;
			Informant.Instance.Tick += OnTick;
			Informant.Instance.Reseted += OnReseted;
			initialized = true;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
				hideTimer.Dispose();
			if(disposing && initialized)
			{
				Informant.Instance.Tick -= OnTick;
				Informant.Instance.Reseted -= OnReseted;
			}
			base.Dispose(disposing);
		}

		private void OnReseted(object sender, EventArgs e)
		{
			Run(HideCountdown);
		}

		private void OnTick(object sender, EventArgs<int> e)
		{
			Run(() =>
			{
				hideTimer.Stop();
				label.Text = (Informant.TickCount - e.Data).ToString();
				Visible = true;
				Refresh();
				hideTimer.Start();
			});
		}

		private void HideCountdown()
		{
			hideTimer.Stop();
			Visible = false;
		}

		/// <summary>
		/// Informant raises its events on the thread that runs it; the control changes on its own.
		/// </summary>
		private void Run(Action action)
		{
			if(InvokeRequired)
				BeginInvoke(action);
			else
				action();
		}
	}
}
