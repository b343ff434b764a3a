/*
 * Checks vmSerialPort's design-time side: the type converters that a PropertyGrid uses for five of
 * its properties, and its toolbox registration attribute. Converter fetches each converter through
 * TypeDescriptor, so the tests get the same converter a designer would. Each converter must turn
 * text from its list into a value and back, list its choices, and refuse any other text with
 * NotSupportedException. Registry records what Register writes, so the key and values can be
 * compared exactly and then checked gone after Unregister.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Shell;
using OBDAFEN.SerialPort;
using Xunit;

namespace OBDAFEN.Tests
{
    public class DesignTests
    {
        /// <summary>
        /// Looks the property up by its exact name; an unknown name makes the indexer return null,
        /// and reading Converter then throws NullReferenceException.
        /// </summary>
        static TypeConverter Converter(string property)
        {
            return TypeDescriptor.GetProperties(typeof(vmSerialPort))[property].Converter;
        }

        [Fact]
        public void ConvertersTurnTextIntoValuesAndBack()
        {
            // The expected values are boxed ints, so the Baudrate and DataBit converters must
            // yield int: a long or string 19200 would not be equal.
            Assert.Equal(19200, Converter("Baudrate").ConvertFromString("19200"));
            Assert.Equal("19200", Converter("Baudrate").ConvertToString(19200));
            Assert.Equal(7, Converter("DataBit").ConvertFromString("7"));
            Assert.Equal("7", Converter("DataBit").ConvertToString(7));
            // Reads the port name from VMSERIALPORT_TEST_PORT; that port must exist on the
            // machine, because the PortName converter refuses names that GetPortNames does not
            // return.
            Assert.Equal(Device.PortName, Converter("PortName").ConvertFromString(Device.PortName));
            Assert.Equal(Device.PortName, Converter("PortName").ConvertToString(Device.PortName));
            // The enum converters work on member names as written, such as "STX" and "CRLF".
            Assert.Equal(PackageHeader.STX, Converter("PackageHeader").ConvertFromString("STX"));
            Assert.Equal("STX", Converter("PackageHeader").ConvertToString(PackageHeader.STX));
            Assert.Equal(PackageTailer.CRLF, Converter("PackageTailer").ConvertFromString("CRLF"));
            Assert.Equal("CRLF", Converter("PackageTailer").ConvertToString(PackageTailer.CRLF));
        }

        [Fact]
        public void EachPropertyHasItsList()
        {
            // The lists are compared in order, so the baud rates must come as these five, lowest
            // first; 4800 is not among them and is refused further down.
            Assert.Equal(new object[] { 9600, 19200, 38400, 57600, 115200 }, Converter("Baudrate").GetStandardValues().Cast<object>());
            Assert.Equal(new object[] { 5, 6, 7, 8 }, Converter("DataBit").GetStandardValues().Cast<object>());
            // The PortName list is whatever GetPortNames returns at that moment, in the same
            // order.
            Assert.Equal(System.IO.Ports.SerialPort.GetPortNames(), Converter("PortName").GetStandardValues().Cast<string>());
            Assert.Equal(Enum.GetValues(typeof(PackageHeader)).Cast<object>(), Converter("PackageHeader").GetStandardValues().Cast<object>());
            Assert.Equal(Enum.GetValues(typeof(PackageTailer)).Cast<object>(), Converter("PackageTailer").GetStandardValues().Cast<object>());
            // True here lets a PropertyGrid offer each property as a drop-down list.
            Assert.All(new[] { "Baudrate", "DataBit", "PortName", "PackageHeader", "PackageTailer" },
                property => Assert.True(Converter(property).GetStandardValuesSupported()));
        }

        [Fact]
        public void TextNotInAListIsRefused()
        {
            // Matching is exact: " 8" with a leading space and lower-case "stx" and "crlf" are
            // refused, so no trimming or case folding takes place.
            Assert.Throws<NotSupportedException>(() => Converter("Baudrate").ConvertFromString("4800"));
            Assert.Throws<NotSupportedException>(() => Converter("DataBit").ConvertFromString(" 8"));
            Assert.Throws<NotSupportedException>(() => Converter("PortName").ConvertFromString("/dev/ttyUSB-none"));
            Assert.Throws<NotSupportedException>(() => Converter("PackageHeader").ConvertFromString("stx"));
            Assert.Throws<NotSupportedException>(() => Converter("PackageTailer").ConvertFromString("crlf"));
        }

        /// <summary>The registering host's part: records the keys and values written.</summary>
        sealed class Registry : RegistrationAttribute.RegistrationContext
        {
            /// <summary>
            /// Maps each key name to the values written under it; RecordedKey writes straight into
            /// the inner dictionary, so values are visible without Close.
            /// </summary>
            public readonly Dictionary<string, Dictionary<string, object>> Keys = new Dictionary<string, Dictionary<string, object>>();

            /// <summary>
            /// CreateSubkey throws, so a Register that tries to make a subkey fails the test
            /// instead of writing somewhere unrecorded.
            /// </summary>
            sealed class RecordedKey : RegistrationAttribute.Key
            {
                public Dictionary<string, object> Values;
                public override void SetValue(string valueName, object value) { Values[valueName] = value; }
                public override RegistrationAttribute.Key CreateSubkey(string name) { throw new NotSupportedException(); }
                public override void Close() { }
            }

            /// <summary>
            /// Creating a key that is already recorded replaces it with an empty set of values.
            /// </summary>
            public override RegistrationAttribute.Key CreateKey(string name)
            {
                Keys[name] = new Dictionary<string, object>();
                return new RecordedKey { Values = Keys[name] };
            }

            /// <summary>
            /// Removing a name that is not recorded does nothing, because Dictionary.Remove just
            /// returns false.
            /// </summary>
            public override void RemoveKey(string name) { Keys.Remove(name); }
            public override Type ComponentType { get { return typeof(vmSerialPort); } }
            /// <summary>
            /// The test expects exactly this value under "Codebase", read back through
            /// registry.CodeBase.
            /// </summary>
            public override string CodeBase { get { return "file:///OBDAFEN.SerialPort.dll"; } }
            /// <summary>
            /// These members throw, so if Register or Unregister uses any of them the test fails at
            /// that call.
            /// </summary>
            public override string ComponentPath { get { throw new NotSupportedException(); } }
            public override string InprocServerPath { get { throw new NotSupportedException(); } }
            public override string RootFolder { get { throw new NotSupportedException(); } }
            public override RegistrationMethod RegistrationMethod { get { throw new NotSupportedException(); } }
            public override TextWriter Log { get { throw new NotSupportedException(); } }
            public override string EscapePath(string str) { throw new NotSupportedException(); }
            public override void RemoveValue(string keyname, string valuename) { throw new NotSupportedException(); }
            public override void RemoveKeyIfEmpty(string name) { throw new NotSupportedException(); }
        }

        [Fact]
        public void RegistersAndUnregistersTheToolboxKey()
        {
            // Single requires exactly one ProvideToolboxControlAttribute on vmSerialPort,
            // inherited ones included.
            RegistrationAttribute attribute = (RegistrationAttribute)typeof(vmSerialPort)
                .GetCustomAttributes(typeof(ProvideToolboxControlAttribute), true).Single();
            Registry registry = new Registry();
            attribute.Register(registry);
            // The key is named from the assembly's full name under ToolboxControls\Installer.
            string key = @"ToolboxControls\Installer\" + typeof(vmSerialPort).Assembly.FullName;
            // Only this one key may be written.
            Assert.Equal(new[] { key }, registry.Keys.Keys);
            // The dictionaries are compared by content: the unnamed value "" must hold "OBDAFEN
            // Controls" and "Codebase" the context's CodeBase, with no other values.
            Assert.Equal(new Dictionary<string, object> { { "", "OBDAFEN Controls" }, { "Codebase", registry.CodeBase } }, registry.Keys[key]);

            attribute.Unregister(registry);
            // Unregister must remove the key it wrote, leaving no recorded key at all.
            Assert.Empty(registry.Keys);
        }
    }
}
