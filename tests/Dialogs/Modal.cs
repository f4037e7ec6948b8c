using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Mars.Tests.Dialogs
{
	/// <summary>Plays the user's part in a modal window that the code under test opens.</summary>
	internal static class Modal
	{
		/// <summary>
		/// Runs open (which shows a modal window) and answers each window that opens with
		/// answer (a message box too); returns how many were answered.
		/// </summary>
		public static int Answer(Action open, Action<Form> answer)
		{
			var answered = new HashSet<Form>();
			using(var timer = new Timer { Interval = 100 })
			{
				int ticks = 0;
				timer.Tick += (s, e) =>
				{
					var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
					if(form == null)
						return;
					if(answered.Add(form))
					{
						ticks = 0;
						form.BeginInvoke(new Action(() => answer(form)));
					}
					else if(++ticks > 50)
						form.Close(); // left open by the answer: the test fails rather than hangs
				};
				timer.Start();
				open();
			}
			return answered.Count;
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
