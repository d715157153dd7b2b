namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// To act as a ProtoBuf serialiser helper.
    /// </summary>
    public static class ProtoBufHelper
    {
        /// <summary>
        /// Provides a hint to the ProtoBuf serialiser to prepare itself.
        /// </summary>
        public static void Prepare()
        {
        }
    }
}
