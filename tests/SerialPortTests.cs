/*
 * Tests vmSerialPort as a user and a host program see it: the tabs and About page, the setting
 * lists bound to properties, opening and closing, sending and receiving framed packets, clearing,
 * hex display, logging, settings files and collapsing. Each test builds a Host form; tests that
 * talk to the device open it through Host.Opened or Start and read what was sent with Device.Take.
 * List updates are only seen after Settle or Until lets the form process them. Files and folders
 * that a test writes are deleted in finally.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using OBDAFEN.SerialPort;
using Xunit;

namespace OBDAFEN.Tests
{
    public class SerialPortTests
    {
        [Fact]
        public void ShowsFourTabsTheVersionAndTheLogo()
        {
            using (Host host = new Host())
            {
                TabControl tabs = host.Find<TabControl>("tabControl");
                // The tab order is fixed: Setup, Test, Log, About.
                Assert.Equal(new[] { "Setup", "Test", "Log", "About" }, tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
                // The version label is "V" followed by the assembly version.
                Assert.Equal("V" + typeof(vmSerialPort).Assembly.GetName().Version, host.Find<Label>("lblVersion").Text);
                // The logo must keep its 63 by 44 pixel size.
                Assert.Equal(new Size(63, 44), host.Find<PictureBox>("picLogo").Image.Size);
            }
        }

        [Fact]
        public void ConnectionSettingsFollowThePropertiesAndTheLists()
        {
            using (Host host = new Host())
            {
                // Setting the properties must update the combo boxes' text; Settle lets the form
                // apply the changes before they are read.
                host.Port.PortName = Device.PortName;
                host.Port.Baudrate = 9600;
                host.Port.DataBit = 7;
                host.Port.StopBit = StopBits.Two;
                host.Port.Parity = Parity.Even;
                host.Settle();
                // StopBit and Parity are shown by their enum names, such as "Two" and "Even".
                Assert.Equal(new[] { Device.PortName, "9600", "7", "Two", "Even" },
                    new[] { "cboPortName", "cboBaudrate", "cboDataBit", "cboStopBit", "cboParity" }.Select(list => host.Find<ComboBox>(list).Text));

                // Picking an item updates the property at once: the asserts follow without a
                // Settle.
                host.Find<ComboBox>("cboBaudrate").SelectedItem = "57600";
                host.Find<ComboBox>("cboDataBit").SelectedItem = "5";
                host.Find<ComboBox>("cboStopBit").SelectedItem = "One";
                host.Find<ComboBox>("cboParity").SelectedItem = "Odd";
                Assert.Equal(57600, host.Port.Baudrate);
                Assert.Equal(5, host.Port.DataBit);
                Assert.Equal(StopBits.One, host.Port.StopBit);
                Assert.Equal(Parity.Odd, host.Port.Parity);

                // An unknown port name is not kept: PortName becomes "" and ErrMsg holds the
                // reason, with no exception.
                host.Port.PortName = "/dev/ttyUSB-none";
                Assert.Equal("", host.Port.PortName);
                Assert.NotEqual("", host.Port.ErrMsg);
            }
        }

        [Fact]
        public void PacketFormatListsFollowThePropertiesAndTheIntervalOnlyWithoutMarkers()
        {
            using (Host host = new Host())
            {
                ComboBox header = host.Find<ComboBox>("cboPackageHeader");
                ComboBox tailer = host.Find<ComboBox>("cboPackageTailer");
                TextBox interval = host.Find<TextBox>("txtPackageInterval");
                // With STX and CRLF set, the interval box is disabled, since the quiet interval
                // only closes packets when there are no markers.
                host.Port.PackageHeader = PackageHeader.STX;
                host.Port.PackageTailer = PackageTailer.CRLF;
                host.Port.PackageInterval = 200;
                host.Settle();
                Assert.Equal(new[] { "STX", "CRLF", "200" }, new[] { header.Text, tailer.Text, interval.Text });
                Assert.False(interval.Enabled);

                // Index 0 in both lists is None, and choosing it sets the properties and enables
                // the interval box again.
                header.SelectedIndex = 0;
                tailer.SelectedIndex = 0;
                Assert.Equal(PackageHeader.None, host.Port.PackageHeader);
                Assert.Equal(PackageTailer.None, host.Port.PackageTailer);
                Assert.True(interval.Enabled);
            }
        }

        /// <summary>
        /// Gets the colour at the centre of the status lamp from a drawing of the Test tab, so the
        /// check covers what is actually painted.
        /// </summary>
        static Color Lamp(Host host)
        {
            TabPage page = host.Find<TabPage>("tabTest");
            PictureBox lamp = host.Find<PictureBox>("picStatusLamp");
            using (Bitmap image = new Bitmap(page.Width, page.Height))
            {
                page.DrawToBitmap(image, new Rectangle(Point.Empty, page.Size));
                return image.GetPixel(lamp.Left + lamp.Width / 2, lamp.Top + lamp.Height / 2);
            }
        }

        [Fact]
        public void OpensAndClosesThePort()
        {
            using (Host host = new Host(port => port.PortName = Device.PortName))
            {
                Button button = host.Find<Button>("btnOpenClose");
                // The button's closed text is kept so a change can be checked without fixing the
                // exact wording.
                string closed = button.Text;
                Assert.True(host.Port.Start());
                host.Settle();
                Assert.True(host.Port.IsStarted);
                Assert.NotEqual(closed, button.Text);
                // While the port is open the port name list is disabled, and the lamp shows more
                // green than red.
                Assert.False(host.Find<ComboBox>("cboPortName").Enabled);
                Assert.True(Lamp(host).G > Lamp(host).R);

                // Clicking the button closes the port, restores its text, enables the list again
                // and turns the lamp more red than green.
                host.Click("btnOpenClose");
                Assert.False(host.Port.IsStarted);
                Assert.Equal(closed, button.Text);
                Assert.True(host.Find<ComboBox>("cboPortName").Enabled);
                Assert.True(Lamp(host).R > Lamp(host).G);
            }
        }

        [Fact]
        public void StartFailsWithoutAPortThatOpensAndSetQueuesNothingWhileClosed()
        {
            // A regular file at this path can be named as a port but is not a terminal, so Start
            // must return false and set ErrMsg.
            const string notATerminal = "/dev/ttyUSB-file";
            File.WriteAllText(notATerminal, "");
            try
            {
                using (Host host = new Host())
                {
                    // With no port name at all, Start also returns false.
                    Assert.False(host.Port.Start());
                    host.Port.PortName = notATerminal;
                    Assert.False(host.Port.Start());
                    Assert.NotEqual("", host.Port.ErrMsg);

                    // Data set while the port is closed is dropped, not queued. Take returns
                    // everything received, so getting just "x" after opening shows that neither
                    // "lost" nor 0x31 was sent.
                    host.Port.Set("lost");
                    host.Port.Set(new byte[] { 0x31 });
                    host.Port.PortName = Device.PortName;
                    Assert.True(host.Port.Start());
                    host.Port.Set("x");
                    Assert.Equal("x", Device.Take(1));
                }
            }
            finally
            {
                File.Delete(notATerminal);
            }
        }

        [Fact]
        public void SendsEachPacketFramedAndListsIt()
        {
            using (Host host = Host.Opened(PackageHeader.STX, PackageTailer.ETX))
            {
                // Each Set and the Send button give a packet of its own, framed with STX and ETX;
                // the byte 0x31 goes out as "1".
                host.Port.Set("ab");
                host.Port.Set(new byte[] { 0x31 });
                host.Find<TextBox>("txtSendData").Text = "cd";
                host.Click("btnSend");
                // Waits for 11 bytes: 4 for "ab" with its markers, 3 for "1" and 4 for "cd".
                Assert.Equal("\u0002ab\u0003\u00021\u0003\u0002cd\u0003", Device.Take(11));
                Assert.True(host.Until(() => host.Items("lstSent").Length == 3));
                // The sent list shows each payload without its markers, in the order sent.
                Assert.Equal(new[] { "ab", "1", "cd" }, host.Items("lstSent"));
            }
        }

        [Fact]
        public void ReceivesFramedPacketsAndGivesThemInOrder()
        {
            using (Host host = Host.Opened(PackageHeader.STX, PackageTailer.ETX))
            {
                // Two packets arrive in separate reads; the received list shows their payloads in
                // order, and lblReceivedPort names the port they came in on.
                host.Receive("\u0002ab\u0003");
                host.Receive("\u0002c\u0003");
                Assert.True(host.Until(() => host.Items("lstReceived").Length == 2));
                Assert.Equal(new[] { "ab", "c" }, host.Items("lstReceived"));
                Assert.Equal(Device.PortName, host.Find<Label>("lblReceivedPort").Text);

                byte[] bytes;
                // The string and byte overloads of Get take from one queue, oldest first: "ab" as
                // text, then 'c' as bytes. An empty queue gives "" from one and false from the
                // other.
                Assert.Equal("ab", host.Port.Get());
                Assert.True(host.Port.Get(out bytes));
                Assert.Equal(new byte[] { (byte)'c' }, bytes);
                Assert.Equal("", host.Port.Get());
                Assert.False(host.Port.Get(out bytes));
            }
        }

        [Fact]
        public void ClearEmptiesTheBuffersAndTheButtonsTheLists()
        {
            // The header is None and the tailer ETX, so each packet ends at ETX.
            using (Host host = Host.Opened(PackageHeader.None, PackageTailer.ETX))
            {
                // Logging is turned on so that lstLog has lines for its button to clear.
                host.Port.EnableLog = true;
                host.Port.Set("a");
                host.Receive("b\u0003");
                Assert.True(host.Until(() => host.Items("lstReceived").Length == 1 && host.Items("lstSent").Length == 1));
                // The buttons empty only their own lists; Clear, used below, empties both lists
                // and the received queue, so Get then gives "".
                host.Click("btnClearReceived");
                host.Click("btnClearSent");
                Assert.Empty(host.Items("lstReceived"));
                Assert.Empty(host.Items("lstSent"));
                Assert.NotEmpty(host.Items("lstLog"));
                host.Click("btnClearLog");
                Assert.Empty(host.Items("lstLog"));

                host.Port.Set("c");
                host.Receive("d\u0003");
                Assert.True(host.Until(() => host.Items("lstReceived").Length == 1 && host.Items("lstSent").Length == 1));
                host.Port.Clear();
                host.Settle();
                Assert.Empty(host.Items("lstReceived"));
                Assert.Empty(host.Items("lstSent"));
                Assert.Equal("", host.Port.Get());
            }
        }

        [Fact]
        public void HexDisplayTurnsTheListsBetweenTextAndHex()
        {
            using (Host host = Host.Opened(PackageHeader.None, PackageTailer.ETX))
            {
                CheckBox hex = host.Find<CheckBox>("chkHexDisplay");
                host.Port.Set("cd");
                host.Receive("ab\u0003");
                Assert.True(host.Until(() => host.Items("lstReceived").Length == 1 && host.Items("lstSent").Length == 1));
                // Checking the box rewrites existing entries as spaced hex ("ab" becomes "61 62"),
                // and packets received while it is checked arrive in hex ("e" becomes "65");
                // unchecking turns all of them back into text.
                hex.Checked = true;
                Assert.Equal(new[] { "61 62" }, host.Items("lstReceived"));
                Assert.Equal(new[] { "63 64" }, host.Items("lstSent"));
                host.Receive("e\u0003");
                Assert.True(host.Until(() => host.Items("lstReceived").Length == 2));
                Assert.Equal("65", host.Items("lstReceived")[1]);
                hex.Checked = false;
                Assert.Equal(new[] { "ab", "e" }, host.Items("lstReceived"));
                Assert.Equal(new[] { "cd" }, host.Items("lstSent"));
            }
        }

        [Fact]
        public void LogsToTheListTheStatusBarAndTheFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            try
            {
                using (Host host = new Host())
                {
                    host.Port.EnableLog = true;
                    host.Port.ShowTransContents = true;
                    // With at most two lines shown, three refused Sets leave two lines in the
                    // list, the newest also in the status bar, and all three in the file.
                    host.Port.MaxLogShownLines = 2;
                    host.Port.SaveToLogFile = true;
                    host.Port.LogFilePath = folder;
                    host.Settle();
                    // Each Set while the port is closed is refused and writes one log line, which
                    // is why exactly three lines are expected in the file.
                    for (int i = 0; i < 3; i++) host.Port.Set("refused while closed");
                    host.Settle();
                    string[] shown = host.Items("lstLog");
                    Assert.Equal(2, shown.Length);
                    Assert.Equal(shown[1], host.Find<StatusStrip>("statusStrip").Items["lblStatus"].Text);
                    // The log file is named from the control's Name, today's date as yyyy-MM-dd
                    // and ".log", inside LogFilePath.
                    string file = Path.Combine(folder, host.Port.Name + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                    Assert.Equal(3, File.ReadAllLines(file).Length);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        static string SettingsFolder(Host host)
        {
            // Settings live in a folder named after the control under the program's startup
            // folder. The loaded control reads what the saved one wrote, so the test relies on
            // both controls' Name giving the same folder.
            return Path.Combine(Application.StartupPath, host.Port.Name);
        }

        [Fact]
        public void SavesTheSettingsThatANewControlLoads()
        {
            using (Host saved = new Host(port =>
            {
                port.Baudrate = 9600;
                port.DataBit = 7;
                port.Parity = Parity.Odd;
                port.StopBit = StopBits.Two;
                port.PackageHeader = PackageHeader.STX;
                port.PackageTailer = PackageTailer.CRLF;
                port.PackageInterval = 200;
            }))
            using (Host loaded = new Host())
            {
                try
                {
                    saved.Port.SaveSettings();
                    // The file is named SerialPort.xml, but it holds "key = value" lines, such as
                    // "DataBit = 7".
                    Assert.Contains("DataBit = 7", File.ReadAllText(Path.Combine(SettingsFolder(saved), "SerialPort.xml")));
                    loaded.Port.LoadSettings();
                    loaded.Settle();
                    Assert.Equal(new object[] { 9600, 7, Parity.Odd, StopBits.Two, PackageHeader.STX, PackageTailer.CRLF, 200 },
                        new object[] { loaded.Port.Baudrate, loaded.Port.DataBit, loaded.Port.Parity, loaded.Port.StopBit,
                            loaded.Port.PackageHeader, loaded.Port.PackageTailer, loaded.Port.PackageInterval });

                    // A second save replaces the first, so a later load sees the new parity.
                    saved.Port.Parity = Parity.Space;
                    saved.Port.SaveSettings();
                    loaded.Port.LoadSettings();
                    Assert.Equal(Parity.Space, loaded.Port.Parity);
                }
                finally
                {
                    Directory.Delete(SettingsFolder(saved), true);
                }
            }
        }

        /// <summary>
        /// Builds settings text in the "key = value" form; padding only lengthens the LogFilePath
        /// line, which changes the file's size without touching the baud rate.
        /// </summary>
        static string Ini(int baudrate, string padding)
        {
            return "[Settings]\nname = \nBaudRate = " + baudrate + "\nDataBit = 8\nParity = None\nStopBit = One\n" +
                "PackageHeader = \nPackageTailer = \nPackageInterval = 500\nEnableLog = False\nSaveToLogFile = False\n" +
                "LogFilePath = Log" + padding + "\nMaxLogShownLines = 30\n";
        }

        [Fact]
        public void LoadSettingsReadsTheLargerFile()
        {
            using (Host host = new Host())
            {
                string folder = SettingsFolder(host);
                Directory.CreateDirectory(folder);
                try
                {
                    // LoadSettings reads the larger of the two files. Here the .ini file, with
                    // 9600 and the longer padding, is larger than the .xml file with 19200, so
                    // 9600 is loaded.
                    File.WriteAllText(Path.Combine(folder, "SerialPort.ini"), Ini(9600, "-longer"));
                    File.WriteAllText(Path.Combine(folder, "SerialPort.xml"), Ini(19200, ""));
                    host.Port.LoadSettings();
                    Assert.Equal(9600, host.Port.Baudrate);

                    // Now the .xml file, with 38400 and the longest padding, is the larger one, so
                    // 38400 is loaded.
                    File.WriteAllText(Path.Combine(folder, "SerialPort.xml"), Ini(38400, "-longer-still"));
                    host.Port.LoadSettings();
                    Assert.Equal(38400, host.Port.Baudrate);
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void LoadSysCfgFromXMLReadsTheOlderFormatWithBinHexMarkers()
        {
            string file = Path.GetTempFileName();
            // The older XML format gives each setting its own element and writes the markers as
            // hex: "02" gives STX, and an empty tailer gives None.
            File.WriteAllText(file, "<?xml version=\"1.0\"?>\n<properties>\n  <name></name>\n  <BaudRate>38400</BaudRate>\n" +
                "  <DataBit>6</DataBit>\n  <Parity>Even</Parity>\n  <StopBit>Two</StopBit>\n  <PackageHeader>02</PackageHeader>\n" +
                "  <PackageTailer></PackageTailer>\n  <EnableLog>True</EnableLog>\n  <MaxLogShownLines>12</MaxLogShownLines>\n</properties>\n");
            try
            {
                using (Host host = Host.Opened())
                {
                    host.Port.LoadSysCfgFromXML(file);
                    host.Settle();
                    Assert.Equal(new object[] { 38400, 6, Parity.Even, StopBits.Two, PackageHeader.STX, PackageTailer.None, true, 12 },
                        new object[] { host.Port.Baudrate, host.Port.DataBit, host.Port.Parity, host.Port.StopBit,
                            host.Port.PackageHeader, host.Port.PackageTailer, host.Port.EnableLog, host.Port.MaxLogShownLines });
                    // The loaded markers apply to the open port at once: "a" goes out as STX then
                    // "a", with no tailer.
                    host.Port.Set("a");
                    Assert.Equal("\u0002a", Device.Take(2));

                    // Only the Parity element holds "Even", so the replace changes just the
                    // parity, to Space.
                    File.WriteAllText(file, File.ReadAllText(file).Replace("Even", "Space"));
                    host.Port.LoadSysCfgFromXML(file);
                    Assert.Equal(Parity.Space, host.Port.Parity);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CollapsesAndExpandsByThePropertyAndTheBox()
        {
            using (Host host = new Host())
            {
                // The height is kept so that expanding can be checked to restore it exactly.
                int height = host.Port.Height;
                Rectangle firstTab = host.Find<TabControl>("tabControl").GetTabRect(0);
                host.Port.Collapse = true;
                Assert.True(host.Port.Collapse);
                // Collapsing shrinks the control to the bottom of the first tab's header plus the
                // status strip's height.
                Assert.Equal(firstTab.Bottom + host.Find<StatusStrip>("statusStrip").Height, host.Port.Height);

                // The click lands 9 pixels from the right edge, halfway down the tab header row;
                // OnMouseClick is protected, so it is called through reflection. The click expands
                // the control to its former height.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, host.Port.Width - 9, firstTab.Top + firstTab.Height / 2, 0);
                typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(host.Port, new object[] { click });
                Assert.False(host.Port.Collapse);
                Assert.Equal(height, host.Port.Height);
            }
        }
    }
}
