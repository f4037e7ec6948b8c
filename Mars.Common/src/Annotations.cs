using System;

namespace Mars.Common
{
	/// <summary>
	/// Marks a value that may be null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Delegate)]
	public sealed class CanBeNullAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a value that is never null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Delegate)]
	public sealed class NotNullAttribute : Attribute
	{
	}
}
