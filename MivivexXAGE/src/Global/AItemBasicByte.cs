/*
 * Wraps one byte as a script item that can be converted from int, float or numeric string items,
 * compared with six ordering operators and written as a type code followed by the value.
 * CompareWith first converts its right-hand item through CastToByte.
 */
#define USE_POOLS
using System;
using System.IO;
using System.Xml.Serialization;

namespace Mivivex.XAGE.Global
{
	public class AItemBasicByte : AItem
	{
        public const int BIC = 3;
        public byte bVal;
		public AItemBasicByte () : base()
		{
		}
		public AItemBasicByte(byte byteValue)
		{	
			this.bVal = byteValue;
		}
		
		public override string ToString()
		{
			return bVal.ToString();
		}

		public static AItemBasicByte CastToByte(AItem item)
		{
			AItemBasicByte bByte2 = item as AItemBasicByte;
			if (bByte2 != null)
			{
				return bByte2;
			}
			else
			{		
				AItemBasicInt bByte2Int = item as AItemBasicInt;
				if (bByte2Int != null)
				{
					// Keeps only the low eight bits, so an int 256 becomes 0 and 260 becomes 4.
					return GetNextFromPool((byte)bByte2Int.iVal);
				}
				else
				{
					AItemBasicFloat bByte2Float = item as AItemBasicFloat;
					if (bByte2Float != null)
					{
						// The cast drops the fraction, so 2.7 becomes 2.
						return GetNextFromPool((byte)bByte2Float.fVal);
					}
					else
					{					
						AItemBasicString bByte2Str = item as AItemBasicString;
						if (bByte2Str != null)
						{
							if (GlobalStringHelper.IsNumeric(bByte2Str.str))
							{
								// Read as a float and narrowed as a float item is: "2.5" becomes 2, and
								// "300" becomes 44, as the int 300 does.
								return GetNextFromPool((byte)Convert.ToSingle(bByte2Str.str));
							}
							else
							{
								// Non numeric entry
								return GetNextFromPool(0);
							}
						}
					}
				}
			}
			
			// Null or any other item type gives null, which CompareWith treats as a false result.
			return null;
		}	

		public override bool CompareWith(AItem other, string condition)
		{
			AItemBasicByte sByte2 = CastToByte(other);
			// A byte 5 compared "<" with an int 260 narrows 260 to 4, so the result is false.
			if (sByte2 != null)
			{				
				// Operators other than ==, !=, <, <=, > and >= fall through to false.
				switch (condition)
				{
					case "==":
					if (this.bVal == sByte2.bVal)
					{
						return true;
					}
					break;
					
					case "!=":
					if (this.bVal != sByte2.bVal)
					{
						return true;
					}
					break;
					
					case "<":
					if (this.bVal < sByte2.bVal)
					{
						return true;
					}
					break;
					
					case "<=":
					if (this.bVal <= sByte2.bVal)
					{
						return true;
					}
					break;
					
					case ">":
					if (this.bVal > sByte2.bVal)
					{
						return true;
					}
					break;
					
					case ">=":
					if (this.bVal >= sByte2.bVal)
					{
						return true;
					}
					break;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Off by default, so GetNextFromPool allocates; when on, items come from the shared pool.
		/// </summary>
		public static bool usePool = false;
		
		static QuickPool<AItemBasicByte> pool = new QuickPool<AItemBasicByte>(200);
		public static AItemBasicByte GetNextFromPool(byte initByte)
		{
			// USE THIS FUNCTION INSTEAD OF NEW. WE WILL STORE THEM
			// IN A BIG POOL.
			
			AItemBasicByte newItem;
			if (usePool == true)
			{
				newItem = pool.GetNewValidObject();		
			}
			else
			{
				newItem = new AItemBasicByte();
			}
			 
			 newItem.bVal = initByte;
			 
			 return newItem;
			 
					
		}

		public AItemBasicByte(BinaryReader br)
		{
			// Reads only the value byte; the type code is not read here.
			this.bVal = br.ReadByte();
		}

		public override void WriteToBinary(BinaryWriter bw)
		{
			// type
			bw.Write(BIC);

			bw.Write(this.bVal);
		}
	}
}
