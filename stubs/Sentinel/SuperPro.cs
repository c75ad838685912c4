// Stand-in for the SafeNet Sentinel SuperPro dongle API (namespace Sentinel), a hardware key.
// This is a device stand-in: there is no key on the machines this runs on, so it always reports
// that no key is present. It offers only the look-up the licence check (TDog.CheckDog) needs.
namespace Sentinel
{
    public static class SuperPro
    {
        public const int SP_SUCCESS = 0;
        public const int SP_UNIT_NOT_FOUND = 3;

        /// <summary>Looks for the first key with the given developer/design id; none is ever attached.</summary>
        public static int FindFirstUnit(int designId, out int unit)
        {
            unit = 0;
            return SP_UNIT_NOT_FOUND;
        }
    }
}
