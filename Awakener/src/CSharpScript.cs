/*
 * Fills every room and dialog slot with its concrete type, registers the global room with two
 * static holders, and can be saved to and read back from XML. An instance read back by Deserialize
 * has no engine or content, so Inject must follow it to restore them and rerun the setup.
 */
using System.IO;
using Mivivex.XAGE.Global;
using ProtoBuf;
using Awakener.Base;
using System.Xml.Serialization;

namespace Awakener {
	[ProtoBuf.ProtoContract( ImplicitFields = ImplicitFields.AllFields )]
	public class CSharpScript : AutoGame, IGameScript
	{
		/// <summary>
		/// The base constructor stores the engine and content first, so Initialise can pass them on
		/// once every slot is filled.
		/// </summary>
		public CSharpScript(IXAGEngine XageEngine, IGameContent GameContent)
			: base(XageEngine, GameContent) {
			room_GLOBAL = new Room_GLOBAL();
			room_CM_Inventory = new Room_CM_Inventory();
			room_CM_HotSpotLabel = new Room_CM_HotSpotLabel();
			room_Town = new Room_Town();
			room_Intro = new Room_Intro();
			room_Outro = new Room_Outro();
			dialog_dGuard = new Dialog_dGuard();
			dialog_dSnacks = new Dialog_dSnacks();
			dialog_dAunt1 = new Dialog_dAunt1();
			dialog_dAunt2 = new Dialog_dAunt2();
			dialog_dAssassin = new Dialog_dAssassin();
			dialog_dChanter = new Dialog_dChanter();
			dialog_dCleric = new Dialog_dCleric();
			dialog_dStatue = new Dialog_dStatue();
			dialog_dPoron = new Dialog_dPoron();
			dialog_dImp = new Dialog_dImp();
			Initialise();
		}

        /// <summary>
        /// This constructor runs no setup; Deserialize depends on it and leaves the remaining work
        /// to Inject.
        /// </summary>
        public CSharpScript() {
        }
		
		public void Initialise()
		{
			// The global room is registered here before SetupAllRooms runs.
			GlobalCatcher.SetGlobalRoomInstance( (Room_GLOBAL)room_GLOBAL );
			ExtensionMethods.SetGlobalRoomInstance( (Room_GLOBAL)room_GLOBAL );
			SetupAllRooms();
		}

		public void Inject(IXAGEngine XageEngine, IGameContent GameContent)
		{
			Setup(XageEngine, GameContent);
			Initialise();
		}

		public static CSharpScript Load(IXAGEngine XageEngine, IGameContent GameContent)
		{
			return new CSharpScript(XageEngine, GameContent);
		}

		public static MemoryStream Serialize(IGameScript script)
		{
			// After writing, the stream is positioned at its end, so callers must rewind it before
			// reading.
			MemoryStream stream = new MemoryStream();
			CSharpScript castScript = script as CSharpScript;
			XmlSerializer serializer = new XmlSerializer( typeof( CSharpScript ) );
			serializer.Serialize( stream, castScript );
			return stream;
		}
		
		public static CSharpScript Deserialize(Stream stream)
		{
			XmlSerializer serializer = new XmlSerializer( typeof( CSharpScript ) );
			return (CSharpScript)serializer.Deserialize( stream );
		}
	}
}
