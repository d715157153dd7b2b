/*
 * Stores a room ID and a texture ID for an action that sets a room's background. WriteToBinary
 * writes both string items and then the type string, and the reader takes them back in that order.
 * getID shows "<roomID>" or "<textureID>" for whichever field is unset.
 */
using System;
using System.IO;

namespace Mivivex.XAGE.Global
{
    public class ActionSetRoomTexture : GAction
    {
        //CONSTANTS
        public const int BIC = 547;


        public AItemBasicString roomID;
        public AItemBasicString textureID;

        public ActionSetRoomTexture()
            : base("SETROOMBACKGROUND")
        {
        }

        /// <summary>
        /// Both slots must hold string items; any other item throws InvalidCastException at the
        /// cast.
        /// </summary>
        public ActionSetRoomTexture(BinaryReader br)
        {
            roomID = (AItemBasicString)AItem.CreateFromBinary(br);
            textureID = (AItemBasicString)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        /// <summary>
        /// Nulls become empty string items before writing, so the fields are non-null afterwards.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (roomID == null)
                roomID = new AItemBasicString();
            roomID.WriteToBinary(bw);

            if (textureID == null)
                textureID = new AItemBasicString();
            textureID.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string roomTitle = "<roomID>";
                if (roomID != null)
                    roomTitle = roomID.str;

                string roomTexture = "<textureID>";
                if (textureID != null)
                    roomTexture = textureID.str.ToString();

                rVal = "Set Room " + roomTitle + " background to " + roomTexture;

                return rVal;
            }
        }

    }

}
