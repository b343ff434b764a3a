using System;
using System.Drawing;
using System.Windows.Forms;
using OBDAFEN.SerialPort;

namespace vmSerialPortExample
{
    /// <summary>
    /// A host program for vmSerialPort: a form with one control and, beside it, a PropertyGrid that
    /// edits it as a designer would. The first argument, when given, is the port name.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Form form = new Form
            {
                Text = "vmSerialPort example",
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink
            };
            vmSerialPort vmSerialPort1 = new vmSerialPort { Name = "vmSerialPort1" };
            if (args.Length > 0) vmSerialPort1.PortName = args[0];
            PropertyGrid grid = new PropertyGrid { SelectedObject = vmSerialPort1, Size = new Size(300, 420) };
            FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true };
            panel.Controls.Add(vmSerialPort1);
            panel.Controls.Add(grid);
            form.Controls.Add(panel);
            DataReceivedPump.Start(vmSerialPort1);
            Application.Run(form);
        }
    }
}
