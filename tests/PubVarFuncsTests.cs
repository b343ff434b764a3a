using System.Text;
using OBDAFEN.PubVarFuncs;
using Xunit;

namespace OBDAFEN.Tests
{
    public class PubVarFuncsTests
    {
        [Fact]
        public void ConvertsTextNumbersAndHex()
        {
            Assert.Equal("6B 6C 6D", Encoding.ASCII.GetBytes("klm").BytesToHexString(true));
            Assert.Equal("6B6C6D", Encoding.ASCII.GetBytes("klm").BytesToHexString(false));
            Assert.Equal("6B 6C 6D", "klm".StringToHexString(true));
            Assert.Equal("klm", "6B 6C 6D".HexStringToString());
            Assert.Equal("A FF x", vmPubVarFuncs.StringValuesToHexString("10,255,x"));
            Assert.Equal("10 255", vmPubVarFuncs.HexStringValuesToString("A,FF"));
            Assert.Equal("000A XXXX", vmPubVarFuncs.Int16ToHexString("10,x"));
            Assert.Equal("000000FF", vmPubVarFuncs.Int32ToHexString("255"));
            Assert.Equal(2, vmPubVarFuncs.IndexOf(new byte[] { 1, 2, 3, 4 }, new byte[] { 3, 4 }));
            Assert.Equal(-1, vmPubVarFuncs.IndexOf(new byte[] { 1, 2 }, new byte[] { 2, 1 }));
        }
    }
}
