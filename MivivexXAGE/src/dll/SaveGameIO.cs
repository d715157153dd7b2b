using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Mivivex.XAGE.Global;

namespace Mivivex.XAGE.dll
{
	/// <summary>
	/// A class for saving and loading games.
	/// </summary>
	public static class SaveGameIO
	{
		/// <summary>
		/// Name of the game content entry inside a saved game zip.
		/// </summary>
		public const string gameContentFilename = "game.xml";
		
		/// <summary>
		/// Whether saved games are stored as ProtoBuf.
		/// </summary>
		public const bool SaveAsProtobuf = false;
		
		public static string GetDebugGameStateIODirectory()
		{
			if (!Game1.DebugGameStateIO)
			{
				return string.Empty;
			}
			
			return string.Empty;
		}
		
		public static string DebugGameStateIODirectory =
			GetDebugGameStateIODirectory();
		
		static int DebugGameStateSaveCount = 1;
		
		public static string DebugSaveGameContent(GameContent gc, string shortFileName)
		{
			string fullFileName = string.Empty;
				
			return fullFileName;
		}

		/// <summary>
		/// Gets a new storage container to use for saving game data.
		/// </summary>
		/// <returns></returns>
		public static StorageContainer GetStorageContainer()
		{
			StorageDevice device = null;
			string containerName = "";
			 
			GetStorageDeviceContainer(ref device, ref containerName);
			
			if (device.IsConnected)
			{
				IAsyncResult result = device.BeginOpenContainer(containerName, null, null);
			
				do
				{
				} while (!result.IsCompleted);
				
				return device.EndOpenContainer(result);
			}			
			else
				return null;
		}
		
		/// <summary>
		/// Saves the game.
		/// 
		/// Code works by saving game content then saves the
		/// actual in-game data. When loading, the game Id
		/// has to be know before the data chosen to load.
		/// </summary>
		public static void SaveGame(int slot, string saveID, GameContent GC, IGameScript scriptInstance)
		{
			// A null or empty ID saves nothing and opens no container.
			if (string.IsNullOrEmpty(saveID))
			{
				return;
			}
			
			// Quotes are stripped so the ID can sit in a file name. Example: slot 3 with ID
			// "Castle" in quotes gives 3.Castle.zip, which GetFileID and GetSaveID later find by
			// the "3." prefix.
			saveID = saveID.Trim(new[] { '\"' });
			
			// Append the save game id to the slot 
			
			string filename = slot + "." + saveID.Trim(new[] { '\"' }) + ".zip";
			
			StorageContainer container = GetStorageContainer();

			if (container != null)
			{
				SaveGameInContainer(container, filename, gameContentFilename, GC, scriptInstance);

				container.Dispose();
			}
		}

		/// <summary>
		/// Saves into a container passed as a parameter. 
		/// <remarks>Can be used to store a default element on installation</remarks>
		/// </summary>
		public static void SaveGameInContainer(StorageContainer container, string filename,string gameContentFilename, GameContent GC, IGameScript scriptInstance)
		{
			MemoryStream gameContentStream = new MemoryStream();
			MemoryStream scriptDataStream = new MemoryStream();
			
			string scriptFilename = string.Empty;
			
			// Both parts are serialized into memory first, so the whole zip is built before any
			// file in the container is created.
			XmlSerializer serializer = new XmlSerializer(typeof(GameContent));
			serializer.Serialize(gameContentStream, GC);
			
			scriptFilename = "script.xml";
			scriptDataStream = XNAGame.ScriptDelegates.Serializer(scriptInstance);

			ZipWriterSaveGame zipWriter = new ZipWriterSaveGame();
			// The whole zip stream is encrypted with the password for the game content entry. On
			// load, each entry asks for a password by its own name. Both game.xml and script.xml
			// fall outside the GAME.XAG case, so both resolve to the same asset key.
			string passwordGameContent = GetPasswordForZipEntry(gameContentFilename);

			MemoryStream zippedOutputStream;
			var zipStream  = zipWriter.CreateZipStream("Zipped by XAGE Engine", 9, string.Empty, passwordGameContent, out zippedOutputStream);
			
			zipWriter.AddZipEntry(zipStream, gameContentStream, gameContentFilename, string.Empty);
			
			// A null script stream leaves the zip holding only the game content.
			if (scriptDataStream != null)
			{
				zipWriter.AddZipEntry(zipStream, scriptDataStream, scriptFilename, string.Empty);
			}

			// Finish writes the zip central directory but leaves the memory stream open, so it can
			// still be copied to the file below.
			zipStream.Finish();
				
			// This replaces a file with the same slot and ID. A save in the same slot under
			// another ID leaves the older file beside it.
			using (Stream zipFile = container.CreateFile(filename))
			{
				zippedOutputStream.WriteTo(zipFile);
				zipFile.Close();
			}
			
			if (Game1.DebugGameStateIO)
			{
				DebugSaveGameContent(GC, "GC.Saved");
			}
		}
		
