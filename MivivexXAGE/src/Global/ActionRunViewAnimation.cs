/*
 * Describes an action in which an object plays a numbered view animation with a frame delay and
 * optional loop, reverse and skip flags. It is serialised as six items followed by the type
 * string. The BinaryReader constructor reads the items in the same order that WriteToBinary writes
 * them after the action code, so the two methods must be changed together. The loop, goBackwards
 * and skip fields carry XNA ContentSerializer Optional attributes, which let XNA content files
 * leave them out.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Content;

namespace Mivivex.XAGE.Global
{
    public class ActionRunViewAnimation : GAction
    {
        //CONSTANTS
        public const int BIC = 543;

        public AItemObject performer;
        public AItem viewAnimNum;   //Order matters - viewAnimNum is defined before delay & loop
        public AItem delay;
        [ContentSerializer(Optional = true)]
        public AItemBasicBool loop;
        [ContentSerializer(Optional = true)]
        public AItemBasicBool goBackwards;
        [ContentSerializer(Optional = true)]
        public AItemBasicBool skip;

        public ActionRunViewAnimation()
            : base("RUNVIEWANIMATION")
        {
        }

        public ActionRunViewAnimation(BinaryReader br)
        {
            // viewAnimNum and delay are read as plain AItem, so they accept any item kind. The
            // other four slots are cast, and a mismatched item throws InvalidCastException.
            performer = (AItemObject)AItem.CreateFromBinary(br);
            viewAnimNum = AItem.CreateFromBinary(br);
            delay = AItem.CreateFromBinary(br);
            loop = (AItemBasicBool)AItem.CreateFromBinary(br);
            goBackwards = (AItemBasicBool)AItem.CreateFromBinary(br);
            skip = (AItemBasicBool)AItem.CreateFromBinary(br);
            type = br.ReadString();
        }

        /// <summary>
        /// Null fields are replaced with default items first, so writing changes the object, and a
        /// later read of the stream yields non-null fields.
        /// </summary>
        public override void WriteToBinary(BinaryWriter bw)
        {
            bw.Write(BIC);

            if (performer == null)
                performer = new AItemObject();
            performer.WriteToBinary(bw);

            if (viewAnimNum == null)
                viewAnimNum = new AItem();
            viewAnimNum.WriteToBinary(bw);

            if (delay == null)
                delay = new AItem();
            delay.WriteToBinary(bw);

            if (loop == null)
                loop = new AItemBasicBool();
            loop.WriteToBinary(bw);

            if (goBackwards == null)
                goBackwards = new AItemBasicBool();
            goBackwards.WriteToBinary(bw);

            if (skip == null)
                skip = new AItemBasicBool();
            skip.WriteToBinary(bw);

            if (type == null)
                type = String.Empty;
            bw.Write(type);
        }

        public override string getID
        {
            get
            {
                string rVal = null;

                string characterID = "<character>";
                if (performer != null)
                    characterID = performer.objectID;

                string viewAnimNumStr = String.Empty;
                if (viewAnimNum != null)
                    viewAnimNumStr = viewAnimNum.ToString();

                // An item whose ToString is empty also shows the placeholder.
                if (viewAnimNumStr == String.Empty)
                    viewAnimNumStr = "<view anim>";

                rVal = characterID + " performs view anim no. " + viewAnimNumStr;

                if (delay != null)
                    rVal = rVal + " with a frame delay of " + delay.ToString();

                // The suffixes appear in the order loop, skip, backwards, which differs from the
                // order on disk. Example: performer "ego", with items whose ToString gives "3" and
                // "5" and loop true, produces "ego performs view anim no. 3 with a frame delay of
                // 5, indefinately".
                if ((loop != null) && (loop.bVal))
                    rVal = rVal + ", indefinately";

                if ((skip != null) && (skip.bVal))
                    rVal = rVal + " (skip)";

                if ((goBackwards != null) && (goBackwards.bVal))
                    rVal = rVal + " (backwards)";

                return rVal;
            }
        }

    }

}
