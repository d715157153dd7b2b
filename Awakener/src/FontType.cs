/*
 * Names eight font choices, numbered 0 for eHuh through 7 for eFontFont6.
 */
namespace Awakener
{
    public enum FontType
    {
        eHuh,
        eWhat,
        eFontFont1,
        eFontFont2,
        eFontFont3,
        eFontFont4,
        eFontFont5,
        eFontFont6
    }
}
