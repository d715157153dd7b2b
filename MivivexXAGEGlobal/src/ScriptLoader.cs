using System.IO;

namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Creates a game script instance for the given engine and game content.
    /// </summary>
    public delegate IGameScript ScriptLoader(IXAGEngine xageEngine, IGameContent gameContent);

    /// <summary>
    /// Serialises a game script instance into a memory stream.
    /// </summary>
    public delegate MemoryStream ScriptSerializer(IGameScript scriptInstance);

    /// <summary>
    /// Restores a game script instance from a stream.
    /// </summary>
    public delegate IGameScript ScriptDeserializer(Stream stream);

    /// <summary>
    /// Delegates used to understand what functions the script exposes to be
    /// able to load and use.
    /// </summary>
    public class ScriptDelegates
    {
        /// <value>
        /// Script-defined delegate of type ScriptLoader.
        /// </value>
        public readonly ScriptLoader Load;
        /// <value>
        /// Script-defined delegate of type ScriptSerializer.
        /// </value>
        public readonly ScriptSerializer Serializer;
        /// <value>
        /// Script-defined delegate of type ScriptDeserializer.
        /// </value>
        public readonly ScriptDeserializer Deserializer;
        /// <value>
        /// Script-defined type.
        /// </value>
        public readonly System.Type Type;

        /// <summary>
        /// ScriptDelegates constructor.
        /// </summary>
        /// <param name="loader">Script-defined delegate of type ScriptLoader.</param>
        /// <param name="serializer">Script-defined delegate of type ScriptSerializer.</param>
        /// <param name="deserializer">Script-defined delegate of type ScriptDeserializer.</param>
        /// <param name="type">Script-defined type.</param>
        public ScriptDelegates(ScriptLoader loader, ScriptSerializer serializer, ScriptDeserializer deserializer, System.Type type)
        {
            // The fields are readonly, so this set of delegates is fixed once constructed; null
            // arguments are stored as given.
            this.Load = loader;
            this.Serializer = serializer;
            this.Deserializer = deserializer;
            this.Type = type;
        }
    }
}
