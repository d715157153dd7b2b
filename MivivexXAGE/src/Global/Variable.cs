#region Using directives

using System;

#endregion



namespace Mivivex.XAGE.Global
{
	/// <summary>
	/// Used to set local variables and also as the basis for the VariableList class (which supports lists)
	/// </summary>
	[System.Xml.Serialization.XmlInclude(typeof(Variable))]
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
	[System.Xml.Serialization.XmlInclude(typeof(VariableList))]
	public class Variable
	{
		public enum Manipulate { Set, Change, Return }

		public const string cEqualTo = "==";
		public const string cNotEqualTo = "!=";
		public const string cLessThan = "<";
		public const string cLessThanOrEqualTo = "<=";
		public const string cGreaterThan = ">";
		public const string cGreaterThanOrEqualTo = ">=";

		/// <summary>
		/// The literal operators that join conditions. (AND = all conditions must be met. OR = only one condition must be met. NONE = only the following condition needs to be met
		/// </summary>
		public const string ljAND = "AND";
		public const string ljOR = "OR";
		public const string ljNONE = "NONE";

		/// <summary>
		/// Used to specify what to do to the local variable when setting - can also be used to specify what to do in some operations.
		/// </summary>
		public const string ctIncreasedBy = "+=";
		public const string ctDecreasedBy = "-=";
		public const string ctMultipliedBy = "*=";
		public const string ctDividedBy = "/=";

		/// <summary>
		/// Marks user variable ids. CastToVariable and GetReadableVariable pass prefixed names
		/// through unchanged, and GetNextFromPool adds the prefix when it is missing.
		/// </summary>
		internal static string prefix="$";
		public static string[] RefTypes = { "Value", "Variable", "Script Result" };
		
		/// <summary>
		/// This needs be be changed if there is a change to the list of available types
		/// </summary>
		static public string[] AlternativeVerbList = { "Open", "Close", "Pick up", "Look at", "Talk to", "Use", "Push", "Pull" };

		public const string vtString = "S";
		public const string vtNumber = "N";
		public const string vtBool = "B";
		public const string vtList = "L";

		public const string rtValue = "V";
		public const string rtValueReadable = "Value";

		public const string rtVarRef = "VR";
		public const string rtVarRefReadable = "Variable";

		public const string rtScriptResult = "SR";
		public const string rtScriptResultReadable = "Script Result";
		
		/// <summary>
		/// used with script references
		/// </summary>
		public static string[] VariableTypes = { "S", "N", "B" };
		/// <summary>
		/// Built from VariableTypes through GetReadableVariableType, so the two arrays line up
		/// index for index: "S" to "String", "N" to "Number", "B" to "Bool".
		/// </summary>
		public static string[] VariableTypesReadable = {GetReadableVariableType("S"),
														 GetReadableVariableType("N"),
														 GetReadableVariableType("B") };

		
		#region Variables and List properties (Variable and VariableList respectively)
		public const string vName = "NAME";
		public const string vInRoom = "INROOM";
		public const string vOnWalkTo = "ONWALKTO";
		public const string vOnLookAt = "ONLOOKAT";
		public const string vOnPickUp = "ONPICKUP";
		public const string vOnTalkTo = "ONTALKTO";
		public const string vOnPush = "ONPUSH";
		public const string vOnPull = "ONPULL";
		public const string vOnOpen = "ONOPEN";
		public const string vOnClose = "ONCLOSE";
		public const string vOnUse = "ONUSE";
		public const string vActiveInventory = "ACTIVEINVENTORY";
		public const string vNoVariable = "NOVARIABLE";
		public const string vAlternativeVerb = "ALTERNATIVE";
		public const string vCurrentFrame = "CURRENTFRAME";
		public const string vCurrentViewAnimFrameNumber = "CURRENTVIEWANIMFRAMENUM";
		public const string vCurrentViewAnimNumber = "CURRENTVIEWANIMNUM";
		public const string vXPos = "XPOS";
		public const string vYPos = "YPOS";
		public const string vXYPos = "XYPOS";
		public const string vZPos = "ZPOS";
		public const string vVisible = "VISIBLE";
		public const string vEnabled = "ENABLED";

		//colours exploded to allow SetSPProperties to work
		public const string vColourAll = "COLOUR";
		public const string vColourRed = "COLOUR-RED";
		public const string vColourGreen = "COLOUR-GREEN";
		public const string vColourBlue = "COLOUR-BLUE";
		public const string vColourAlpha = "COLOUR-ALPHA";
		
