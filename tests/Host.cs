using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using OBDAFEN.SerialPort;
using vmSerialPortExample;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBDAFEN.Tests
{
    /// <summary>
    /// A host form with one vmSerialPort, shown so that the control's handle exists, as a host
    /// program joins it.
    /// </summary>
    sealed class Host : IDisposable
    {
        public readonly Form Form = new Form();
        public readonly vmSerialPort Port = new vmSerialPort();

        /// <param name="setup">What a host's designer code sets before the form is shown.</param>
        public Host(Action<vmSerialPort> setup = null)
        {
            if (setup != null) setup(Port);
            Form.Controls.Add(Port);
            Form.Show();
            Settle();
            Device.Take(0); // what an earlier test's control sent
        }

        /// <summary>A host on the stand-in device, port open, showing what is sent and received.</summary>
        public static Host Opened(PackageHeader header = PackageHeader.None, PackageTailer tailer = PackageTailer.None)
        {
            Host host = new Host(port =>
            {
                port.PortName = Device.PortName;
                port.ShowTransContents = true;
                port.PackageHeader = header;
                port.PackageTailer = tailer;
            });
            Assert.True(host.Port.Start());
            return host;
        }

        public T Find<T>(string name) where T : class
        {
            return Port.Controls.Find(name, true).Single() as T;
        }

        public string[] Items(string listName)
        {
            return Find<ListBox>(listName).Items.Cast<string>().ToArray();
        }

        /// <summary>Clicks a button as a user does: its tab first.</summary>
        public void Click(string buttonName)
        {
            Button button = Find<Button>(buttonName);
            Find<TabControl>("tabControl").SelectedTab = (TabPage)button.Parent;
            button.PerformClick();
            Settle();
        }

        /// <summary>Lets the form run what the control posted with BeginInvoke.</summary>
        public void Settle()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Runs the form and raises DataReceived as the runtime would, until the condition holds.
        /// </summary>
        public bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < milliseconds)
            {
                DataReceivedPump.Raise(Port);
                Settle();
                if (condition()) return true;
            }
            return false;
        }

        /// <summary>Sends bytes from the device and lets the control take them in.</summary>
        public void Receive(string text)
        {
            Device.Write(text);
            Until(() => false, 200);
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }

    /// <summary>
    /// The device's end of the stand-in serial device made by stubs/serial-device.sh: what the
    /// control sends is read here, and what is written here the control receives.
    /// </summary>
    static class Device
    {
        public static readonly string PortName = Environment.GetEnvironmentVariable("VMSERIALPORT_TEST_PORT");
        static readonly string End = Environment.GetEnvironmentVariable("VMSERIALPORT_TEST_DEVICE");
        static readonly List<byte> received = new List<byte>();
        static readonly FileStream output = Open(FileAccess.Write);

        static FileStream Open(FileAccess access)
        {
            return new FileStream(End, FileMode.Open, access, FileShare.ReadWrite, 1);
        }

        static Device()
        {
            FileStream input = Open(FileAccess.Read);
            new Thread(() =>
            {
                byte[] buffer = new byte[256];
                int count;
                while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                    lock (received) received.AddRange(buffer.Take(count));
            }) { IsBackground = true }.Start();
        }

        public static void Write(string text)
        {
            byte[] data = Encoding.Default.GetBytes(text);
            output.Write(data, 0, data.Length);
            output.Flush();
        }

        /// <summary>Waits for at least count bytes from the control, then takes all it sent.</summary>
        public static string Take(int count)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < 5000)
            {
                lock (received)
                {
                    if (received.Count >= count)
                    {
                        string data = Encoding.Default.GetString(received.ToArray());
                        received.Clear();
                        return data;
                    }
                }
                Thread.Sleep(10);
            }
            return null;
        }
    }
}
