/*
 * Wraps one bool as a script item that can be converted from other items, compared with == or !=
 * and written as a type code followed by the value.
 */
#define USE_POOLS
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
	public class AItemBasicBool : AItem
	{
		public const int BIC = 2;
		public bool bVal;
		public AItemBasicBool () : base()
		{
		}

		public AItemBasicBool(bool boolValue)
		{	
			bVal = boolValue;
		}
		
		public override string ToString()
		{
			// Lowercase, so true prints as "true" rather than "True".
			return bVal.ToString().ToLower();
		}

		/// <summary>
		/// Returns this as a boolean
		/// </summary>
		/// <param name="item">Item.</param>
		public static AItemBasicBool CastToBool(AItem item)
		{
			AItemBasicBool bBool2 = item as AItemBasicBool;
			if (bBool2 != null)
			{
				return bBool2;
			}
			else
			{
				// Strings count only when they read true or false ignoring case, so "TRUE" gives
				// true.
				AItemBasicString bBool2Str = item as AItemBasicString;
				if (bBool2Str != null)
				{
					if (String.Compare(bBool2Str.str, "TRUE", StringComparison.OrdinalIgnoreCase) == 0)
					{
						return GetNextFromPool(true);
					}
					if (String.Compare(bBool2Str.str, "FALSE", StringComparison.OrdinalIgnoreCase) == 0)
					{
						return GetNextFromPool(false);
					}
				}

				// Null, other item types and other strings all become false.
				return new AItemBasicBool(false);
			}
		}	
		
		public override bool CompareWith(AItem other, string condition)
		{
			bool sBool2 = CastToBool(other).bVal;
			// Only == and != are handled; any other condition gives false.
			switch (condition)
			{
				case "==":
				if (this.bVal == sBool2)
				{
					return true;
				}
				break;
				
				case "!=":
				if (this.bVal != sBool2)
				{
					return true;
				}
				break;
			}
			
			return false;
		}
		
		/// <summary>
		/// Off by default, so GetNextFromPool allocates a new item on each call.
		/// </summary>
		public static bool usePool = false;
		static QuickPool<AItemBasicBool> pool = new QuickPool<AItemBasicBool>(200);
		public static AItemBasicBool GetNextFromPool(bool initBool)
		{
			// USE THIS FUNCTION INSTEAD OF NEW. WE WILL STORE THEM
			// IN A BIG POOL.
			
			AItemBasicBool newItem;
			if (usePool == true)
			{
				newItem = pool.GetNewValidObject();
			}
			else
			{
				newItem = new AItemBasicBool();
			}
			 
			newItem.bVal = initBool;
			
			return newItem;
			 
					
		}

		public AItemBasicBool(BinaryReader br)
		{
			// Reads only the value; the type code that WriteToBinary writes first is not read
			// here.
			this.bVal = br.ReadBoolean();
		}

		public override void WriteToBinary(BinaryWriter bw)
		{
			// type
			bw.Write(BIC);
			
			bw.Write(this.bVal);
		}
	}
}
