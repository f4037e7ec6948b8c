using System;

namespace Mars.Common.Controls
{
	/// <summary>
	/// Marks a form that the main window closes by itself, e.g. before it locks or reconnects.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class AutoCloseFormAttribute : Attribute
	{
	}
}
