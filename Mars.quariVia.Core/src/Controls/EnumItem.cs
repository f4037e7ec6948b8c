namespace Mars.quariVia.Core.Controls
{
	/// <summary>An enum value with the text a list shows for it.</summary>
	public class EnumItem<T>
	{
		public EnumItem(T value, string title)
		{
			Value = value;
			Title = title;
		}

		public T Value { get; private set; }

		public string Title { get; private set; }

		public override string ToString()
		{
			return Title;
		}
	}
}
