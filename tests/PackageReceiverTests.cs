/*
 * Tests how PackageReceiver frames incoming bytes into packets. Each test opens a Host with the
 * header and tailer it needs, writes bytes from the device side with Receive, and reads packets
 * back with Get or waits for them to appear in lstReceived.
 */
using System.IO;
using OBDAFEN.SerialPort;
using Xunit;

namespace OBDAFEN.Tests
{
    /// <summary>PackageReceiver's framing, as bytes from the device reach it through the control.</summary>
    public class PackageReceiverTests
    {
        [Fact]
        public void FramesFromTheFirstHeaderToTheLastTailer()
        {
            using (Host host = Host.Opened(PackageHeader.STX, PackageTailer.ETX))
            {
                // The stray "z" before the header is dropped, and the packet is the bytes between
                // STX and ETX with both markers removed.
                host.Receive("z\u0002a\u0003");
                Assert.Equal("a", host.Port.Get());

                // An ETX with no open packet is ignored. The packet opened by STX stays open
                // across reads, so Get gives "" until "c" and its ETX arrive, and then gives "bc".
                host.Receive("\u0003\u0002b");
                Assert.Equal("", host.Port.Get());
                host.Receive("c\u0003");
                Assert.Equal("bc", host.Port.Get());

                host.Receive("\u0002d\u0003e\u0003");
                Assert.Equal("d\u0003e", host.Port.Get());
            }
        }

        [Fact]
        public void AHeaderSplitAcrossTwoReadsStillOpensThePacket()
        {
            string file = Path.GetTempFileName();
            // The header is written as hex, here 2324, which gives the two bytes '#' and '$'; the
            // tailer 03 gives ETX.
            File.WriteAllText(file, "<properties>\n<PackageHeader>2324</PackageHeader>\n<PackageTailer>03</PackageTailer>\n</properties>");
            try
            {
                using (Host host = Host.Opened())
                {
                    host.Port.LoadSysCfgFromXML(file);
                    // The first read ends with only the header's first byte, so the receiver must
                    // keep that partial match until the next read completes it.
                    host.Receive("x#");
                    host.Receive("$a\u0003");
                    Assert.Equal("a", host.Port.Get());
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void WithoutAHeaderTheBufferIsDropped()
        {
            using (Host host = Host.Opened(PackageHeader.STX))
            {
                // With a header but no tailer, the 100 ms quiet interval closes the packet. "xy"
                // holds no header and is dropped, and the packet returned in this case keeps its
                // STX.
                host.Port.PackageInterval = 100;
                host.Receive("xy");
                host.Receive("\u0002a");
                Assert.True(host.Until(() => host.Items("lstReceived").Length == 1));
                Assert.Equal("\u0002a", host.Port.Get());
            }
        }

        [Fact]
        public void WithoutMarkersTheQuietIntervalClosesThePacket()
        {
            using (Host host = Host.Opened())
            {
                // Without markers, two reads that come within the interval join into one packet,
                // "ghij"; "kl", arriving after that packet is closed, starts a second one.
                host.Receive("gh");
                host.Receive("ij");
                Assert.True(host.Until(() => host.Items("lstReceived").Length == 1));
                Assert.Equal("ghij", host.Port.Get());
                host.Receive("kl");
                Assert.True(host.Until(() => host.Items("lstReceived").Length == 2));
                Assert.Equal("kl", host.Port.Get());
            }
        }
    }
}
