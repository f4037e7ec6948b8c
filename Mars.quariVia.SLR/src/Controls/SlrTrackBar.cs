using System;
using System.ComponentModel;
using System.Windows.Forms;
using Mars.Common.Logging;
using Mars.quariVia.SLR.Exceptions;

namespace Mars.quariVia.SLR.Controls
{
	/// <summary>
	/// A slider over a numeric camera property, kept within Minimum and Maximum. It has no text:
	/// NoInfoText is kept for the window around it, which shows the number beside it.
	/// </summary>
	public class SlrTrackBar : TrackBar, ISlrControl
	{
		private CameraProperty property;

		public CameraPropertyName CameraPropertyName { get; set; }

		public string NoInfoText { get; set; }

		/// <summary>The value the window shows while the property is not in use.</summary>
		public int DefaultValue { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CameraProperty Property
		{
			get { return property; }
		}

		public void SetCamera(Camera camera)
		{
			if(property != null)
				property.Changed -= PropertyOnChanged;
			property = camera == null ? null : camera[CameraPropertyName];
			if(property != null)
				property.Changed += PropertyOnChanged;
			PropertyOnChanged(this, EventArgs.Empty);
		}

		public void PropertyOnChanged(object sender, EventArgs e)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new EventHandler(PropertyOnChanged), sender, e);
				return;
			}
			if(property == null || !property.IsValid)
				return;
			int value = (int)property.Converter.ConvertTo(property.Value, typeof(int));
			Value = Math.Max(Minimum, Math.Min(Maximum, value));
		}

		public void Save()
		{
			if(property == null || Equals(Value, property.Value))
				return;
			try
			{
				property.Value = Value;
			}
			catch(MarsSlrException error)
			{
				Log.Warn(CameraPropertyName + ": " + error.Message);
				PropertyOnChanged(this, EventArgs.Empty);
			}
		}
	}
}
