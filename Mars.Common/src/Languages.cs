using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Mars.Common
{
	public class Language
	{
		public Language(CultureInfo culture)
		{
			Id = culture.Name;
			Name = culture.NativeName;
		}

		/// <summary>
		/// The culture name ("en", "de", ...), as the Language setting keeps it.
		/// </summary>
		public string Id { get; private set; }

		public string Name { get; private set; }

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// The languages the program has texts for: the neutral English of its own assemblies, and
	/// each culture folder beside them holding the program's satellite resources.
	/// </summary>
	public static class Languages
	{
		private const string DefaultId = "en";
		private static List<Language> list = new List<Language> { new Language(CultureInfo.GetCultureInfo(DefaultId)) };
		private static Language selected = list[0];

		public static IList<Language> List
		{
			get { return list.AsReadOnly(); }
		}

		public static Language SelectedLanguage
		{
			get { return selected; }
		}

		/// <summary>
		/// Choosing a language sets the UI culture of this thread and of threads started later;
		/// an id the program has no texts for chooses English.
		/// </summary>
		public static string SelectedId
		{
			get { return selected.Id; }
			set
			{
				selected = list.FirstOrDefault(l => string.Equals(l.Id, value, StringComparison.OrdinalIgnoreCase)) ?? list[0];
				var culture = CultureInfo.GetCultureInfo(selected.Id);
				Thread.CurrentThread.CurrentUICulture = culture;
				CultureInfo.DefaultThreadCurrentUICulture = culture;
			}
		}

		/// <summary>
		/// A folder counts when it is named after a culture and holds the satellite of the program
		/// (the entry assembly, else the caller).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LoadList()
		{
			var program = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
			var satellite = program.GetName().Name + ".resources.dll";
			var found = new List<Language> { new Language(CultureInfo.GetCultureInfo(DefaultId)) };
			foreach(var folder in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory))
			{
				if(!File.Exists(Path.Combine(folder, satellite)))
					continue;
				CultureInfo culture;
				try
				{
					culture = CultureInfo.GetCultureInfo(Path.GetFileName(folder));
				}
				catch(CultureNotFoundException)
				{
					continue;
				}
				if(found.All(l => l.Id != culture.Name))
					found.Add(new Language(culture));
			}
			list = found;
			selected = list.FirstOrDefault(l => l.Id == selected.Id) ?? list[0];
		}
	}
}
