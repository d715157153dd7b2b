/*
 * Converts int to bool, any nonzero value giving true, and bool to int as 1 or 0.
 */
#pragma warning disable 1591
namespace Awakener
{
	using System;
	
	public static class ExtensionMethodsUtil
	{
		public static bool ToBool(this int value) { return Convert.ToBoolean(value); }
		public static int ToInt(this bool value) { return Convert.ToInt32(value); }
	} // end ExtensionMethodsUtil
} // end Awakener
