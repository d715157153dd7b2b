#pragma warning disable 1591
namespace Awakener
{
	using System;
	
	public static class ExtensionMethodsUtil
	{
		/// <summary>
		/// Any nonzero int gives true, so -1 and 2 both give true. ToInt maps true to 1 and false
		/// to 0.
		/// </summary>
		public static bool ToBool(this int i) { return Convert.ToBoolean(i); }
		public static int ToInt(this bool b) { return Convert.ToInt32(b); }
	} // end ExtensionMethodsUtil
} // end Awakener
