namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// This is the base declaration of the File interface defined by the Adventure Game Studio API Reference.
    /// <see href="http://www.adventuregamestudio.co.uk/manual/ags16.htm#ags_s_file" />
    /// This interface is used for accessing the users files on their system.
    /// </summary>
    public interface IFile
    {
        /// <summary>
        /// Function returns if the user is at the end of the file.
        /// </summary>
        bool EOF { get; }

        /// <summary>
        /// Function returns if there is an error.
        /// </summary>
        bool Error { get; }

        /// <summary>
        /// Closes the file.
        /// Once a file has been closed it can no longer be accessed, and
        /// no further Read or Write calls may be made on it.
        /// </summary>
        void Close();

        /// <summary>
        /// Reads an integer from the file.
        /// </summary>
        /// <returns>The integer's value.</returns>
        int ReadInt();

        /// <summary>
        /// Reads a single byte from the file.
        /// </summary>
        /// <returns>The byte.</returns>
        int ReadRawChar();

        /// <summary>
        /// Reads a 32-bit integer from the file.
        /// </summary>
        /// <returns>The integer.</returns>
        int ReadRawInt();

        /// <summary>
        /// Reads a line of text from the current position within the file.
        /// The current position is moved forward by the length of the line of text.
        /// </summary>
        /// <returns>A string containing the text read from the file, unmodified.</returns>
        string ReadRawLineBack();

        /// <summary>
        /// Reads a string from the current position within the file.
        /// The current position is moved forward by the length of the string of text.
        /// </summary>
        /// <returns>A string containing the text read from the file, unmodified.</returns>
        string ReadStringBack();

        /// <summary>
        /// Writes an integer to the file.
        /// </summary>
        /// <param name="value">Integer.</param>
        void WriteInt(int value);

        /// <summary>
        /// Writes a single byte to the file.
        /// Only a bottom 8 bits of the specified value are written.
        /// </summary>
        /// <param name="value">Value.</param>
        void WriteRawChar(int value);

        /// <summary>
        /// Writes a null-terminated string to the file.
        /// An end-of-line character will be appended there following the
        /// contents of the string.
        /// </summary>
        /// <param name="text">Text.</param>
        void WriteRawLine(string text);

        /// <summary>
        /// Writes a null-terminated string to the file.
        /// </summary>
        /// <param name="text">Text.</param>
        void WriteString(string text);
    }
}
