/*
 * Wraps one string as a script item that can be built from any basic item or a GUI control,
 * compared for equality ignoring case, and written as a type code followed by the text.
 * CompareWith first converts its right-hand item through CastToString.
 */
#define USE_POOLS
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
	/// <summary>
	/// An AItem string is simply this, with operations to add, subtract and
	/// cast to other values in a safe way.
	/// </summary>
	public class AItemBasicString : AItem
	{		
		public const int BIC = 7;
		public string str;
		public AItemBasicString()
		{
		}

		public AItemBasicString(string str)
		{
			this.str = str;
		}

		public override string ToString()
		{
			// Quoted for display, so abc prints as 'abc'; CastToString returns the bare text.
			return "'" + str + "'";
		}

		/// <summary>
		/// Returns this as a string
		/// </summary>
		/// <param name="item">Item.</param>
		public static string CastToString(AItem item)
		{
			AItemBasicString itemStr = item as AItemBasicString;
			if (itemStr != null)
			{
				return itemStr.str;
			}
			else
			{
				AItemBasicBool itemBool = item as AItemBasicBool;
				if (itemBool != null)
				{
					// Gives "True" or "False", unlike the lowercase AItemBasicBool.ToString;
					// CompareWith ignores case, so both forms match.
					return itemBool.bVal.ToString();
				}
				else
				{
					AItemBasicByte itemByte = item as AItemBasicByte;
					if (itemByte != null)
					{
						return itemByte.bVal.ToString();
					}
					else
					{
						AItemBasicInt itemInt = item as AItemBasicInt;
						if (itemInt != null)
						{
							return itemInt.iVal.ToString();
						}
						
						AItemBasicFloat itemFloat = item as AItemBasicFloat;
						if (itemFloat != null)
						{
							return itemFloat.fVal.ToString();
						}
						else
						{
							AItemGUIControl itemGUI = item as AItemGUIControl;
							if (itemGUI != null)
							{
								// A GUI control becomes its control ID, so a string can be
								// compared against a control.
								return itemGUI.controlID;
							}
						}
					}
				}
			}
				
			// Null for a null item or any other item type.
			return null;
		}
	
		
		public override bool CompareWith(AItem other, string condition)
		{
			string str2 = CastToString(other);
			switch (condition)
			{
				case "==":
				// Ordinal and case-insensitive; String.Compare orders null before any string, so
				// an item that cannot be cast equals only a null str.
				if (String.Compare(this.str, str2,StringComparison.OrdinalIgnoreCase) == 0)
				{
					return true;
				}
				break;
				
				case "!=":
				if (String.Compare(this.str, str2, StringComparison.OrdinalIgnoreCase) != 0)
				{
					return true;
				}
				break;
			}
			
			return false;
		}
		
		public static bool usePool = false;
		public static string GetValue(AItemBasicString aItemBasicString)
		{
			if (aItemBasicString == null)
			{
				// A null item gives an empty string rather than null.
				return string.Empty;
			}
			else
			{
				return aItemBasicString.str;
			}
		}

		static QuickPool<AItemBasicString> pool = new QuickPool<AItemBasicString>(200);
		public static AItemBasicString GetNextFromPool(string initStr)
		{
			// USE THIS FUNCTION INSTEAD OF NEW. WE WILL STORE THEM
			// IN A BIG POOL.
			
			AItemBasicString newItem;
			if (usePool == true)
			{
				newItem = pool.GetNewValidObject();
			}
			else
			{
				newItem = new AItemBasicString();
			}
			 
			newItem.str = initStr;
			
			return newItem;
		}

		public AItemBasicString(BinaryReader br)
		{
			// Reads only the text; the type code is not read here.
			this.str = br.ReadString();
		}

		public override void WriteToBinary(BinaryWriter bw)
		{
			// type
			bw.Write(BIC);


			// handle null values
			if (this.str == null)
				this.str = "";

			// The null check above replaces str with an empty string on the item itself, so a null
			// value reads back as empty.
			bw.Write(this.str);
		}

	}

}
