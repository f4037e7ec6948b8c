namespace Mars.Common.Interfaces
{
	public interface ICameraInfo
	{
		string DisplayName { get; }

		string InternalName { get; }
	}
}
