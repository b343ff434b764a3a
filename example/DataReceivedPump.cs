using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using OBDAFEN.SerialPort;

namespace vmSerialPortExample
{
    /// <summary>
    /// Does the runtime's part that Mono leaves out: Mono never raises SerialPort.DataReceived, so
    /// while the control's port is open and has bytes waiting, this raises that event through
    /// Mono's non-public SerialPort.OnDataReceived, as Windows would.
    /// </summary>
    public static class DataReceivedPump
    {
        static readonly FieldInfo PortField =
            typeof(vmSerialPort).GetField("serialPort", BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo OnDataReceived = typeof(SerialPort).GetMethod("OnDataReceived",
            BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
        static readonly object[] CharsReceived = { typeof(SerialDataReceivedEventArgs).GetConstructor(
            BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialData) }, null)
            .Invoke(new object[] { SerialData.Chars }) };

        public static void Raise(vmSerialPort control)
        {
            SerialPort port = (SerialPort)PortField.GetValue(control);
            if (port.IsOpen && port.BytesToRead > 0)
                OnDataReceived.Invoke(port, CharsReceived);
        }

        public static void Start(vmSerialPort control)
        {
            Timer timer = new Timer { Interval = 20 };
            timer.Tick += (sender, e) => Raise(control);
            timer.Start();
        }
    }
}
