using System;
using System.ComponentModel;
using System.Globalization;

namespace Mars.quariVia.SLR.Converters
{
	/// <summary>
	/// Shows a camera enum value as its Description, or as its name with spaces for underscores.
	/// </summary>
	public class EdsEnumConverter : EnumConverter
	{
		public EdsEnumConverter(Type type)
			: base(type)
		{
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if(destinationType != typeof(string) || value == null || value.GetType() != EnumType)
				return base.ConvertTo(context, culture, value, destinationType);
			var name = Enum.GetName(EnumType, value);
			if(name == null)
				return value.ToString();
			var description = (DescriptionAttribute)Attribute.GetCustomAttribute(EnumType.GetField(name), typeof(DescriptionAttribute));
			return description != null ? description.Description : name.Replace('_', ' ');
		}
	}
}
