/*
 * Lists ten cursor modes; with no explicit values, eModeWalkto is 0 and eModeStandard is 9.
 */
namespace Awakener
{
    public enum CursorMode
    {
        eModeWalkto,
        eModeLookat,
        eModeInteract,
        eModeTalkto,
        eModeUseinv,
        eModePickup,
        eModePointer,
        eModeWait,
        eModeLanvodex,
        eModeStandard
    }
}
