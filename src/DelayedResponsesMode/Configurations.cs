/*
 * Shared static settings: game type, input delay read by AxisCarController, input switch.
 */
namespace DelayedResponsesMode
{
    public static class Configurations
    {
        public static GameType selectedGameType;
        public static float InputDelay = 0f;
        public static bool AllowInput = true;
    }
}
