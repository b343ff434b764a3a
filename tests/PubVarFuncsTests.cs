/*
 * Tests the static helpers in vmPubVarFuncs: hex and text conversions, byte search, network and
 * host-name queries, extraction of an embedded resource, saving and loading the users, the licence
 * check and designer detection. Several tests depend on the machine, such as a working loopback
 * ping and its local IPv4 addresses. The users dictionary is static and shared, so its test clears
 * it in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using OBDAFEN.PubVarFuncs;
using Xunit;

namespace OBDAFEN.Tests
{
    public class PubVarFuncsTests
    {
        [Fact]
        public void ConvertsTextNumbersAndHex()
        {
            // The flag chooses whether the upper-case two-digit pairs are separated by spaces.
            Assert.Equal("6B 6C 6D", Encoding.ASCII.GetBytes("klm").BytesToHexString(true));
            Assert.Equal("6B6C6D", Encoding.ASCII.GetBytes("klm").BytesToHexString(false));
            Assert.Equal("6B 6C 6D", "klm".StringToHexString(true));
            Assert.Equal("klm", "6B 6C 6D".HexStringToString());
            // Each comma-separated decimal becomes hex without padding (10 gives A, 255 gives FF),
            // and an item that is not a number, here "x", is passed through as it is. The reverse
            // call turns A and FF into 10 and 255, joined by spaces.
            Assert.Equal("A FF x", vmPubVarFuncs.StringValuesToHexString("10,255,x"));
            Assert.Equal("10 255", vmPubVarFuncs.HexStringValuesToString("A,FF"));
            // Int16 values are padded to four hex digits (10 gives 000A) and a non-number becomes
            // XXXX; Int32 values are padded to eight digits (255 gives 000000FF).
            Assert.Equal("000A XXXX", vmPubVarFuncs.Int16ToHexString("10,x"));
            Assert.Equal("000000FF", vmPubVarFuncs.Int32ToHexString("255"));
            // Gives the start of the first match, here 2 for {3,4} in {1,2,3,4}; the order of the
            // bytes matters, so {2,1} is not found in {1,2} and the result is -1.
            Assert.Equal(2, vmPubVarFuncs.IndexOf(new byte[] { 1, 2, 3, 4 }, new byte[] { 3, 4 }));
            Assert.Equal(-1, vmPubVarFuncs.IndexOf(new byte[] { 1, 2 }, new byte[] { 2, 1 }));
        }

        [Fact]
        public void HexStringToStringGivesNothingForTextThatIsNotHex()
        {
            // One pair that is not hex empties the whole result; no partial "A" is returned.
            Assert.Equal("", "41 zz".HexStringToString());
        }

        [Fact]
        public void ChecksTheNetworkAndNamesThisMachine()
        {
            int usedTime;
            // Needs a ping to loopback to succeed; text that is not an address gives false instead
            // of an exception.
            Assert.True(vmPubVarFuncs.IsNetGood("127.0.0.1", out usedTime));
            Assert.False(vmPubVarFuncs.IsNetGood("not an address", out usedTime));
            Assert.Equal(Dns.GetHostName(), vmPubVarFuncs.GetHostName());
            string[] addresses = vmPubVarFuncs.GetLocalIP();
            // The first entry is always "ALL", and every other entry must parse as an IPv4
            // address.
            Assert.Equal("ALL", addresses[0]);
            Assert.All(addresses.Skip(1), address => Assert.Equal(System.Net.Sockets.AddressFamily.InterNetwork, IPAddress.Parse(address).AddressFamily));
        }

        [Fact]
        public void ExtractsAnEmbeddedResourceToAFile()
        {
            const string resource = "OBDAFEN.SerialPort.vmSerialPort.resources";
            string file = Path.GetTempFileName();
            try
            {
                // The temp file already exists when extraction runs, and the bytes written must
                // match the embedded resource exactly; an unknown resource name gives false
                // instead of an exception.
                Assert.True(vmPubVarFuncs.ExtractNativeFile(null, resource, file, true));
                MemoryStream expected = new MemoryStream();
                typeof(vmPubVarFuncs).Assembly.GetManifestResourceStream(resource).CopyTo(expected);
                Assert.Equal(expected.ToArray(), File.ReadAllBytes(file));
                Assert.False(vmPubVarFuncs.ExtractNativeFile(null, "no such resource", file, true));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SavesAndLoadsTheUsers()
        {
            string file = Path.GetTempFileName();
            try
            {
                // dctUsers is static, so what this test puts in stays for later tests unless the
                // finally block clears it.
                vmPubVarFuncs.dctUsers["operator"] = "2";
                Assert.True(vmPubVarFuncs.SaveParams(file));
                vmPubVarFuncs.dctUsers.Clear();
                Assert.True(vmPubVarFuncs.LoadParams(file));
                Assert.Equal("2", vmPubVarFuncs.dctUsers["operator"]);
                // A file that does not exist makes LoadParams return false.
                Assert.False(vmPubVarFuncs.LoadParams(file + ".missing"));
            }
            finally
            {
                vmPubVarFuncs.dctUsers.Clear();
                File.Delete(file);
            }
        }

        [Fact]
        public void WithoutDongleOrLicenceTheSoftwareIsNotLegal()
        {
            int dayleft;
            // With no dongle found and no valid licence, the check gives -1 and sets dayleft to 0;
            // CloseUsbDog is then called although no dongle was found.
            Assert.Equal(-1, vmPubVarFuncs.IsLegalSoftware(out dayleft));
            Assert.Equal(0, dayleft);
            vmPubVarFuncs.CloseUsbDog();
        }

        /// <summary>
        /// Reports DesignMode true and offers no services, which is all IsDesignerHosted needs to
        /// see a design site.
        /// </summary>
        sealed class DesignSite : ISite
        {
            public IComponent Component { get { return null; } }
            public IContainer Container { get { return null; } }
            public bool DesignMode { get { return true; } }
            public string Name { get; set; }
            public object GetService(Type serviceType) { return null; }
        }

        [Fact]
        public void TellsWhetherAControlSitsInADesigner()
        {
            Panel parent = new Panel();
            Button control = new Button { Parent = parent };
            Assert.False(vmPubVarFuncs.IsDesignerHosted(control));
            // The site is put on the parent, not the control itself, so IsDesignerHosted must look
            // up the chain of parents to answer true.
            parent.Site = new DesignSite();
            Assert.True(vmPubVarFuncs.IsDesignerHosted(control));
        }
    }
}
