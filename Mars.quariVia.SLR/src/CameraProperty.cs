using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CameraBody;
using Mars.Common.Tools;
using Mars.quariVia.SLR.Converters;

namespace Mars.quariVia.SLR
{
	/// <summary>
	/// One property of a camera body: the value last reported (null until the camera is
	/// initialised), the values the body allows now and whether it can be set. Setting Value writes
	/// it to the body, which reports it back through Changed. DescChanged tells that the allowed
	/// values changed, IsEnabledChanged that it became settable or not.
	/// </summary>
	public class CameraProperty
	{
		private static readonly Dictionary<CameraPropertyName, Type> valueTypes = new Dictionary<CameraPropertyName, Type>
		{
			{ CameraPropertyName.ProductName, typeof(string) },
			{ CameraPropertyName.BodyId, typeof(string) },
			{ CameraPropertyName.Owner, typeof(string) },
			{ CameraPropertyName.FirmwareVersion, typeof(string) },
			{ CameraPropertyName.AeMode, typeof(AeMode) },
			{ CameraPropertyName.AfMode, typeof(AfMode) },
			{ CameraPropertyName.DriveMode, typeof(DriveMode) },
			{ CameraPropertyName.Iso, typeof(IsoSpeed) },
			{ CameraPropertyName.WhiteBalance, typeof(WhiteBalance) },
			{ CameraPropertyName.WbAdjust, typeof(WhiteBalanceShift) },
			{ CameraPropertyName.ImageQuality, typeof(ImageQuality) },
			{ CameraPropertyName.MeteringMode, typeof(MeteringMode) }
		};

		private readonly Camera camera;
		private readonly BodySetting setting;
		private object value;

		internal CameraProperty(Camera camera, CameraPropertyName name, BodySetting setting)
		{
			this.camera = camera;
			this.setting = setting;
			Type type;
			ValueType = valueTypes.TryGetValue(name, out type) ? type : typeof(int);
			Converter = ValueType.IsEnum ? new EdsEnumConverter(ValueType) : TypeDescriptor.GetConverter(ValueType);
		}

		public Type ValueType { get; private set; }

		public TypeConverter Converter { get; private set; }

		public object Value
		{
			get { return value; }
			set { camera.Write(setting.Name, ToBody(value)); }
		}

		/// <summary>True when the body has reported a value and it is one of the allowed values.</summary>
		public bool IsValid
		{
			get
			{
				var current = value;
				if(current == null)
					return false;
				var allowed = AllowedValues;
				return allowed.Count == 0 || allowed.Contains(current);
			}
		}

		/// <summary>Whether the body takes a new value now.</summary>
		public bool IsEnabled
		{
			get { return setting.Writable; }
		}

		/// <summary>The values the body allows now; empty where it takes any value of the type.</summary>
		public IList<object> AllowedValues
		{
			get
			{
				var allowed = setting.Allowed;
				return allowed == null ? new List<object>() : allowed.Select(code => FromBody(code)).ToList();
			}
		}

		public event EventHandler Changed;

		public event EventHandler DescChanged;

		public event EventHandler IsEnabledChanged;

		public override string ToString()
		{
			var current = value;
			return current == null ? string.Empty : Converter.ConvertToString(current);
		}

		/// <summary>Takes the body's value and raises Changed on the calling thread.</summary>
		internal void Load()
		{
			value = FromBody(setting.Value);
			Changed.RaiseSafe(this, EventArgs.Empty);
		}

		/// <summary>Takes the body's value at once and raises Changed through the camera.</summary>
		internal void Refresh()
		{
			value = FromBody(setting.Value);
			camera.Post(() => Changed.RaiseSafe(this, EventArgs.Empty));
		}

		internal void RaiseDescChanged()
		{
			camera.Post(() => DescChanged.RaiseSafe(this, EventArgs.Empty));
		}

		internal void RaiseIsEnabledChanged()
		{
			camera.Post(() => IsEnabledChanged.RaiseSafe(this, EventArgs.Empty));
		}

		private object ToBody(object newValue)
		{
			var shift = newValue as WhiteBalanceShift;
			if(shift != null)
				return new[] { shift.AB, shift.GM };
			if(newValue != null && ValueType != typeof(string))
				return Convert.ToInt32(newValue);
			return newValue;
		}

		private object FromBody(object bodyValue)
		{
			if(bodyValue == null)
				return null;
			if(ValueType.IsEnum)
				return Enum.ToObject(ValueType, (int)bodyValue);
			var pair = bodyValue as int[];
			if(pair != null)
				return new WhiteBalanceShift { AB = pair[0], GM = pair[1] };
			return bodyValue;
		}
	}
}
