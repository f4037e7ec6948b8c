/*
 * Pairs each value of enum type T with display text, in Enum.GetValues order, for list controls.
 * The text comes from the value's Description attribute, which is used as a resource key when a
 * ResourceManager is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Mars.quariVia.Core.Controls
{
	public class EnumList<T>
	{
		public static IList<EnumItem<T>> GetEnumItemList(ResourceManager rm)
		{
			IList<EnumItem<T>> list = new List<EnumItem<T>>();
			foreach(T enumValue in Enum.GetValues(typeof(T)))
			{
				string enumParameter = GetEnumParameterDescription(enumValue, rm);
				EnumItem<T> item = new EnumItem<T>(enumValue, enumParameter);
				list.Add(item);
			}
			return list;
		}

		private static string GetEnumParameterDescription(T enumValue, ResourceManager rm)
		{
			FieldInfo info = enumValue.GetType().GetField(enumValue.ToString());
			DescriptionAttribute[] attributes = (DescriptionAttribute[]) info.GetCustomAttributes(typeof(DescriptionAttribute), false);
			if (attributes.Length == 0)
			{
				// Values without a Description attribute show their enum name.
				return enumValue.ToString();
			}
			string result = attributes[0].Description;
			if ((rm == null) || string.IsNullOrEmpty(result))
			{
				return result;
			}
			// A missing or empty resource entry falls back to the untranslated description.
			string localized = rm.GetString(result);
			return string.IsNullOrEmpty(localized) ? result : localized;
		}
	}
}
