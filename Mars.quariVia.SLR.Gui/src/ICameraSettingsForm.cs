/*
 * Lets code position, show, lock and close a camera settings window, change its camera, and
 * observe the window's disposal and closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mars.quariVia.SLR.Gui
{
    internal interface ICameraSettingsForm
    {
        Point Location { get; set; }

        void Close();

        event EventHandler Disposed;

        event FormClosedEventHandler FormClosed;

        void SetLocked(bool locked);

        void SetCamera(Camera newCamera);

        void Show(IWin32Window owner);
    }
}