		/// <summary>
		/// Saves the game content into a zip file.
		/// </summary>
		public static void SaveGame(string filename, string gameContentFilename, GameContent GC)
		{
			// Writes to a file-system path rather than the storage container, and holds only the
			// game content entry.
			MemoryStream gameContentStream = new MemoryStream();
			XmlSerializer serializer = new XmlSerializer(typeof(GameContent));
			serializer.Serialize(gameContentStream, GC);

			ZipWriterSaveGame zipWriter = new ZipWriterSaveGame();
				
			string passwordGameContent = GetPasswordForZipEntry(gameContentFilename);

			MemoryStream zipOutput = null;
			var zipStream = zipWriter.CreateZipStream("Zipped by XAGE Engine", 9, string.Empty, passwordGameContent, out zipOutput);
			zipWriter.AddZipEntry(zipStream, gameContentStream, gameContentFilename, string.Empty);
			zipStream.Finish();
			
			// FileMode.Create overwrites an existing file at this path.
			FileStream zipFile = File.Open(filename, System.IO.FileMode.Create, FileAccess.Write);
			
			zipOutput.WriteTo(zipFile);
			zipFile.Close();
		}

		/// <summary>
		/// Gets an ID for a save based on its file name
		/// </summary>
		/// <param name="slot"></param>
		/// <returns></returns>
		public static string GetFileID(int slot)
		{
			// Returns the first listed file whose name after the last separator starts with the
			// slot and a dot, so slot 1 does not match 10.Castle.zip.
			List<string> savedFiles = GetSavedFileNames();
			
			string fileID = null;

			// No container gives no list, and so no file ID.
			if (savedFiles == null)
				return fileID;

			foreach (string file in savedFiles)
			{
				// STRIP PATH IF IT EXISTS
				string actualFilename = string.Empty;
				if (file.LastIndexOf("\\") > 0)
					actualFilename = file.Substring(file.LastIndexOf("\\") + 1);
				else if (file.LastIndexOf("/") > 0)
					actualFilename = file.Substring(file.LastIndexOf("/") + 1);
				
				if (actualFilename != string.Empty && actualFilename.Trim().StartsWith(slot + "."))
				{
					// The ID is the whole file name including .zip, which is what DeleteSavedGame
					// and EndAndLoadSaveGame open.
					fileID = actualFilename.Trim();
					break;
				}
			}

			return fileID;
		}

		public static void DeleteSavedGame(int slot)
		{
			string fileID = GetFileID(slot);

			if (string.IsNullOrEmpty(fileID))
			{
				return;
			}
			DeleteSavedGame(fileID);			
		}

		/// <summary>
		/// Deletes the saved game from storage.
		/// </summary>
		/// <param name="saveFileName">Filename to delete.</param>
		public static void DeleteSavedGame(string saveFileName)
		{
			// Open storage container
			StorageContainer container;
			
			container = GetStorageContainer();
			if(container != null)
			{
				// A file that is already gone is ignored.
				if (container.FileExists(saveFileName))
					container.DeleteFile(saveFileName);

				container.Dispose();
			}
			else
				return;
		}

		/// <summary>
		/// Loads the saved game.
		/// </summary>
		public static void LoadSavedGame<T>(int slot)
		{
			string fileID = GetFileID(slot);

			if (string.IsNullOrEmpty(fileID))
			{
				return;
			}
			EndAndLoadSaveGame(fileID);
		}

