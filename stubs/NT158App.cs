// Stand-in for the vendor library of the NT158 USB licence dongle, a device that cannot be had here.
// No dongle is attached: every call fails, so the licence check stays in force.
namespace NT.Net.App
{
    public static class NT158App
    {
        const long NoDevice = 1;

        public static long NT158Find(string password, out long[] handles, ref long count)
        {
            handles = new long[8];
            count = 0;
            return NoDevice;
        }

        public static long NT158Login(long handle, long uid, long key, long pk1, long pk2) { return NoDevice; }

        public static long NT158Led(long handle, long state) { return NoDevice; }

        public static long NT158ReadFile(long handle, long fileId, long offset, byte[] buffer) { return NoDevice; }

        public static long NT158TriDesDecrypt(long handle, byte[] buffer) { return NoDevice; }

        public static long NT158Logout(long handle) { return NoDevice; }
    }
}
