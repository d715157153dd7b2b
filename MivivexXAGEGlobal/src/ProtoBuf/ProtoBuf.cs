namespace ProtoBuf
{
    /// <summary>
    /// Stub to allow ProtoBuf attributes to work.
    /// </summary>
    public class ProtoContract : System.Attribute
    {
        // Use implicit fields.
        public ImplicitFields ImplicitFields { get; set; }
    }

    /// <summary>
    /// To act as a ProtoBuf decorator marking members to be left out of serialisation.
    /// </summary>
    public class ProtoIgnore : System.Attribute
    {
    }

    /// <summary>
    /// To act as a ProtoBuf field tag to ensure fields are serialised.
    /// </summary>
    public class ProtoMember : System.Attribute
    {
        /// <summary>
        /// The field number is accepted only so the attribute compiles and is discarded.
        /// </summary>
        public ProtoMember(int dummy) { }
    }

    /// <summary>
    /// To act as a ProtoBuf subclass decorator, allowing sub classes to serialise.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public class ProtoInclude : System.Attribute
    {
        /// <summary>
        /// Both constructors discard their arguments; AllowMultiple lets a class carry several of
        /// these.
        /// </summary>
        public ProtoInclude() { }

        public ProtoInclude(int dummy, System.Type dummyType) { }
    }

    /// <summary>
    /// To act as a ProtoBuf serialiser.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Deserialises a stream into an instance of the given type.
        /// </summary>
        /// <param name="stream">Stream to deserialise.</param>
        /// <returns>The default value of the given type.</returns>
        /// <typeparam name="T">The type of object being deserialised.</typeparam>
        public static T Deserialize<T>(System.IO.Stream stream)
        {
            // Always returns default(T), null for reference types, without reading the stream.
            return default(T);
        }
    }
}
