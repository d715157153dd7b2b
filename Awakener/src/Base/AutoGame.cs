/*
 * Holds the room and dialog objects for one game and connects them to a shared engine and content
 * source. Setup stores both in static fields, so every instance sees the values from the latest
 * call. SetupAllRooms then passes those values to each room and dialog, and gives the global room
 * its references to the other rooms, so Setup must run first.
 */
using System;
using Mivivex.XAGE.Global;
using ProtoBuf;
using System.Xml.Serialization;

namespace Awakener.Base {
	[ProtoBuf.ProtoContract( ImplicitFields = ImplicitFields.AllFields )]
	public class AutoGame {

		/// <summary>
		/// These are static, so they are shared by all instances and are not part of any instance's
		/// serialized state; a later Setup call replaces them for every instance.
		/// </summary>
		public static IGameContent GC;
		public static IXAGEngine XE;
		public AutoRoom_GLOBAL room_GLOBAL;
		public AutoRoom_CM_Inventory room_CM_Inventory;
		public AutoRoom_CM_HotSpotLabel room_CM_HotSpotLabel;
		public AutoRoom_Town room_Town;
		public AutoRoom_Intro room_Intro;
		public AutoRoom_Outro room_Outro;
		public AutoDialog_dGuard dialog_dGuard;
		public AutoDialog_dSnacks dialog_dSnacks;
		public AutoDialog_dAunt1 dialog_dAunt1;
		public AutoDialog_dAunt2 dialog_dAunt2;
		public AutoDialog_dAssassin dialog_dAssassin;
		public AutoDialog_dChanter dialog_dChanter;
		public AutoDialog_dCleric dialog_dCleric;
		public AutoDialog_dStatue dialog_dStatue;
		public AutoDialog_dPoron dialog_dPoron;
		public AutoDialog_dImp dialog_dImp;

		/// <summary>
		/// This constructor leaves every room and dialog field null, so SetupAllRooms would throw
		/// until those fields are assigned.
		/// </summary>
		public AutoGame() {
		}

		public AutoGame(IXAGEngine XageEngine, IGameContent gameContent)
		{
			Setup(XageEngine, gameContent);
		}

		public void Setup(IXAGEngine XageEngine, IGameContent gameContent)
		{
			XE = XageEngine;
			GC = gameContent;
		}

		/// <summary>
		/// Each Setup call receives whatever XE and GC hold at that moment, so it must run after
		/// Setup has been called at least once.
		/// </summary>
		public void SetupAllRooms()
		{
			room_GLOBAL.Setup(XE, GC);
			room_CM_Inventory.Setup(XE, GC);
			room_CM_HotSpotLabel.Setup(XE, GC);
			room_Town.Setup(XE, GC);
			room_Intro.Setup(XE, GC);
			room_Outro.Setup(XE, GC);
			dialog_dGuard.Setup(XE, GC);
			dialog_dSnacks.Setup(XE, GC);
			dialog_dAunt1.Setup(XE, GC);
			dialog_dAunt2.Setup(XE, GC);
			dialog_dAssassin.Setup(XE, GC);
			dialog_dChanter.Setup(XE, GC);
			dialog_dCleric.Setup(XE, GC);
			dialog_dStatue.Setup(XE, GC);
			dialog_dPoron.Setup(XE, GC);
			dialog_dImp.Setup(XE, GC);

			// Each cast throws InvalidCastException if the field holds a different subtype of its
			// declared base type.
			room_GLOBAL.GLOBAL = (Room_GLOBAL)room_GLOBAL;
			room_GLOBAL.CM_Inventory = (Room_CM_Inventory)room_CM_Inventory;
			room_GLOBAL.CM_HotSpotLabel = (Room_CM_HotSpotLabel)room_CM_HotSpotLabel;
			room_GLOBAL.Town = (Room_Town)room_Town;
			room_GLOBAL.Intro = (Room_Intro)room_Intro;
			room_GLOBAL.Outro = (Room_Outro)room_Outro;
		}
	}
}
