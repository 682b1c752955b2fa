/*
 * Impairment modes with fixed values from Normal at 0 to Drugged at 5.
 */
namespace DelayedResponsesMode
{
    public enum GameType
    {
        Normal = 0,
        Microsleep = 1,
        Alcohol_3 = 2,
        Alcohol_5 = 3,
        Alcohol_8 = 4,
        Drugged = 5

    }
}
