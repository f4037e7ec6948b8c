using System;
using System.Linq;
using System.Windows.Forms;

namespace Mars.Tests.Dialogs
{
	/// <summary>Plays the user's part in a modal window that the code under test opens.</summary>
	internal static class Modal
	{
		/// <summary>
		/// Runs open (which shows a modal window) and answers each window that opens with
		/// answer; returns how many were answered.
		/// </summary>
		public static int Answer(Action open, Action<Form> answer)
		{
			int answered = 0;
			using(var timer = new Timer { Interval = 100 })
			{
				Form last = null;
				timer.Tick += (s, e) =>
				{
					var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
					if(form == null || form == last)
						return;
					last = form;
					answered++;
					answer(form);
				};
				timer.Start();
				open();
			}
			return answered;
		}

		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		public static void Click(Form form, string button)
		{
			Find<Button>(form, button).PerformClick();
		}
	}
}
