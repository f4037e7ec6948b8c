using System;
using System.Drawing;
using System.Windows.Forms;
using Mars.Common.Controls;

namespace Mars.quariVia.SLR.Processors
{
	/// <summary>
	/// The white balance dropper on the live view: between Start and Stop, a click on the picture
	/// raises MouseUp with its point.
	/// </summary>
	public class DropperWorker : IInteractiveProcessor
	{
		private volatile bool started;

		public Cursor Cursor { get; private set; }

		public event Action<Point> MouseUp;

		public void Init(Cursor cursor)
		{
			Cursor = cursor;
		}

		public void Start()
		{
			started = true;
		}

		public void Stop()
		{
			started = false;
		}

		public void OnMouseUp(Point point)
		{
			var handler = MouseUp;
			if(started && handler != null)
				handler(point);
		}
	}
}