		public const string vTransparency = "TRANSPARENCY";
		public const string vWalkSpeed = "WALKSPEED";
		public const string vScale = "SCALE";
		public const string vViewWalk = "VIEW-WALK";
		public const string vViewTalk = "VIEW-TALK";
		public const string vMode = "MODE";
		public const string vIsMoving = "MOVING";
		public const string vIsTalking = "TALKING";

		public const string vWidth = "WIDTH";
		public const string vHeight = "HEIGHT";

		public const string vNormalFrame = "NORMALFRAME";

		public const string vText = "TEXT";
		
		#endregion

		static public AItem CastToVariable(string variableStr, AItem item)
		{
			// Expressions are passed through uncast, since their value is only known when they are
			// evaluated.
			if (item is AItemExpression)
				return item;

			switch (variableStr)
			{
				#region Properties

				case Variable.vXPos:
				case Variable.vZPos:
				case Variable.vYPos:
					// Position properties are coerced to ints, so a value like "12" becomes an int
					// item.
					return AItemBasicInt.CastToInt(item);

				case Variable.vColourRed:
				case Variable.vColourGreen:
				case Variable.vColourBlue:
				case Variable.vColourAlpha:
					// Colour channels are coerced to bytes, one per red, green, blue and alpha
					// component.
					return AItemBasicByte.CastToByte(item);

				case Variable.vCurrentFrame:
					// The frame is always stored as a string item, even when item is numeric.
					return new AItemBasicString(AItemBasicString.CastToString(item));
				#endregion

			}

			// Prefixed names and unknown codes alike return item unchanged.
			if (variableStr.StartsWith(prefix))
				return item;
				
			return item;

		}

		/// <summary>
		/// Gets an easily readable text for a property or event code, for instance the object is picked up (= onPickUp)
		/// </summary>
		public static string GetReadableVariable(string str)
		{
			switch (str)
			{
				case vOnWalkTo: return "onWalkTo";
				case vOnLookAt: return "onLookAt";
				case vOnPickUp: return "onPickUp";
				case vOnTalkTo: return "onTalkTo";
				case vOnPush: return "onPush";
				case vOnPull: return "onPull";
				case vOnOpen: return "onOpen";
				case vOnClose: return "onClose";
				case vOnUse: return "onUse";
				case vName: return "Name";
				case vInRoom: return "inRoom";
				case vAlternativeVerb: return "Alternative Verb";
				case vActiveInventory: return "Active Inventory";
				case vCurrentFrame: return "Frame";
				case vCurrentViewAnimNumber: return "ViewAnim number";
				case vCurrentViewAnimFrameNumber: return "ViewAnim Frame number";

				case vXYPos: return "XY position";
				case vXPos: return "X position";
				case vYPos: return "Y position";
				case vZPos: return "Z position";
				case vVisible: return "Visible";
				case vEnabled: return "Enabled";

				case vColourAll: return "Colour";
				case vColourRed: return "Colour (Red)";
				case vColourGreen: return "Colour (Green)";
				case vColourBlue: return "Colour (Blue)";
				case vColourAlpha: return "Colour (Alpha)";

				case vTransparency: return "Transparency";
				case vWalkSpeed: return "Walk Speed";
				case vScale: return "Scale";
				case vViewWalk: return "Walk View";
				case vViewTalk: return "Talk View";
				case vNoVariable: return vNoVariable;
			}

			// User variables show their own name. Any other unknown code gets a "NOT FOUND" marker
			// so it stands out in the editor.
			if (str.StartsWith(prefix))
				return str;

			return str+"(NOT FOUND - Variable.cs)";
		}

		/// <summary>
		/// Gets an easily readable text
		/// </summary>
		public static string GetReadableCondition(string str)
		{
			switch (str)
			{
				case cEqualTo:
					return "equal to";
				case cNotEqualTo:
					return "not equal to";
				case cLessThan:
					return "less than";
				case cLessThanOrEqualTo:
					return "less than or equal to";
				case cGreaterThan:
					return "greater than";
				case cGreaterThanOrEqualTo:
					return "greater than or equal to";
			}
			// Unknown operators, including the join words AND, OR and NONE, show as a
			// "<condition>" placeholder.
			return "<condition>";
		}

		/// <summary>
		/// Gets an easily readable text from the code that is used to represent a type
		/// </summary>
		public static string GetReadableVariableType( string str)
		{
			switch (str)
			{
				case vtBool:
					return "Bool";
				case vtNumber:
					return "Number";
				case vtString:
					return "String";
			}
			// vtList has no case, so a list type shows as "<type>".
			return "<type>";
			}
		
		/// <summary>
		/// Receives an easily readable text and gets the code used to represent a type
		/// </summary>
		public static string GetVariableType(string str)
		{
			// Case-insensitive, so "bool", "Bool" and "BOOL" all map to "B". Any unmatched text
			// falls back to string, and a null str throws.
			switch (str.ToUpper())
			{
				case "BOOL":
					return Variable.vtBool;
				case "NUMBER":
					return Variable.vtNumber;
				case "STRING":
					return Variable.vtString;
			}
			return Variable.vtString;
		}

