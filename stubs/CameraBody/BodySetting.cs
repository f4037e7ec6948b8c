// Part of the stand-in for a camera body and its maker's SDK (see Body.cs): one setting of a body.
using System;
using System.Drawing;

namespace CameraBody
{
	/// <summary>
	/// A setting the body reports: its value (a code, a number, a text or a pair of numbers), the
	/// codes it accepts now and whether it can be set over the cable.
	/// </summary>
	public sealed class BodySetting
	{
		private readonly Func<object, bool> accepts;

		internal BodySetting(string name, object value, bool writable, int[] allowed, Func<object, bool> accepts)
		{
			Name = name;
			Value = value;
			Writable = writable;
			Allowed = allowed;
			this.accepts = accepts;
		}

		public string Name { get; private set; }

		public object Value { get; internal set; }

		public bool Writable { get; internal set; }

		/// <summary>The codes the body accepts now; null where it takes any value of the right kind.</summary>
		public int[] Allowed { get; internal set; }

		internal bool Accepts(object value)
		{
			if(Allowed != null)
				return value is int && Array.IndexOf(Allowed, (int)value) >= 0;
			return accepts != null && accepts(value);
		}
	}

	public class SettingEventArgs : EventArgs
	{
		public SettingEventArgs(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	public class FrameEventArgs : EventArgs
	{
		public FrameEventArgs(Bitmap frame)
		{
			Frame = frame;
		}

		/// <summary>A new bitmap for each frame; the receiver disposes it.</summary>
		public Bitmap Frame { get; private set; }
	}

	public class PictureEventArgs : EventArgs
	{
		public PictureEventArgs(byte[] jpeg)
		{
			Jpeg = jpeg;
		}

		public byte[] Jpeg { get; private set; }
	}
}
