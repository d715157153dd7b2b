using System;

namespace System.ComponentModel
{
	/// <summary>
	/// Minimal attribute types so members marked with them compile; constructor arguments are
	/// discarded and carry no behaviour.
	/// </summary>
	public sealed class BrowsableAttribute : Attribute
	{
		public BrowsableAttribute (bool dummy) {}

	}

	public sealed class CategoryAttribute : Attribute
	{
		public CategoryAttribute (string dummy) {}
	}

	public sealed class DescriptionAttribute : Attribute
	{
		public DescriptionAttribute (string dummy) {}
	}

	public sealed class ReadOnlyAttribute : Attribute
	{
		public ReadOnlyAttribute (bool dummy) {}
	}
	
	public sealed class DisplayName : Attribute
	{
		public DisplayName (string dummy) {}
	}
}
