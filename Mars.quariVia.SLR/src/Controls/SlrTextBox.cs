using System;
using System.ComponentModel;
using System.Windows.Forms;
using Mars.Common.Logging;
using Mars.quariVia.SLR.Exceptions;

namespace Mars.quariVia.SLR.Controls
{
	/// <summary>
	/// Shows a camera property's value as text, or NoInfoText; PropertyChanged follows each value
	/// shown. Save writes the text back where the box is not read-only and the property settable.
	/// </summary>
	public class SlrTextBox : TextBox, ISlrControl
	{
		private CameraProperty property;
		private string noInfoText;

		public CameraPropertyName CameraPropertyName { get; set; }

		public string NoInfoText
		{
			get { return noInfoText; }
			set
			{
				noInfoText = value;
				if(property == null || !property.IsValid)
					Text = noInfoText ?? string.Empty;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CameraProperty Property
		{
			get { return property; }
		}

		/// <summary>Raised after the box shows a new value of the property.</summary>
		public event EventHandler PropertyChanged;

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
			{
				Text = noInfoText ?? string.Empty;
				return;
			}
			Text = property.ToString();
			var handler = PropertyChanged;
			if(handler != null)
				handler(this, EventArgs.Empty);
		}

		public void Save()
		{
			if(ReadOnly || property == null || !property.IsEnabled || !property.IsValid || Text == property.ToString())
				return;
			try
			{
				property.Value = property.Converter.ConvertFromString(Text);
			}
			catch(MarsSlrException error)
			{
				Log.Warn(CameraPropertyName + ": " + error.Message);
				PropertyOnChanged(this, EventArgs.Empty);
			}
		}
	}
}
