namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// Alpha (hit) map of a texture, kept beside it in the TextureBank. No map is built yet, so
    /// every reference to one is null.
    /// </summary>
    public class BooleanMatrix
    {
    }
}