		/// <summary>
		/// Receives an easily readable text and gets the code used to represent a type
		/// </summary>
		public static string GetReferenceType(string str)
		{
			// Exact, case-sensitive match on the readable labels. Anything else yields an empty
			// string.
			switch (str)
			{
				case rtValueReadable: return rtValue;
				case rtVarRefReadable: return rtVarRef;
				case rtScriptResultReadable: return rtScriptResult;
			}

			return String.Empty;
		}

		[System.Xml.Serialization.XmlAttribute("id")]
		public string id { get; set; }
		[Microsoft.Xna.Framework.Content.ContentSerializerAttribute(Optional = true)]
		public AItem value { get; set; }
		/// <summary>
		/// A code from vtString, vtNumber, vtBool or vtList, not a readable name.
		/// </summary>
		public string varType { get; set; }

		public Variable(string ID, string varType)
		{
			id = ID;
			this.varType = varType;
		}

		public Variable()
		{
			// Defaults to an empty id, no value and the string type, which is the state a
			// serializer starts from.
			id = ""; value = null; varType = Variable.vtString;
		}

		/// <summary>
		/// Returns a string formatted as the variable would be (e.g. $VAR1 = 23)
		/// </summary>
		public string getID
		{
			get
			{
				// With no value the result ends in "= ", for example "$VAR1 = ". String values are
				// quoted, giving "$VAR1 = 'abc'".
				string returnStr = id + " = ";

				if (value != null)
				{
					if (value is AItemBasicString)
						returnStr = returnStr + "'" + value.ToString() + "'";
					else
						returnStr += value.ToString();
				}

				return returnStr;
			}
		}

		public string getNodeTag(string roomID, string characterID)
		{
			// Tag format is "VARIABLE:room~character~id", so roomID and characterID should not
			// contain '~' if the tag is split later.
			return "VARIABLE:" + roomID + "~" + characterID + "~" + id;
		}

		public override string ToString()
		{
			return this.getID;
		}

		#region Pool Stuff

		static QuickPool<Variable> pool = new QuickPool<Variable>(50);
		public static bool usePool = true;

		/// <summary>
		/// If usePool is true, then this returns a variable taken from the pool, otherwise a new variable. Either way its id (with the prefix), type and an empty value are set.
		/// </summary>
		public static Variable GetNextFromPool(string ID, string varType)
		{
			Variable var;
			
			// Pooled objects keep their previous state, so every field is overwritten below.
			if (usePool)
				var = pool.GetNewValidObject();
			else
				var = new Variable(ID, varType);

			// Always stores the id with one leading "$": "VAR1" becomes "$VAR1", while "$VAR1"
			// stays as it is.
			if (!ID.StartsWith(prefix))
				var.id = prefix + ID;
			else
				var.id = ID;

			// Clears any value left over from the variable's last use.
			var.value = null;
			var.varType = varType;

			return var;
		}

		#endregion
	}

	/// <summary>
	/// A variable that holds a list of other variables. It is set to string, but is actually an empty string and attempting to set it to a value will cause errors.
	/// </summary>
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
	public class VariableList : Variable
	{
		[Microsoft.Xna.Framework.Content.ContentSerializerAttribute(Optional = true)]
		public System.Collections.Generic.List<AItem> items { get; set; }
		
		/// <summary>
		/// Upper-cases the id but does not add the prefix, so "list" becomes "LIST" rather than
		/// "$LIST".
		/// </summary>
		public VariableList(string ID)
		{
			// value stays null. The list contents live in items.
			id = ID.ToUpper(); value = null; items = new System.Collections.Generic.List<AItem>();
		}

		public VariableList()
		{
			id = ""; value = null; items = new System.Collections.Generic.List<AItem>();
		}

		/// <summary>
		/// Returns a string formatted as the variable would be (e.g. $VAR1 = 23)
		/// </summary>
		public string getID
		{
			get
			{
				// value is null unless something assigns it, so this normally shows "ID = " with
				// nothing after it.
				string returnStr = id + " = ";

				if (value != null)
				{
					if (value is AItemBasicString)
						returnStr = returnStr + "'" + value.ToString() + "'";
					else
						returnStr += value.ToString();
				}

				return returnStr;
			}
		}

		public string getNodeTag(string roomID, string characterID)
		{
			return "VARIABLE:" + roomID + "~" + characterID + "~" + id;
		}

		public override string ToString()
		{
			return this.getID;
		}
	}
}
