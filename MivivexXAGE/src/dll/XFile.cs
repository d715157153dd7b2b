/*
 * Wraps one file under the user's application-data folder with either a BinaryReader or a
 * BinaryWriter, depending on the open mode. The static Open, Exists and Delete all resolve names
 * through GetSafeFileName, and because the constructor is private, Open is the only way to get an
 * instance. Each Read method mirrors a Write method: raw ints, length-prefixed lines, and
 * CR-LF-terminated strings.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace Mivivex.XAGE.dll
{
    public class XFile : Mivivex.XAGE.Global.IFile
    {
        /// <summary>
        /// True only when the file is open for reading and fully consumed; it is always false in
        /// write or append mode.
        /// </summary>
        public bool EOF
        {
            get
            {
                if (br != null)
                    if (br.BaseStream.Position == br.BaseStream.Length)
                        return true;

                return false; 
            }
        }
        
       

        public bool Error
        {
            get { return false; }
        }


        private FileStream fileStream;
        private BinaryReader br;
        private BinaryWriter bw;

        /// <summary>
        /// Read mode opens a reader only, Write mode creates or truncates the file, and Append mode
        /// writes after the existing end. Only the matching reader or writer is set; the other
        /// stays null.
        /// </summary>
        private XFile(string filename, Mivivex.XAGE.Global.FileMode filemode)
        {
            switch (filemode)
            {
                case Mivivex.XAGE.Global.FileMode.eFileRead:
                    this.fileStream = File.OpenRead(filename);
                    this.br = new BinaryReader(fileStream);
                    break;
                case Mivivex.XAGE.Global.FileMode.eFileWrite:
                    this.fileStream = File.Open(filename, System.IO.FileMode.Create);
                    bw = new BinaryWriter(fileStream);
                    break;
                case Mivivex.XAGE.Global.FileMode.eFileAppend:
                    this.fileStream = File.Open(filename, System.IO.FileMode.Append);
                    bw = new BinaryWriter(fileStream);
                    break;

            }


        }
       
        public void Close()
        {
            // Closing the reader or writer also closes the underlying file stream.
            if (this.br != null) 
                this.br.Close();
            if (this.bw != null)
                this.bw.Close();
        }

        

        
        /// <summary>
        /// ReadInt, ReadRawChar and ReadRawInt all read four bytes, matching WriteInt and
        /// WriteRawChar.
        /// </summary>
        public int ReadInt()
        {
            return br.ReadInt32();
            
        }

        public int ReadRawChar()
        {
            return br.ReadInt32();
           
        }

        public int ReadRawInt()
        {

            return br.ReadInt32();
           
        }

        /// <summary>
        /// Reads a length-prefixed string as written by WriteRawLine.
        /// </summary>
        public string ReadRawLineBack()
        {
            return br.ReadString();
           
        }

       

        /// <summary>
        /// Collects characters up to a carriage return. For example, stored "abc\r\n" returns
        /// "abc". Reaching end of file first makes ReadChar throw.
        /// </summary>
        public string ReadStringBack()
        {
            bool read = false;
            StringBuilder word = new StringBuilder();
            while (!read)
            {
                char chr = br.ReadChar();
                if (chr == 13)
                {
                    // Reads and discards the character after the carriage return, which
                    // WriteString makes a line feed, so the next read starts on the following
                    // string.
                    chr = br.ReadChar();
                    read = true;
                }
                else
                {
                    word.Append(chr);
                }
            }

            return word.ToString();
        }

        

        public void WriteInt(int value)
        {
            bw.Write(value);
        }

        public void WriteRawChar(int value)
        {
            bw.Write(value);
        }

        public void WriteRawLine(string text)
        {
            bw.Write(text);
        }

        /// <summary>
        /// Appends a carriage return and line feed if missing so ReadStringBack finds its
        /// terminator on every platform; writes raw chars with no length prefix.
        /// </summary>
        public void WriteString(string text)
        {
            if (!text.EndsWith("\r\n"))
                text += "\r\n";

            // Writes the characters with no length prefix, which is why ReadStringBack relies on
            // the terminator.
            bw.Write(text.ToCharArray());
        }

        /// <summary>
        /// Returns false without deleting when the file is absent, and true after deleting it.
        /// </summary>
        public static bool Delete(string filename)
        {
            filename = GetSafeFileName(filename);

            if (!File.Exists(filename))
                return false;

            File.Delete(filename);
            
            return true;
 
        }

        public static bool Exists(string filename)
        {
            filename = GetSafeFileName(filename);

            return (File.Exists(filename));
        }

        public static XFile Open(string filename, Mivivex.XAGE.Global.FileMode fileMode)
        {
            filename = GetSafeFileName(filename);

            return new XFile(filename,fileMode);
        }

        /// <summary>
        /// Joins the name onto the application-data folder. For example, "save1.dat" becomes that
        /// folder's path plus save1.dat.
        /// </summary>
        public static string GetSafeFileName(string shortFilename)
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                shortFilename);
        }
    }
}
