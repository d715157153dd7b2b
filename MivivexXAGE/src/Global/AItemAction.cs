#define USE_POOLS
using System.ComponentModel;
using System.IO;

namespace Mivivex.XAGE.Global
{
	/// <summary>
	/// Actions are a special case of string literal: they have a type
	/// of their own and default in FastCall behaviour to script declaration
	/// </summary>
	public class AItemAction : AItemBasicString
	{
        #region Constructors
		/// <summary>
		/// Type code 1 marks an action. The payload is laid out the same as AItemBasicString, which
		/// uses 7.
		/// </summary>
		public const int BIC = 1;
		[Browsable(false)]
		public AItemAction() : base()
		{
		}

		[Browsable(false)]
		public AItemAction(string str) : base(str)
		{
		}
        #endregion

		public AItemAction(BinaryReader br)
		{
			this.str = br.ReadString();
		}

        public override void WriteToBinary(BinaryWriter bw)
        {
            // type
            bw.Write(BIC);

           
            // handle null values
            if(str == null)
                this.str = "";

            // Null is stored and written as an empty string, as in the base class.
            bw.Write(this.str);
        }
    }
}
