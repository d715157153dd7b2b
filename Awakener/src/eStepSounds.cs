/*
 * Lists five step sound kinds, numbered 0 for eSnow through 4 for eWater.
 */
namespace Awakener
{
    public enum eStepSounds
    {
        eSnow,
        eGrass,
        eStone,
        eLeaves,
        eWater
    }
}
