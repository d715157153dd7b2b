/*
 * Locates and opens game assets on Android and turns them into game objects: binary static data,
 * script and conversation lists, XML or protobuf objects, textures, sprite fonts and raw streams.
 * Every loader builds an entry path and calls Load, which tries either a zip archive or the app's
 * Android assets first and falls back to the other source. Zip archives come from an in-memory
 * cache filled by PreloadZipFiles, or else are read whole from assets on each request. Entry
 * passwords are assigned per request from ProtectorClass keys. Static caches hold preloaded
 * archives, asset directory listings and XmlSerializer instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ProtoBuf;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Mivivex.XAGE.Protector;
using Mivivex.XAGE.Global;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Serialization;

using Android.Content.Res;
using Android.App;
using Android.Content;

namespace Mivivex.XAGE.dll
{
    public static class Loader
    {
        /// <summary>
        /// Reads the section's .xbs file from the game content zip into gc. For example, section
        /// "intro" gives "Code\intro\intro.xbs". Nothing happens if the file is found in neither
        /// source.
        /// </summary>
        public static void LoadAllStaticDataFromBinary (GameContent gc, string section)
        {
            string fileID = string.Empty;
            if (!string.IsNullOrEmpty (section))
            {
                fileID = "Code\\" + section + "\\" + section + ".xbs";
            }
            Stream stream = Load (fileID, zipGameContentFilename, false);
            if (stream != null)
            {
    			// Disposing the reader also closes the stream, so the Close below has nothing left
    			// to release.
    			using (BinaryReader br = new BinaryReader (stream))
    			{
    	            gc.PopulateStaticDataFromBinary (br);
    			}
                stream.Close ();
            }
        }

        /// <summary>
        /// Returns null when the file cannot be found, and otherwise a list holding at least one
        /// Script, because the loop body always runs once.
        /// </summary>
        public static List<Script> LoadBinaryScriptArray (string section, string fileID)
        {
            List<Script> result = null;
            if (!string.IsNullOrEmpty (section))
            {
                fileID = "Code\\" + section + "\\" + fileID;
            }
            Stream stream = Load (fileID, zipGameContentFilename, false);
            if (stream != null)
            {
                using (BinaryReader br = new BinaryReader (stream))
                {
                    result = new List<Script> ();
                    // BIN_EOF is static and shared, so it is reset before reading. The loop ends
                    // only when reading a Script sets it to true.
                    Script.BIN_EOF = false;
                    while (!Script.BIN_EOF)
                    {
                        result.Add (new Script (br));
                    }
                }
                stream.Close ();
                return result;
            }
            return result;
        }

        /// <summary>
        /// Follows the same pattern as LoadBinaryScriptArray and uses the same Script.BIN_EOF flag
        /// as its end marker. That flag must become true while a Conversation is read, or the loop
        /// never ends.
        /// </summary>
        public static List<Conversation> LoadBinaryConversation (string section, string fileID)
        {
            List<Conversation> result = null;
            if (!string.IsNullOrEmpty (section))
            {
                fileID = "Code\\" + section + "\\" + fileID;
            }
            Stream stream = Load (fileID, zipGameContentFilename, false);
            if (stream != null)
            {
                using (BinaryReader br = new BinaryReader (stream))
                {
                    result = new List<Conversation> ();
                    Script.BIN_EOF = false;
                    while (!Script.BIN_EOF)
                    {
                        result.Add (new Conversation (br));
                    }
                }
                stream.Close ();
            }
            return result;
        }

        /// <summary>
        /// Only .png names, matched case-insensitively, prefer loose asset files. Every other name
        /// prefers the zip. The zipFileName argument does not affect the choice.
        /// </summary>
        public static Loader.LoadType DetermineTypes (string fileName, string zipFileName)
        {
            if (fileName.EndsWith (".png", StringComparison.OrdinalIgnoreCase))
            {
                return Loader.LoadType.files;
            }
            return Loader.LoadType.zip;
        }

        private static void ListZipContent (Stream fs)
        {
            ZipFile zip = new ZipFile (fs);
            foreach (ZipEntry entry in zip)
            {
                System.Console.WriteLine (entry.Name);
            }
        }

        /// <summary>
        /// Android asset paths use forward slashes, while the rest of this class builds paths with
        /// backslashes.
        /// </summary>
        public static string FixFilename (string filename)
        {
            return filename.Replace ("\\", "/");
        }

        /// <summary>
        /// Copies the rest of inputStream into a new MemoryStream in chunks of up to temp.Length
        /// bytes, using the static temp buffer. The result is rewound to position 0 so callers read
        /// from the start. The input stream is left open for the caller to close.
        /// </summary>
        public static System.IO.MemoryStream GetStreamAsMemoryStream (Stream inputStream)
        {
            MemoryStream memStr = new MemoryStream ();
            int bytesRead = 0;
            while ((bytesRead = inputStream.Read (temp, 0, temp.Length)) > 0)
            {
                memStr.Write (temp, 0, bytesRead);
            }
            memStr.Position = 0L;
            return memStr;
        }

        /// <summary>
        /// Loads the entire archive stream into memory before opening it as a ZipFile. Entry ids
        /// are converted to backslash form here, and GetZipEntryStreamFromZip's fallback scan
        /// compares names in that form.
        /// </summary>
        public static Stream GetStreamFromZip (string entryID, Stream fs, string pass, string storeKey, bool forceCopyToMemoryStream)
        {
            // 1) Because Android (or at least the MonoGame implementation on it) requires it, we need to convert the zip stream to a memory stream
            entryID = entryID.Replace ("/", "\\");
            fs = GetStreamAsMemoryStream (fs);
            return GetZipEntryStreamFromZip (new ZipFile (fs) { Password = pass }, entryID, forceCopyToMemoryStream);
        }

        private static Stream GetZipEntryStreamFromZip (ZipFile zip, string entryID, bool forceCopyToMemoryStream)
        {
            // Returns null when no entry matches.
            ZipEntry entry = zip.GetEntry (entryID);
            // 2) Couldn't find straight away (because of file seperator issues maybe), so let's do manual compare
            if (entry == null)
            {
                // The scan normalizes each entry name to backslashes and ignores case, so
                // "Code\intro\intro.xbs" matches an entry stored as "code/Intro/intro.xbs".
                foreach (ZipEntry zEntry in zip)
                {
                    string entryName = zEntry.Name.Replace ("/", "\\");
                    if (string.Compare (entryName, entryID, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        entry = zEntry;
                        break;
                    }
                }
            }

            if (entry != null)
            {
                if (forceCopyToMemoryStream)
                {
                    // 3) Here is the purpose of this force, we return to a memory stream always. Because of some platforms (i.e. Android),
                    //      require it. A better solution would be to check the platform and determine if it needs to be memory stream
                    Stream inputStream = zip.GetInputStream (entry);
                    MemoryStream copy = GetStreamAsMemoryStream (inputStream);
                    inputStream.Close ();
                    return copy;
                }

                // 4) Not required, we get the zip entry input stream, IF it can be seeked then we return that stream, otherwise we
                //      turn into a memory stream anyway
                Stream entryStream = zip.GetInputStream (entry);
                // A seekable entry stream is returned as is, and the ZipFile stays its owner.
                if (entryStream.CanSeek)
                {
                    return entryStream;
                }
                MemoryStream memoryStream = GetStreamAsMemoryStream (entryStream);
                entryStream.Close ();
                return memoryStream;
            }
            return null;
        }

        /// <summary>
        /// Picks a serializer by the simple type name, where typeof(Script[]).Name is "Script[]".
        /// Each serializer is created once and kept in a static field on XNAGame. Any T other than
        /// these four gets null.
        /// </summary>
        public static XmlSerializer GetXmlSerializer <T> ()
        {
            switch (typeof(T).Name)
            {
                case "GameSettings":
                    if (XNAGame.xmlSerializerGameSettings == null)
                    {
                        XNAGame.xmlSerializerGameSettings = new XmlSerializer (typeof(GameSettings));
                    }
                    return XNAGame.xmlSerializerGameSettings;
                case "GameContent":
                    if (XNAGame.xmlSerializerGameContent == null)
                    {
                        XNAGame.xmlSerializerGameContent = new XmlSerializer (typeof(GameContent));
                    }
                    return XNAGame.xmlSerializerGameContent;
                case "Script[]":
                    if (XNAGame.xmlSerializerScriptArray == null)
                    {
                        XNAGame.xmlSerializerScriptArray = new XmlSerializer (typeof(Script[]));
                    }
                    return XNAGame.xmlSerializerScriptArray;
                case "Conversation[]":
                    if (XNAGame.xmlSerializerConversationArray == null)
                    {
                        XNAGame.xmlSerializerConversationArray = new XmlSerializer (typeof(Conversation[]));
                    }
                    return XNAGame.xmlSerializerConversationArray;
            }

            return null;
        }

        /// <summary>
        /// Returns default(T) and logs an error when the file is missing. The result is boxed as
        /// object, so callers must cast it.
        /// </summary>
        public static object LoadXML <T>(string section, string fileID)
        {
            T result = default(T);
            XmlSerializer serializer = GetXmlSerializer <T>();
            if (!string.IsNullOrEmpty (section))
            {
                fileID = "Code\\" + section + "\\" + fileID;
            }
            Stream stream = Load (fileID, zipGameContentFilename, false);
            if (stream != null)
            {
                result = (T)serializer.Deserialize (stream);
                stream.Close ();
            } else
            {
                DebugInfo.OutputError ("Unable to locate XML " + fileID);
            }
            return result;
        }

        public static object LoadProtoBuf <T>(string section, string fileID)
        {
            // Any ".xml" in the name becomes ".protobuf", so "items.xml" in section "shop" loads
            // "Code\shop\items.protobuf".
            if (fileID.Contains (".xml"))
            {
                fileID = fileID.Replace (".xml", ".protobuf");
            }
            T result = default(T);
            if (!string.IsNullOrEmpty (section))
            {
                fileID = "Code\\" + section + "\\" + fileID;
            }
            Stream stream = Load (fileID, zipGameContentFilename, false);
            if (stream != null)
            {
                result = Serializer.Deserialize <T>(stream);
                stream.Close ();
            } else
            {
                DebugInfo.OutputError ("Unable to locate XML " + fileID);
            }
            return result;
        }

        public static Stream LoadStream (string fileID, string zipFileName)
        {
            bool forceCopyToMemoryStream = false;
            return Load (fileID, zipFileName, forceCopyToMemoryStream);
        }

        /// <summary>
        /// The one-argument form always reads from the audio zip.
        /// </summary>
        public static Stream LoadStream (string musicID)
        {
            return LoadStream (musicID, zipAudioFilename);
        }

        public static void LoadXnbMusic (string musicID)
        {
        }

        /// <summary>
        /// Tries the PNG first, loose file and then graphics.zip, and falls back to a compiled
        /// .xnb. It returns null if neither is found.
        /// </summary>
        internal static Texture2D LoadTexture2D (string dir, string textureName, GraphicsDevice gfxDevice, ZipLoader contentManager)
        {
            bool forceCopyToMemoryStream = false;

            Texture2D result = LoadTexture2DGo(dir + textureName + ".png", gfxDevice, contentManager, forceCopyToMemoryStream);
            if (result == null)
            {
                result = LoadTexture2DGo(dir + textureName + ".xnb", gfxDevice, contentManager, false);
            }
            return result;
        }

        private static Texture2D LoadTexture2DGo (string fileID, GraphicsDevice gfxDevice, ZipLoader contentManager, bool forceCopyToMemoryStream)
        {
            Texture2D result = null;
            Stream stream = Load (fileID, zipTexturesFilename, forceCopyToMemoryStream);
            if (stream != null)
            {
                // XNB content is decoded by the ZipLoader. The opened stream is handed over
                // through streamFromZip just for the duration of Load, and then cleared so a later
                // load cannot pick up this closed stream.
                if (fileID.EndsWith (".XNB", StringComparison.OrdinalIgnoreCase))
                {
                    contentManager.streamFromZip = stream;
                    result = contentManager.Load <Texture2D>(fileID);
                    contentManager.streamFromZip = null;
                } else
                if (fileID.EndsWith (".PNG", StringComparison.OrdinalIgnoreCase))
                {
                    // PNGs are decoded directly and take their full fileID as the texture name.
                    result = Texture2D.FromStream (gfxDevice, stream);
                    result.Name = fileID;
                }
                stream.Close ();
                return result;
            }
            return null;
        }

        public static SpriteFont LoadSpriteFont <T>(string fileID, ZipLoader contentManager)
        {
            SpriteFont result = null;
            // The ".xnb" suffix is always appended, so the XNB branch below is the one that runs.
            fileID += ".xnb";
            Stream stream = Load (fileID, zipTexturesFilename, false);
            if (stream != null)
            {
                if (fileID.ToUpper ().EndsWith (".XNB"))
                {
                    contentManager.streamFromZip = stream;
                    result = contentManager.Load <SpriteFont>(fileID);
                    contentManager.streamFromZip = null;
                    stream.Close ();
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Normalizes the path to backslashes, then tries the preferred source and falls back to
        /// the other one only when the first yields null. For example, "Code/a/b.xml" tries the zip
        /// first and then Content/Code/a/b.xml in the assets.
        /// </summary>
        private static Stream Load (string fileID, string zipFileName, bool forceCopyToMemoryStream)
        {
            fileID = fileID.Replace ("/", "\\");
            Loader.LoadType loadType = Loader.DetermineTypes (fileID, zipFileName);
            Stream stream = null;
            switch (loadType)
            {
                case Loader.LoadType.files:
                    stream = LoadFromFile (fileID);
                    break;
                case Loader.LoadType.zip:
                    stream = LoadFromZip (fileID, zipFileName, forceCopyToMemoryStream);
                    break;
            }
            if (stream == null)
            {
                switch (loadType)
                {
                    case Loader.LoadType.files:
                        stream = LoadFromZip (fileID, zipFileName, forceCopyToMemoryStream);
                        break;
                    case Loader.LoadType.zip:
                        stream = LoadFromFile (fileID);
                        break;
                }
            }
            return stream;
        }

        /// <summary>
        /// Listings are cached per directory, including empty ones, so repeated lookups in the same
        /// folder query the asset manager only once.
        /// </summary>
        public static string[] GetAndroidAssets (string path)
        {
            if (androidAssetsAtPath.ContainsKey(path))
            {
                return androidAssetsAtPath [path];
            }
            string[] assets = Game.Activity.Assets.List (path);
            androidAssetsAtPath.Add(path, assets);
            return assets;
        }

        private static Stream LoadFromFile (string fileID)
        {
            string restOfPath = Path.Combine (XNAGame.TitleLocation, "Content/" + fileID);
            // The path actually used is relative to "Content" inside the Android assets. On
            // Android, Path.Combine joins with "/", and FixFilename then converts the backslashes
            // in fileID as well.
            restOfPath = Path.Combine ("Content", fileID);
            restOfPath = FixFilename (restOfPath);
            
            string path = restOfPath;
            string searchItem = restOfPath;
            // Splits the path into a directory and a file name. For example,
            // "Content/Code/a/b.xml" gives path "Content/Code/a" and searchItem "b.xml".
            int lastSlash = path.LastIndexOf ("/");
            if (lastSlash > 0)
            {
                path = path.Substring (0, lastSlash);
                searchItem = restOfPath.Substring (lastSlash).Trim (new char[] { '/' });
            }
            restOfPath = FixFilename (restOfPath);
            Debug.WriteLine ("Loading Android item from file - start (" + restOfPath + ")");
            string[] assets = GetAndroidAssets (path);
            if (assets == null || assets.Length == 0)
            {
                return null;
            }
            bool found = false;

            // The name is checked against the directory listing, ignoring case, so a missing asset
            // returns null here instead of reaching Assets.Open.
            foreach (string asset in assets)
            {
                if (string.Compare (asset, searchItem, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                return null;
            }
            
            Stream streamOut = Game.Activity.Assets.Open(restOfPath);
            
            Debug.WriteLine ("Loading Android item from file - end (" + restOfPath + ") -- " + (streamOut != null));
            return streamOut;
        }
        
        private static Stream LoadFromZip (string entryID, string zipFileName, bool forceCopyToMemoryStream)
        {
            // The caller's flag is overridden. Every entry served from a zip therefore comes back
            // as a MemoryStream copy, or null.
            forceCopyToMemoryStream = true;
            ZipFile zip = GetStoredZipFile (zipFileName);   //try to use the cache first
            if (zip != null)
            {
                // A cached ZipFile is shared by all entries, so the password must be set for this
                // entry before its input stream is opened.
                zip.Password = GetPasswordForZipEntry(entryID);
                return GetZipEntryStreamFromZip (zip, entryID, forceCopyToMemoryStream);
            }
            //otherwise we initialise our zipFile streams from the Android file system
            Debug.WriteLine ("Loading Android item '" + entryID + "' from zip - start (" + zipFileName + ")");
            // Without a cached archive, the whole zip is read from the assets and copied into
            // memory on every call. Preloading avoids repeating that work.
            Stream fileStream = Game.Activity.Assets.Open(Path.Combine ("Content", zipFileName));
            Debug.WriteLine ("Loading Android item '" + entryID + "' from zip - end (" + zipFileName + ") success = " + (fileStream != null));
            if (fileStream == null)
            {
                return null;
            }
            Stream returnStream = GetStreamFromZip(entryID, fileStream, GetPasswordForZipEntry(entryID), zipFileName, forceCopyToMemoryStream);
            fileStream.Close ();
            return returnStream;
        }

        private static ZipFile GetStoredZipFile (string zipFileName)
        {
            foreach (StoredZipFile stored in storedZipFiles)
            {
                if (string.Compare (stored.zipName, zipFileName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return stored.zip;
                }
            }
            return null;
        }

        /// <summary>
        /// Only an id exactly equal to "game.xag", ignoring case, gets the XAG key. A prefixed id
        /// such as "Code\x\Game.xag" does not. Other entries get an asset key derived from the
        /// loaded game settings' key, when one exists.
        /// </summary>
        private static string GetPasswordForZipEntry (string fileID)
        {
            string pass = String.Empty;
            if (fileID.ToUpper () == "GAME.XAG")
            {
                pass = ProtectorClass.GetXAGKey ();
            } else
            if (XNAGame.GS != null && !string.IsNullOrEmpty (XNAGame.GS.key))
            {
                pass = ProtectorClass.GetAssetKey (XNAGame.GS.key);
            }
            return pass;
        }

        public static void PreloadZipFiles (List<string> zipFilesToLoad)
        {
            foreach (string zipFile in zipFilesToLoad)
            {
                PreLoadZipFile (zipFile);
            }
        }

        /// <summary>
        /// Reads from the regular file system under TitleLocation rather than from Android assets,
        /// and skips files that do not exist. The archive is kept fully in memory. Preloading the
        /// same name twice adds a second entry, but GetStoredZipFile always returns the first.
        /// </summary>
        private static void PreLoadZipFile (string zipFileName)
        {
            string zipPath = Path.Combine (XNAGame.TitleLocation, "Content\\" + zipFileName);
            zipPath = FixFilename (zipPath);
            DebugInfo.Output ("Preloading zip " + zipPath);
            FileStream infileStream = null;
            if (File.Exists (zipPath))
            {
                infileStream = File.OpenRead (zipPath);
            }
            if (infileStream == null)
            {
                return;
            }
            MemoryStream memStr = GetStreamAsMemoryStream (infileStream);
            infileStream.Close ();
            ZipFile zip = new ZipFile (memStr);
            storedZipFiles.Add (new StoredZipFile (zipFileName, zip));
        }

        public static string zipGameContentFilename = "game.zip";
        public static string zipTexturesFilename = "graphics.zip";
        public static string zipAudioFilename = "audio.zip";
        public static string zipVoiceFilename = "voice.zip";
        public static string filenameGS = "Game.xag";
        /// <summary>
        /// Archives found here are used before anything is read from assets. The list is matched by
        /// archive name, ignoring case.
        /// </summary>
        private static List <StoredZipFile> storedZipFiles = new List <StoredZipFile>();
        private static int BytesToLoad = 65536;
        /// <summary>
        /// Scratch buffer shared by every GetStreamAsMemoryStream call. Its length sets the copy
        /// chunk size.
        /// </summary>
        public static byte[] temp = new byte[BytesToLoad];

        /// <summary>
        /// Maps an asset directory path to its cached file listing, as returned by the asset
        /// manager.
        /// </summary>
        private static Dictionary<string, string[]> androidAssetsAtPath = new Dictionary <string, string[]>();

        /// <summary>
        /// DetermineTypes returns only zip or files. With none, neither case in Load matches, so
        /// Load would return null.
        /// </summary>
        public enum LoadType
        {
            zip,
            files,
            none
        }
    }
}
