using System;

namespace Mars.quariVia.Core.Options
{
	/// <summary>
	/// The pages an OptionsForm shows: Generic30 the files and their names, Generic30_Wi the
	/// image, Generic the general ones, Voice the voice commands, Security the reset of all
	/// settings. Connectivity has no settings here and shows no page.
	/// </summary>
	[Flags]
	public enum OptionPage
	{
		Generic30 = 1,
		Generic30_Wi = 2,
		Generic = 4,
		Voice = 8,
		Connectivity = 16,
		Security = 32
	}
}
