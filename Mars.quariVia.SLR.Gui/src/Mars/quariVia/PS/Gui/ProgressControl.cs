/*
 * Keeps one hidden progress form as a child of a given control, centered on it, and shows or hides
 * it with a message. Init must run before the other methods, which all use the shared static
 * fields. DeInit unhooks both size handlers and disposes the form. A size change of either the
 * form or the parent re-centers it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Mars.quariVia.SLR.Gui.Controls;

namespace Mars.quariVia.PS.Gui
{
    internal static class ProgressControl
    {
        internal static void Init(Control parentForm)
        {
            if (parentForm == null)
            {
                throw new ArgumentNullException("parentForm");
            }

            // The form starts with empty Text; ShowProgressMessage puts the message there.
            form = new ProgressForm()
            {
                Parent = parentForm,
                Text = string.Empty,
                TabStop = false
            };
            form.Hide();
            form.SizeChanged += new EventHandler(OnSizeChanged);

            parentForm.SizeChanged += new EventHandler(OnSizeChanged);
            parent = parentForm;
        }

        internal static void DeInit()
        {
            if (parent != null)
            {
                // Removing a new delegate works because delegates to the same static method
                // compare equal.
                parent.SizeChanged -= new EventHandler(OnSizeChanged);
                parent = null;
            }

            if (form != null)
            {
                form.SizeChanged -= new EventHandler(OnSizeChanged);
                form.Dispose();
                form = null;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:SizeChanged"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private static void OnSizeChanged(object sender, EventArgs e)
        {
            // Parent 800x600 and form 200x100 give (300, 250); a form larger than the parent gets
            // negative coordinates.
            form.Location = new Point((parent.Width - form.Width) / 2, (parent.Height - form.Height) / 2);
        }

        /// <summary>
        /// Shows the progress message.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void ShowProgressMessage(string message)
        {
            form.Text = message;
            form.BringToFront();
            form.Show();
            // Processes pending messages so the form paints before the caller continues its work
            // on the UI thread.
            Application.DoEvents();
        }

        /// <summary>
        /// Closes the progress message.
        /// </summary>
        public static void CloseProgressMessage()
        {
            form.Hide();
            form.Text = string.Empty;
            form.SendToBack();
            Application.DoEvents();
        }

        private static ProgressForm form;
        private static Control parent;
    }
}