		/// <summary>
		/// Ends the current game, kills any scripts, and loads a new saved game instead.
		/// </summary>
		/// <param name="desiredFileID">Desired file ID.</param>
		public static void EndAndLoadSaveGame(string desiredFileID)
		{
			{
				// Ending the game and starting the loading screen must run on the main thread.
				// From any other thread the call re-queues itself there with the same file ID and
				// returns.
				if (!TaskScriptEngine.IsMainThread())
				{
					Game1.GR.FireFromMainThread(new InternalMethodStringCall("END AND LOAD", new StringMethod(SaveGameIO.EndAndLoadSaveGame), desiredFileID), null, false);
				}
				else
				{
					// End the current game
					if (Game1.GR != null)
					{
						// The running screen is closed and its scripts killed before the new Game1
						// is built from the saved file.
						Game1.GR.ScreenManager.ExitGame1Screen();
						Game1.GR.KillAllScripts();
					}
					
					// Load the new game
					PlayerIndex? controllingPlayer = null;
					// The controlling player carries over to the new game; with no running game it
					// stays null.
					if (Game1.GR != null)
						controllingPlayer = Game1.GR.ControllingPlayer;
					
					LoadingScreen.Load(XNAGame.XnaGameRef.screenManager, false, controllingPlayer, new Game1(desiredFileID, XNAGame.GCType.Game, true));
				}
			}
		}
		
		/// <summary>
		/// Loads the saved game.
		/// </summary>
		public static void LoadSavedGame(string saveFileName, out GameContent GC, out IGameScript scriptInstance)
		{
			GC = new GameContent(true);
			scriptInstance = null;
			
			// GC ends null when game.xml cannot be found; the error is logged.
			GC = (GameContent)LoadXMLFromSaveStorage<GameContent>(saveFileName , gameContentFilename);
			
			// A save without script.xml leaves scriptInstance null.
			Stream scriptStream = LoadFromZipSaveStorage("script.xml" , saveFileName);
			
			if (scriptStream != null)
			{
				scriptInstance = XNAGame.ScriptDelegates.Deserializer(scriptStream);
			}
		}
		
		/// <summary>
		/// Returns a list with the save file names
		/// </summary>
		public static List<string> GetSavedFileNames()
		{
			List<string> allSavedFilenames = new List<string>();
			string[] fileNames;
			string containerName = "";

			// Open storage container
			StorageContainer container = GetStorageContainer();
			if(container != null)
			{
				// Lists every file in the container, not only .zip saves. Returns null when no
				// container can be opened.
				fileNames = container.GetFileNames();
				allSavedFilenames = new List<string>(fileNames);
				container.Dispose();
				
				return allSavedFilenames;
			}
			else
			{
				return null;
			}
		}
		
		private static string GetPasswordForZipEntry(string fileID)
		{
			string pass = string.Empty;
			
			// Only an entry named GAME.XAG, in any case, uses the XAG key. Every other entry uses
			// the asset key of the current game settings, or no key when the settings have none.
			if (fileID.ToUpper() == "GAME.XAG")
			{
				pass = Protector.ProtectorClass.GetXAGKey();
			}
			else
			{
				if ((XNAGame.GS != null) && !string.IsNullOrEmpty(XNAGame.GS.key))
				{
					pass = Protector.ProtectorClass.GetAssetKey(XNAGame.GS.key);
				}
			}
			
			return pass;
		}

		/// <summary>
		/// [FROM XNAGAME, ANDROID VERSION WITHOUT ON-SCREEN DEVICE PROMPTS]
		/// Fetches the StorageDevice and Container name. This can be reimplemented for custom TCs and games
		/// </summary>
		/// <remarks>Would be nice to have something on the game's UI but doesnt really matter if we assume that
		/// each platform has a single device and name for save data</remarks>
		/// <param name="device">StorageDevice for the game</param>
		/// <param name="containerName">Name of the container</param>
		public static void GetStorageDeviceContainer(ref StorageDevice device, ref string containerName)
		{
			IAsyncResult result = StorageDevice.BeginShowSelector(null, null);

			device = StorageDevice.EndShowSelector(result);

			// GET THE MODULE NAME WHICH SHOULD BE UNIQUE BETWEEN GAMES 
			
			containerName = XNAGame.GS.gameID;
			// Games without an ID all share this container, and so share save slots.
			if (containerName == "" || containerName == null)
				containerName = "Untitled XAGE Game";
		}
	
        public static object LoadXMLFromSaveStorage<T>(string zipFileName, string fileID)
        {
            // Try to read the xml file from a zip
			object data = null;

                XmlSerializer xmlSerializer = Loader.GetXmlSerializer<T>();

