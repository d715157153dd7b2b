namespace Mivivex.XAGE.Global
{
    /// <summary>
    /// What a GObject is. Object comes first, so an object read from XML without ObjType is an
    /// Object.
    /// </summary>
    public enum ObjectType
    {
        Object,
        Character,
        Hotspot
    }
}
