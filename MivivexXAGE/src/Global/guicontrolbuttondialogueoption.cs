/*
 * A button standing for one conversation option. Clicking it runs that option through the game's
 * main-thread runner while cut-scene status is set. The button keeps the conversation and option
 * objects plus string ids for the room, character, conversation and option.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Mivivex.XAGE.Global
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GUIControlButtonDialogueOption : GUIControlButton
    {
        public Conversation Conversation;
        public COption conversationOption;
        public string roomID;
        public string characterID;
        public string conversationID;
        public string optionID;

        /// <summary>
        /// With no option, only click is set. Otherwise the status is set to the start value before
        /// the run and restored only when the run returns false; after a successful run it stays
        /// set. The option's text is passed only when its say flag is on, otherwise an empty string
        /// is passed.
        /// </summary>
        public override void DoClick(ref GameContent GC, ref GObject PLAYER)
        {
            this.click = true;
            COption co = this.conversationOption;

            if (co != null)
            {
                String tmpCutSceneStatus = GC.cutSceneStatus;
                GC.cutSceneStatus = "CUTSCENESTART";
                
                string sayText = string.Empty;
                
                
                if (co.say)
                {
                    sayText = co.text;
                }
                
                bool runRet = Mivivex.XAGE.dll.Game1.GR.RunConversationOptionOnMainThread(this.Conversation, conversationOption.id, sayText);

                if (!runRet)
                {
                    GC.cutSceneStatus = tmpCutSceneStatus;
                }




            }




        }


        #region No longer used? 
        public Vector2 size = new Vector2(0, 0);
        public List<string> lines = new List<string>();
        public List<Vector2> positions = new List<Vector2>();

        /// <summary>
        /// The arguments are ignored. The implicit base constructor chain still runs InitGUI.
        /// </summary>
        public GUIControlButtonDialogueOption(string Name, int X, int Y)
        {
            // nothing.
        }

        public override void Draw(ref GameContent GC, ref GObject PLAYER, GraphicsDevice graphics, SpriteBatch spriteBatch, Vector2 buttonPos, SpriteFont VerbFont, Color buttonColour)
        {
        }
        #endregion
    }

}