                // Returns null, with an error logged, when the zip or the entry cannot be found.
                Stream xmlFile = LoadFromZipSaveStorage(fileID, zipFileName);

                if (xmlFile != null)
                {
                    data = (T)xmlSerializer.Deserialize(xmlFile);

                    xmlFile.Close();
                }
                else
                {
                    DebugInfo.OutputError("Unable to locate XML " + fileID);
                }			

			return (data);
		}

        /// <summary>
        /// Loads a ProtoBuf serialized entry from a saved game zip.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="zipFileName"></param>
        /// <param name="fileID"></param>
        public static object LoadProtoFromSaveStorage<T>(string zipFileName, string fileID)
        {
            // Try to read the file from a zip
            object data = null;

            Stream entryStream = LoadFromZipSaveStorage(fileID, zipFileName);

            if (entryStream != null)
            {
                data = ProtoBuf.Serializer.Deserialize<T>(entryStream);

                entryStream.Close();
            }
            else
            {
                DebugInfo.OutputError("Unable to locate XML " + fileID);
            }

           return data;
        }

        /// <summary>
        /// Given fileID, load the stream from a saved game zip file
        /// </summary>
        private static Stream LoadFromZipSaveStorage(string fileID, string zipFileName)
        {
            Stream zipPointer = null;

            string desiredPassword = GetPasswordForZipEntry(fileID);

            StorageContainer container = GetStorageContainer();

            if (container != null)
            {

                zipPointer = container.OpenFile(zipFileName,System.IO.FileMode.Open);
            }

            if (zipPointer == null)
                return null;

            Stream foundFile = Loader.GetStreamFromZip(fileID, zipPointer, desiredPassword, zipFileName, true);

            // The container file and the container are closed before returning, so the returned
            // stream must be readable on its own.
            zipPointer.Close();
            container.Dispose();

            return foundFile;
        }

        // Parses saved game names according to the game save order
		public static string GetSaveID(int savePos)
		{
				StorageContainer container = GetStorageContainer();
				if(container != null)
				{
					// Only .zip files are listed here, unlike GetSavedFileNames.
					string[] files = container.GetFileNames("*.zip");
					container.Dispose();
					return GetSaveIDFromFiles(files, savePos);
				}
				else
					return string.Empty;

		}
		
		private static string StripExtension(string filename)
		{
			// Only the last extension is removed: "Castle.v2.zip" gives "Castle.v2".
			int dot = filename.LastIndexOf('.');
            
			if (dot < 0)
			{
				return filename;
			}
            
			return filename.Substring(0,dot);
         }
		
		private static string GetSaveIDFromFiles(string[] allSaveFiles, int savePos)
		{
			for (int i = 0; i < allSaveFiles.Length; i++)
			{
				string thisSave = allSaveFiles[i];
				thisSave = GetActualFileName(thisSave);
				// Example: "3.Castle.zip" with slot 3 gives ".Castle.zip" from the first dot,
				// "Castle.zip" after trimming dots, and "Castle" after removing the extension.
				if (thisSave.StartsWith(savePos + "."))
				{
					int nextIDPos = thisSave.IndexOf('.');
					
					string idString = thisSave.Substring(nextIDPos).Trim(new[]{'.'}).Trim();
					return StripExtension(idString);
				}
			}
				
			// Empty means no save in this slot.
			return string.Empty;
		}
		
		private static string GetActualFileName(string filename)
		{
			// Backslash and slash separators are stripped here.
			int nextChar = filename.LastIndexOfAny(new[]{'\\', '/'});
			
			// No path
			if (nextChar < 0)
				return filename;
			
			return filename.Substring(nextChar).Trim(new[]{'\\', '/'});
		}
	} // Save Game IO

	public class StorageDeviceEventArgs : EventArgs
	{
		public StorageDeviceSelectorEventResponse EventResponse
		{
			get; set;
		}
	}

	public class StorageDevicePromptEventArgs : EventArgs
	{
		public bool PromptForDevice
		{
			get; set;
		}
	}

	public class StoredZipFile
	{
		public string zipName;
		public ICSharpCode.SharpZipLib.Zip.ZipFile zip;

		public StoredZipFile(string zipName, ICSharpCode.SharpZipLib.Zip.ZipFile zip)
		{
			this.zipName = zipName;
			this.zip = zip;
		}
	}
}
