/*
 * Holds a dialog's options in an ordered private list and connects script calls to the game
 * runtime in Game1.GR. Script-facing methods address options by 1-based position through
 * GetOptionByPosition. The editing methods and GetConversationOptionIndex use 0-based list
 * indices. XML serialization goes through the COptions array property, which copies into and out
 * of the list. Binary loading reads an id and then COption records until the static
 * COption.BIN_EOC flag is set, and reports the end marker through Script.BIN_EOF.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using ProtoBuf;
using Mivivex.XAGE.dll;

namespace Mivivex.XAGE.Global
{

	/// <summary>
	/// With ImplicitFields.AllPublic, protobuf-net takes the public fields (id, startScriptID,
	/// ForceCenterOptions) as the contract; properties and private fields are not part of it.
	/// </summary>
	[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
	public class Conversation : IDialog {

		[XmlAttribute("id")]
		public string id;
		/// <summary>
		/// GetVisibleOptions leaves out the option whose id equals this value.
		/// </summary>
		public string startScriptID;
		public bool ForceCenterOptions;

		/// <summary>
		/// Created by the default constructor or by LoadFromBinary. An instance built from the
		/// "BIN_EOF" marker never gets one, so option members must not be used on it.
		/// </summary>
		private List<COption> optionlist;
        [XmlIgnore]
        public int OptionCount { get { return this.optionlist.Count; } }

		[XmlIgnore]
		public int ID { get { return NotImplemented.ReturnInt("ID"); } }

		[XmlIgnore]
		public bool ShowTextParser { get { return NotImplemented.ReturnBool("ShowTextParser"); } }

		private string _safeDialogID;

		private string _dialogClassInstanceID;

		/// <summary>
		/// alwaysInvisible is checked before isVisible and wins over it. An out-of-range position
		/// reads as eOptionOff.
		/// </summary>
		public DialogOptionState GetOptionState(int optionPos) {
			COption option = GetOptionByPosition(optionPos);

			if (option == null) return DialogOptionState.eOptionOff;
			if (option.alwaysInvisible) return DialogOptionState.eOptionOffForever;
			if (!option.isVisible) return DialogOptionState.eOptionOff;
			
			return DialogOptionState.eOptionOn;
		}
		/// <summary>
		/// Out-of-range positions are ignored. eOptionOn sets only isVisible and leaves
		/// alwaysInvisible alone, so an option once set to eOptionOffForever still reports
		/// eOptionOffForever.
		/// </summary>
		public void SetOptionState(int optionPos, DialogOptionState dialogueOptionState) {
			COption option = GetOptionByPosition(optionPos);
			if (option == null) {
				return;
			}

			switch (dialogueOptionState) {
				case DialogOptionState.eOptionOffForever:
					option.alwaysInvisible = true;
					option.isVisible = false;
					break;
				case DialogOptionState.eOptionOff:
					option.isVisible = false;
					break;
				case DialogOptionState.eOptionOn:
					option.isVisible = true;
					break;
				default:
					break;
			}
		}
		public string GetOptionText(int optionPos) {
			COption option = GetOptionByPosition(optionPos);
			if (option == null) {
				return string.Empty;
			}

			return option.text;
		}

		/// <summary>
		/// The current blocking script is recorded as the conversation's start script before
		/// InitConversation runs. Only after the conversation is set up is that script blocked.
		/// </summary>
		public void Start() {
			Game1.GR.csScript.ConversationStartScript = Game1.GR.csScript.CurrentBlockingScript;
			Game1.GR.RemoveOnFinishEvent();
			Game1.GR.InitConversation(this, true);

            CSScriptStatusUtil.Block(ref Game1.GR.csScript.CurrentBlockingScript);
		}
		public void Return () {
		}
		/// <summary>
		/// With sameOnly true, the call does nothing while a different conversation (by id) is
		/// current. With no current conversation, or a matching one, it returns to this
		/// conversation.
		/// </summary>
		public void Return(bool sameOnly) {
			if (Game1.GR.currentConversation != null) {
			    if (sameOnly == true && Game1.GR.currentConversation.id.StrEquals(this.id) == false)
				{
					return;
                }
			}

			Game1.GR.ReturnToConversationCSharp(this);
		}

		public bool HasOptionBeenChosen(int option) {
			return NotImplemented.ReturnBool("HasOptionBeenChosen");
		}

		public int DisplayOptions(DialogOptionSayStyle dialogOptionSayStyle = DialogOptionSayStyle.eSayUseOptionSetting) {
			return NotImplemented.ReturnInt("DisplayOptions");
		}

		/// <summary>
		/// Positions are 1-based. With 3 options, position 1 maps to index 0 and 3 to index 2,
		/// while 0 or 4 give null.
		/// </summary>
		private COption GetOptionByPosition(int optionPos) {
			if (optionPos <= 0 || optionPos > this.optionlist.Count) {
				return null;
			}

			return optionlist[optionPos - 1];
		}

		/// <summary>
		/// Computed from id on first read and cached. A later change to id is not reflected, and a
		/// null or empty result is recomputed on every read.
		/// </summary>
		public string SafeDialogID {
			get {
				if (string.IsNullOrEmpty(this._safeDialogID)) {
				    this._safeDialogID = GameContent.GetSafeID(this.id);
				}
				return this._safeDialogID;
			}
		}

		/// <summary>
		/// Builds "dialog_" + SafeDialogID and caches it the same way.
		/// </summary>
		public string DialogClassInstanceID {
			get {
				if (string.IsNullOrEmpty(this._dialogClassInstanceID)) {
					this._dialogClassInstanceID = "dialog_" + this.SafeDialogID;
				}
				return this._dialogClassInstanceID;
			}
		}

		public Conversation() {
			this.optionlist = new List<COption>();
		}

		/// <summary>
		/// Stores in the static Script.BIN_EOF whether the record read was the end marker.
		/// </summary>
		public Conversation (BinaryReader br) {
			Script.BIN_EOF = LoadFromBinary (br);
		}

		/// <summary>
		/// The static COption.BIN_EOC is cleared before the loop. The loop then depends on a
		/// COption read setting it, and the flag is shared by every load.
		/// </summary>
		public bool LoadFromBinary (BinaryReader br) {
			this.id = br.ReadString();
			if (this.id == "BIN_EOF") {
				return true;
			}
			this.optionlist = new List<COption>();
			COption.BIN_EOC = false;
			while (!COption.BIN_EOC) {
				this.optionlist.Add(new COption(br));
			}
			return false;
		}

		/// <summary>
		/// For room "r1", object "o2" and id "c3" this gives "CONVERSATION:r1~o2~c3".
		/// </summary>
		public string getNodeTag(string roomID, string objectID) {
			return "CONVERSATION:" + roomID + "~" + objectID + "~" + this.id;
		}

		public int GetNumberOfVisibleOptions() {
        	return GetVisibleOptions().Count;
		}

		/// <summary>
		/// Builds a new list over a copy of the options, leaving out the start-script option and
		/// any option with isVisible false.
		/// </summary>
		public List<COption> GetVisibleOptions() {
			List<COption> optionlist = new List<COption>();
			foreach (COption option in this.COptions) {
				if (option.id == this.startScriptID) {
					continue;
				}

				if (option.isVisible == true) {
					optionlist.Add(option);
				}
			}

			return optionlist;
		}



		/// <summary>
		/// The getter returns a new array, so resizing it does not change the list. The setter
		/// ignores null and otherwise replaces the list's contents.
		/// </summary>
		[XmlElement("COptions")]
		public COption[] COptions {
			get {
				COption[] options = new COption[optionlist.Count];
				optionlist.CopyTo(options);
				return options;
			}
			set {
				if (value == null) return;
				optionlist.Clear();
				foreach (COption option in value) optionlist.Add(option);
			}
		}   

		/// <summary>
		/// Returns the 0-based index of the first option with a matching id, or -1.
		/// </summary>
		public int GetConversationOptionIndex(string ID) {
			COption[] cArray = new COption[optionlist.Count];
			optionlist.CopyTo(cArray);
			int pos = 0;
			foreach (COption store in cArray) {
				if (store.id == ID) {
					return pos;						
				}
				pos ++;
			}

			return -1;
		}

		/// <summary>
		/// With addBlank true, the result has one more entry than there are options, and "" comes
		/// first.
		/// </summary>
		public string[] GetConversationOptionIDs(bool addBlank) 
		{
			List<string> list = new List<string>();
			if (addBlank) list.Add("");
			foreach(COption option in COptions)
			{
				list.Add(option.id);
			}

			return list.ToArray();
		}

		public void AddDialogueOption (COption item) {			
			optionlist.Add(item);
		}
		public void InsertDialogueOption(int index, COption item) {
			optionlist.Insert(index, item);
		}
		public void DeleteDialogueOption(int index) {
			optionlist.RemoveAt(index);
		}

		/// <summary>
		/// COptions[index] is read before the insert. For [A,B,C,D] and index 2, C goes to 1 giving
		/// [A,C,B,C,D], then index 3 is removed, giving [A,C,B,D].
		/// </summary>
		public void MoveDialogueOptionUp(int index) {
			if (index > 0) {
				this.InsertDialogueOption(index - 1, this.COptions[index]);
				this.DeleteDialogueOption(index + 1);
			}
		}
		/// <summary>
		/// For [A,B,C,D] and index 1, B is inserted at 3 giving [A,B,C,B,D], then index 1 is
		/// removed, giving [A,C,B,D]. The last index is ignored.
		/// </summary>
		public void MoveDialogueOptionDown(int index) {
			if (index + 1 < this.COptions.Length) {
				this.InsertDialogueOption(index + 2, this.COptions[index]);
				this.DeleteDialogueOption(index);
			}
		}
		public void SetStartScript(string startScriptID) {
			this.startScriptID = startScriptID;
		}

		/// <summary>
		/// Layout: the conversation id, then for each option its id, its actions and
		/// GAction.BIC_ExitCollection, and finally the string "BIN_EOC".
		/// </summary>
		public void WriteToBinary(BinaryWriter bw) 
		{
			bw.Write(id);
			foreach (COption option in optionlist) 
			{
				bw.Write(option.id);
				foreach (GAction oper in option.Actions) 
				{
					oper.WriteToBinary(bw);
				}
				bw.Write(GAction.BIC_ExitCollection);
			}
			bw.Write("BIN_EOC");
		}
	}
}
