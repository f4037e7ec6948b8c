using System;
using System.Windows.Forms;
using Mars.Common.Logging;
using Mars.quariVia.SLR.Exceptions;

namespace Mars.quariVia.SLR.Controls
{
	/// <summary>
	/// A list of the values the camera allows for a property, with its value selected; disabled
	/// while the property cannot be set. Without the property the list is empty, shows NoInfoText
	/// and is disabled.
	/// </summary>
	public class SlrComboBox : ComboBox, ISlrControl
	{
		private CameraProperty property;
		private string noInfoText;
		private ComboBoxStyle listStyle = ComboBoxStyle.DropDownList;

		public SlrComboBox()
		{
			// The values are shown through the property's converter, which OnFormat applies.
			FormattingEnabled = true;
		}

		public CameraPropertyName CameraPropertyName { get; set; }

		public string NoInfoText
		{
			get { return noInfoText; }
			set
			{
				noInfoText = value;
				if(property == null || !property.IsValid)
					ShowNoInfo();
			}
		}

		public void SetCamera(Camera camera)
		{
			if(property != null)
			{
				property.Changed -= PropertyOnChanged;
				property.DescChanged -= PropertyOnDescChanged;
				property.IsEnabledChanged -= PropertyOnIsEnabledChanged;
			}
			property = camera == null ? null : camera[CameraPropertyName];
			if(property != null)
			{
				property.Changed += PropertyOnChanged;
				property.DescChanged += PropertyOnDescChanged;
				property.IsEnabledChanged += PropertyOnIsEnabledChanged;
			}
			PropertyOnDescChanged(this, EventArgs.Empty);
		}

		/// <summary>Fills the list with the allowed values and selects the value.</summary>
		public void PropertyOnDescChanged(object sender, EventArgs e)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new EventHandler(PropertyOnDescChanged), sender, e);
				return;
			}
			if(property == null || !property.IsValid)
			{
				ShowNoInfo();
				return;
			}
			BeginUpdate();
			Items.Clear();
			DropDownStyle = listStyle;
			foreach(var value in property.AllowedValues)
				Items.Add(value);
			SelectedItem = property.Value;
			EndUpdate();
			PropertyOnIsEnabledChanged(sender, e);
		}

		public void PropertyOnChanged(object sender, EventArgs e)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new EventHandler(PropertyOnChanged), sender, e);
				return;
			}
			if(property == null || !property.IsValid || !Items.Contains(property.Value))
				PropertyOnDescChanged(sender, e);
			else
				SelectedItem = property.Value;
		}

		public void PropertyOnIsEnabledChanged(object sender, EventArgs e)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new EventHandler(PropertyOnIsEnabledChanged), sender, e);
				return;
			}
			Enabled = property != null && property.IsEnabled && property.IsValid;
		}

		/// <summary>Writes the selected value; when the camera refuses it, shows the camera's value again.</summary>
		public void Save()
		{
			var selected = SelectedItem;
			if(property == null || selected == null || Equals(selected, property.Value))
				return;
			try
			{
				property.Value = selected;
			}
			catch(MarsSlrException error)
			{
				Log.Warn(CameraPropertyName + ": " + error.Message);
				PropertyOnChanged(this, EventArgs.Empty);
			}
		}

		protected override void OnFormat(ListControlConvertEventArgs e)
		{
			if(property != null && e.ListItem != null && e.ListItem.GetType() == property.ValueType)
				e.Value = property.Converter.ConvertToString(e.ListItem);
			base.OnFormat(e);
		}

		/// <summary>A drop-down list cannot show a text of its own, so the box turns editable to show NoInfoText.</summary>
		private void ShowNoInfo()
		{
			Items.Clear();
			if(DropDownStyle != ComboBoxStyle.DropDown)
			{
				listStyle = DropDownStyle;
				DropDownStyle = ComboBoxStyle.DropDown;
			}
			Text = noInfoText ?? string.Empty;
			Enabled = false;
		}
	}
}
