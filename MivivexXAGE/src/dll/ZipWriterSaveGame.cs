using System;
using System.IO;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

namespace Mivivex.XAGE.dll
{
	/// <summary>
	/// Zip writer save game.
	/// </summary>
	public class ZipWriterSaveGame
	{
		public ZipWriterSaveGame ()
		{
		
		}
		/// <summary>
		/// Creates a zip stream and returns the zip stream for others to add zip entries to
		/// </summary>
		/// <returns>The zip stream.</returns>
		/// <param name="zippedComment">Zipped comment.</param>
		/// <param name="compressionLevel">Compression level.</param>
		/// <param name="baseDirectory">Base directory.</param>
        public ZipOutputStream CreateZipStream(string zippedComment, int compressionLevel, string baseDirectory, string pass, out MemoryStream zipMemoryStream)
        {
            zipMemoryStream = new MemoryStream();
            // The caller receives the backing memory stream through the out parameter and copies
            // it out after calling Finish.
            ZipOutputStream zipStream = new ZipOutputStream(zipMemoryStream);
            
            zipStream.SetLevel(compressionLevel);
			// The password applies to every entry added to this stream afterwards.
			zipStream.Password = pass;
			
			if (!string.IsNullOrEmpty(zippedComment))
				zipStream.SetComment(zippedComment);
            return zipStream;
        }

        /// <summary>
        /// Adds a memory stream to a ZIP file - or ZipOutputStream.
        /// </summary>
        /// <param name="zipStream"></param>
        /// <param name="streamToZip"></param>
        /// <param name="streamName"></param>
        /// <param name="baseDirectory"></param>
        public void AddZipEntry(ZipOutputStream zipStream, MemoryStream streamToZip, string streamName, string baseDirectory)
        {
			// Keeping this off for now. No need other than pointlessly verbose data
            bool StoreDirectoryNameInZip = false;

            // The game content stream arrives positioned at its end after serialization. The copy
            // below rewinds it to 0 first, then reads in 4096-byte chunks until the bytes read
            // reach its length.
            int bufferSize = 4096;

            // Set the seek position to begin of memory stream
            streamToZip.Position = 0;
			
           	string fileName = string.Empty;
			
            // With the flag off, the first baseDirectory.Length characters are cut and leading
            // backslashes trimmed. With an empty base directory the name is kept, e.g. game.xml.
            if (StoreDirectoryNameInZip)
                fileName = streamName;
            else
                fileName = streamName.Remove(0, baseDirectory.Length).TrimStart(new[] { '\\' });
			
			
            ZipEntry newEntry = new ZipEntry(fileName);

            zipStream.PutNextEntry(newEntry);

            byte[] buffer = new byte[bufferSize];

            // The source stream is closed once copied, so callers cannot reuse it.
            long size = streamToZip.Read(buffer, 0, buffer.Length);

            zipStream.Write(buffer, 0, (int)size);

            // Loop through memory stream
            while (size < streamToZip.Length)
            {
                int sizeRead = streamToZip.Read(buffer, 0, buffer.Length);

                zipStream.Write(buffer, 0, sizeRead);

                size += sizeRead;
            }

            // Dispose memory stream
            streamToZip.Close();
        }
		
	}
}
