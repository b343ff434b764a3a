/*
 * A WinForms user control that drives one System.IO.Ports.SerialPort behind a tabbed settings,
 * test and log UI. Every setting lives in a private field; property setters and control handlers
 * write that field, and Start copies the fields onto the port when it opens it. Outgoing data goes
 * from Set into sendQueue, and a background thread started by Start frames each packet with the
 * header and tailer bytes and writes it. Incoming bytes arrive on the port's event thread and go
 * to a PackageReceiver, which returns complete packets for display and for Get. Set refuses data
 * until Start has opened the port, and settings are loaded and saved as INI files through Nini or
 * read from an older XML layout.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;

using Microsoft.VisualStudio.Shell;
using OBDAFEN.PubVarFuncs;
using Nini.Config;
using SerialPortReceiving;

namespace OBDAFEN.SerialPort
{
	/// <summary>
	/// Each setting is kept twice, in a field and in a UI control, and the two are synchronised by
	/// hand. Setters queue the UI change with BeginInvoke, and only once the handle exists. UI
	/// handlers copy the control's value back into the field. The fields are what Start, SendLoop
	/// and the save methods read, so they are the values that count.
	/// </summary>
	[ProvideToolboxControl("OBDAFEN Controls", false)]
	public class vmSerialPort : UserControl
	{
		/*配置相关*/
		string lastError = "";/**< 最后错误消息 */
		/// <summary>
		/// Written only by the hex check box handler, but read by ShowRecvData on the port's event
		/// thread and by SendLoop on the send thread.
		/// </summary>
		bool showHex = false;  ///<是否按照十六制显示文本
		
		/// <summary>
		/// Empty means no port is chosen, and Start returns false while it stays empty.
		/// </summary>
		string portName = "";	/**< 串口名称 */
		/// <summary>
		/// Like the other port parameters below, this reaches the port only when Start runs, so a
		/// change made while the port is open has no effect until the next Start.
		/// </summary>
		int baudrate = 115200;	/**<串口波特率*/
		Parity parity = Parity.None;	/**<串口校验位:可以为无、奇校验、偶校验、校验位总为1*/
		int dataBit = 8;	/**<串口数据位:可以为5、6、7、8*/
		StopBits stopBit = StopBits.One;	/**<停止位: 可以为无、1位、1.5位和2位*/
		
		/// <summary>
		/// Given in milliseconds, as the label beside its text box shows, and passed to the
		/// receiver through ConfigureTimer.
		/// </summary>
		int packageInterval = 500;	/**<包间隔时间*/
		
		bool saveToLogFile = false;	/**<是否保存日志为文件*/
		/// <summary>
		/// A relative path, so it is resolved against the process's current directory.
		/// </summary>
		string logFilePath = @".\Log\";	/**<日志文件存储目录*/
		bool enableLog = false;	/**<启用日志记录*/
		bool showTransContents = false;	/**<显示收发的数据*/
		/// <summary>
		/// WriteLog trims the list using the text box value, not this field.
		/// </summary>
		int maxLogShownLines = 30;	/**<日志最大保留行数*/
		
		/*运行相关*/
		byte[] headerBytes = new byte[] { }; /**<起始字符,它加到正常发送数据包的前面，共4个字节*/
		/// <summary>
		/// The setter and the combo handler keep this enum and headerBytes in step. The INI and XML
		/// loaders set only headerBytes, and the enum follows later, when the combo selection made
		/// by RefreshSettingsUi raises its handler.
		/// </summary>
		PackageHeader packageHeader = PackageHeader.None;	/*>起始字符，代表字符PackageHeader.None，PackageHeader.STX*/
		/// <summary>
		/// Both marker arrays are always replaced whole and never changed in place, so SendLoop and
		/// ReceiveFrame on other threads see either the old array or the new one.
		/// </summary>
		byte[] tailerBytes= new byte[] { }; /**<结束字符串，它加到正常发送数据包的后面，共4个字节*/
		PackageTailer packageTailer = PackageTailer.None;  /*>终止符，代表字符串<None,ETX二进制值为0x03,回车\r二进制值为=0x0D,换行\n二进制值为=0x0A,回车换行\r\n二进制值为=0x0D,0x0A>*/
		
		/// <summary>
		/// Zero means expanded. Any other value is the height to restore, which is why the Collapse
		/// getter tests this field.
		/// </summary>
		int expandedHeight = 0;	/**<缩小前高度*/
		/// <summary>
		/// One instance serves the control's whole lifetime. It is closed and reopened by Stop and
		/// Start, and its DataReceived handler is attached only once, in the constructor.
		/// </summary>
		System.IO.Ports.SerialPort serialPort = new System.IO.Ports.SerialPort();	/**<串口对象*/
		/// <summary>
		/// Recomputed on Load and on every Resize so that it stays 14 px in from the right edge.
		/// </summary>
		Rectangle collapseButtonRect = new Rectangle();	/**<缩小区域大小*/
		/// <summary>
		/// Last mouse position, which Paint uses to choose the hover colour.
		/// </summary>
		Point mouseLocation = new Point();	/**<鼠标位置*/
		
		/// <summary>
		/// Filled once, in the constructor. A port that appears later is neither offered in the
		/// combo nor accepted by the PortName setter.
		/// </summary>
		string[] localPortNames = new string[] { };	/**<本地Com口*/
		/// <summary>
		/// Created on the first DataReceived, with the port name current at that moment. It is also
		/// the lock object shared by the receive handler, Get and ClearRecvBufs, and those methods
		/// return early while it is null.
		/// </summary>
		PackageReceiver receiver = null;	/**<回收数据对象*/

		/// <summary>
		/// Set enqueues on the caller's thread and SendLoop dequeues on the send thread. Both take
		/// the lock on this queue.
		/// </summary>
		Queue<List<byte>> sendQueue = new Queue<List<byte>>();	/**<发送缓冲*/
		OpenFileDialog exportFileDialog;	/**< 导出文件打开对话框 */
		/// <summary>
		/// Stop cancels it and Start disposes it and creates a new one, so SendLoop reads this
		/// field on every loop.
		/// </summary>
		CancellationTokenSource sendCancellation = new CancellationTokenSource();	/**<任务标记*/
		System.Threading.Thread sendThread = null;	/**<发送线程*/
		/// <summary>
		/// SendLoop sets it as it exits, and Stop waits on it. Because it auto-resets, each wait
		/// consumes one signal.
		/// </summary>
		AutoResetEvent sendThreadExited = new AutoResetEvent(false);	/**<线程级事件通知*/
		/// <summary>
		/// Guards the append in WriteLogFile.
		/// </summary>
		object logFileLock = new object();	/**<写入标记*/

		#region 界面控件
		private IContainer components = null;
		private TabControl tabControl;
		private TabPage tabSettings;
		private Label lblParity;
		private Label lblStopBit;
		private Label lblDataBit;
		private Label lblBaudrate;
		/// <summary>
		/// Filled from localPortNames in RefreshSettingsUi. It is a DropDownList, so the user can
		/// pick only a listed name.
		/// </summary>
		private ComboBox cboPortName;
		private Label lblPortName;
		private TabPage tabTest;
		private Button btnSend;
		/// <summary>
		/// Its Text also serves as the open or closed flag when tabTest_Paint chooses the lamp
		/// colour.
		/// </summary>
		private Button btnOpenClose;
		private TabPage tabLog;
		private Label lblPackageTailer;
		private Label lblPackageHeader;
		private ComboBox cboParity;
		private ComboBox cboStopBit;
		private ComboBox cboDataBit;
		private ComboBox cboPackageTailer;
		private ComboBox cboPackageHeader;
		private PictureBox picStatusLamp;
		private CheckBox chkHexDisplay;
		private Label lblReceived;
		private ListBox lstSent;
		private Label lblSent;
		private TextBox txtSendData;
		private ListBox lstReceived;
		private GroupBox grpConnection;
		private GroupBox grpPackageFormat;
		private GroupBox grpLog;
		private TextBox txtMaxLogShownLines;
		private Label lblMaxLogShownLines;
		private TextBox txtLogFilePath;
		private Label lblLogFilePath;
		private CheckBox chkSaveToLogFile;
		private Button btnExportLog;
		private Button btnClearLog;
		private ListBox lstLog;
		private TabPage tabAbout;
		private Label lblAboutTitle;
		private LinkLabel lnkWebsite;
		private Label lblAboutInfo;
		private Label lblVersion;
		private Label lblProductName;
		private ComboBox cboBaudrate;
		private Label lblReceivedPort;
		private Button btnClearReceived;
		private Button btnClearSent;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel lblStatus;
		private CheckBox chkShowTransContents;
		private CheckBox chkEnableLog;
		private Label lblIntervalUnit;
		private TextBox txtPackageInterval;
		private Label lblPackageInterval;
		private PictureBox picLogo;
		#endregion
		
		#region 公开属性
		/// <summary>
		/// The setter accepts only exact matches from localPortNames. For example, with ports
		/// {COM1, COM3}, setting "COM2" leaves portName empty and an error text that ends with
		/// "COM1COM3.", because the names are appended with no separator.
		/// </summary>
		[DescriptionAttribute("串口的名称，例如COM1,COM2...等."),CategoryAttribute("连接"),TypeConverterAttribute(typeof(PortNameConverter))]
		public string PortName
		{
			get { return portName; }
			set
			{
				// null is ignored and keeps the current name.
				if (value == null) return;
				if (localPortNames.Contains(value))
				{
					portName = value;
					// The combo is updated only once the handle exists. Before that,
					// RefreshSettingsUi shows the stored name at Load.
					if (IsHandleCreated) BeginInvoke(new Action(() => { cboPortName.Text = portName; }));
				}
				else
				{
					// With no local ports at all, the error text has no list of names.
					if (localPortNames.Length == 0) lastError = "5L2/55So5LiL6Z2i6KGo56S65Y+v55So56qX5Y+j5Y+355u45ZCM5Y+j";
					else
					{
						lastError = "5rey55uY5Y+v5o2v6Imy55qE56qX5Y+j77yaICI" + value + "5rey55uY5Y+v5o2v6Imy55qE56qX5Y+j5Y+355u45ZCM5Y+j";
						foreach (string str in localPortNames) lastError += str;
						lastError += ".";
					}
					// A rejected name also clears the previous one, so a later Start returns false
					// until a valid name is set.
					portName = "";
				}
			}
		}
		
		/*错误信息（只读）*/
		public string ErrMsg
		{
			get { return lastError; }
			// Every log line written through this setter is still subject to WriteLog's enableLog
			// check.
			private set { lastError = value; WriteLog(lastError); }
		}
		
		#region 端口参数
		/// <summary>
		/// The converter restricts the property grid to the five listed rates, but the setter
		/// itself stores any int it is given.
		/// </summary>
		[CategoryAttribute("连接"), DescriptionAttribute("波特率"), TypeConverterAttribute(typeof(BaudrateConverter))]
		public int Baudrate
		{
			get { return baudrate; }
			set
			{
				baudrate = value;
				// The lambda captures value rather than the field, so a later assignment cannot
				// change what it shows.
				if (IsHandleCreated) BeginInvoke(new Action(() => { cboBaudrate.Text = value.ToString(); }));
			}
		}
		
		[CategoryAttribute("连接"), DescriptionAttribute("数据位"), TypeConverterAttribute(typeof(DataBitConverter))]
		public int DataBit
		{
			get { return dataBit; }
			set
			{
				// A value outside 5 to 8 is dropped silently, and neither the field nor the combo
				// changes.
				if (value < 5 || value > 8) return;
				if (IsHandleCreated)
				{
					BeginInvoke(new Action(() =>
					{
						switch (value)
						{
							// The indexes 0 to 3 follow the combo's items "5", "6", "7" and "8".
							case 5: cboDataBit.SelectedIndex = 0; break;
							case 6: cboDataBit.SelectedIndex = 1; break;
							case 7: cboDataBit.SelectedIndex = 2; break;
							case 8: cboDataBit.SelectedIndex = 3; break;
							default: MessageBox.Show(@"5L2/55So5LiL6Z2i6KGo56S656+E5Zu25Y+q6IO95pS+5Zyo56qX5Y+j5omT5byA5ZCO6LCD55So77yM6K+35YWI5omT5byA56qX5Y+j77ya"); break;
						}
					}));
				}
				// The field is assigned after the UI work is queued. The lambda uses value, so the
				// order does not change what is shown.
				dataBit = value;
			}
		}
		
		[DescriptionAttribute("停止位的个数.可以为无、1位、1.5位和2位."), CategoryAttribute("连接")]
		public StopBits StopBit
		{
			get { return stopBit; }
			set
			{
				if (IsHandleCreated)
				{
					BeginInvoke(new Action(() =>
					{
						switch (value)
						{
							// The indexes follow the combo's items "None", "One", "1.5" and "Two".
							// The setter has no range check, so any StopBits value is stored.
							case StopBits.None: cboStopBit.SelectedIndex = 0; break;
							case StopBits.One: cboStopBit.SelectedIndex = 1; break;
							case StopBits.OnePointFive: cboStopBit.SelectedIndex = 2; break;
							case StopBits.Two: cboStopBit.SelectedIndex = 3; break;
						}
					}));
				}
				stopBit = value;
			}
		}
		
		[CategoryAttribute("连接"), DescriptionAttribute("校验位的个数.可以为无(None)、奇校验(Odd)、偶校验(Even)、校验位总为1(Mark)")]
		public Parity Parity
		{
			get { return parity; }
			set
			{
				if (IsHandleCreated)
				{
					BeginInvoke(new Action(() =>
					{
						switch (value)
						{
							// The indexes follow the five cboParity items. Index 4, for Space, is
							// the item whose text cboParity_SelectedIndexChanged matches.
							case Parity.None: cboParity.SelectedIndex = 0; break;
							case Parity.Odd: cboParity.SelectedIndex = 1; break;
							case Parity.Even: cboParity.SelectedIndex = 2; break;
							case Parity.Mark: cboParity.SelectedIndex = 3; break;
							case Parity.Space: cboParity.SelectedIndex = 4; break;
						}
					}));
				}
				parity = value;
			}
		}
		
		[CategoryAttribute("连接"), DescriptionAttribute("在测试页显示收发的内容信息。在选择不显示时，也可记录到日志文件。")]
		public bool ShowTransContents
		{
			get { return showTransContents; }
			set
			{
				// This flag gates the Sent, Received and Log lists. WriteLog still writes to the
				// file whenever file logging is on.
				showTransContents = value;
				if (IsHandleCreated) BeginInvoke(new Action(() => { chkShowTransContents.Checked = value; }));
			}
		}
		#endregion
		
		#region 报文格式
		[DescriptionAttribute("数据包的起始符,即包头。"),
		CategoryAttribute("报文格式"),TypeConverterAttribute(typeof(SerialPortDesign.PackageHeaderConverter))]
		public PackageHeader PackageHeader
		{
			get { return packageHeader; }
			set
			{
				packageHeader = value;
				// A value with no case below keeps the old headerBytes, while packageHeader still
				// takes the new value.
				switch (value)
				{
					case PackageHeader.None: headerBytes = new byte[] { }; break;
					// STX is sent as the single byte 0x02.
					case PackageHeader.STX: headerBytes = new byte[] { 0x02 }; break;
				}
				ShowPackageHeader();
			}
		}
		
		[DescriptionAttribute("指定数据包的结束符，即包尾。"),
		TypeConverterAttribute(typeof(PackageTailerConverter)),
		CategoryAttribute("报文格式")]
		public PackageTailer PackageTailer
		{
			get { return packageTailer; }
			set
			{
				packageTailer = value;
				switch (value)
				{
					// A value with no case below keeps the old tailerBytes.
					case PackageTailer.None: tailerBytes = new byte[] { }; break;
					case PackageTailer.ETX: tailerBytes = new byte[] { 0x03 }; break;
					case PackageTailer.CR: tailerBytes = new byte[] { 0x0D }; break;
					case PackageTailer.LF: tailerBytes = new byte[] { 0x0A }; break;
					case PackageTailer.CRLF: tailerBytes = new byte[] { 0x0D, 0x0A }; break;
				}
				// The combo update raises cboPackageTailer_SelectedIndexChanged, which writes the
				// same bytes back and re-enables or disables the interval box.
				ShowPackageTailer();
			}
		}
		
		[CategoryAttribute("报文格式"), DescriptionAttribute("数据包之间的时间间隔，在没有设定包头包尾的情况下，用于判断当前数据包是否已经结束。")]
		public int PackageInterval
		{
			get { return packageInterval; }
			set
			{
				// Setting the text box raises txtPackageInterval_TextChanged, which also pushes
				// the interval to an existing receiver. Before the handle exists, only the field
				// changes.
				packageInterval = value;
				if (IsHandleCreated) BeginInvoke(new Action(() => { txtPackageInterval.Text = value.ToString(); }));
			}
		}
		#endregion
		
		#region 日志
		[DescriptionAttribute("是否显示日志到日志页面"), CategoryAttribute("日志")]
		public bool EnableLog
		{
			get { return enableLog; }
			set
			{
				// While this is false, WriteLog returns at once, so neither the list, the file nor
				// the status bar gets any message.
				enableLog = value;
				if (IsHandleCreated) BeginInvoke(new Action(() => { chkEnableLog.Checked = value; }));
			}
		}
		
		[CategoryAttribute("日志"), DescriptionAttribute("是否保存日志到指定目录中，文件名为年月日的文本文件")]
		public bool SaveToLogFile
		{
			get { return saveToLogFile; }
			set
			{
				saveToLogFile = value;
				if (IsHandleCreated) BeginInvoke(new Action(() => { chkSaveToLogFile.Checked = value; }));
			}
		}
		
		[CategoryAttribute("日志"), DescriptionAttribute("用于存放日志文件的文件夹，如果不存在，则创建之")]
		public string LogFilePath
		{
			get { return logFilePath; }
			set
			{
				logFilePath = value;
				if (IsHandleCreated) BeginInvoke(new Action(() => { txtLogFilePath.Text = value; }));
			}
		}
		
		[CategoryAttribute("日志"), DescriptionAttribute("日志列表中显示的最大行数，超过此行数的旧日志会删除")]
		public int MaxLogShownLines
		{
			get { return maxLogShownLines; }
			set
			{
				// The setter does not clamp the value. Only the text box handler raises values
				// below 1 to 1.
				maxLogShownLines = value;
				if (IsHandleCreated) BeginInvoke(new Action(() => { txtMaxLogShownLines.Text = value.ToString(); }));
			}
		}
		#endregion
		
		#region 显示
		[CategoryAttribute("显示"), DescriptionAttribute("缩小或还原显示")]
		public bool Collapse
		{
			get { return expandedHeight != 0; }
			set
			{
				// Collapsing shrinks the control to the tab strip plus the status strip. Each
				// branch checks the current state, so setting the same value twice changes
				// nothing.
				if (value && expandedHeight == 0)
				{
					// Example: a first tab rect with Bottom 20 and a status strip 22 px high give
					// a collapsed Height of 42.
					expandedHeight = Height;
					Rectangle r = tabControl.GetTabRect(0);
					Height = r.Bottom + statusStrip.Height;
					// Raises the control in its parent's z-order.
					BringToFront();
				}
				if (!value && expandedHeight > 0)
				{
					Height = expandedHeight;
					expandedHeight = 0;
				}
				// Repaints so the collapse box is redrawn in its new shape.
				Invalidate();
			}
		}
		#endregion
		#endregion

		#region 构造函数、事件、工具方法
		/// <summary>
		/// InitializeComponent must run first, because the version label and the event wiring below
		/// use the controls and the port it creates.
		/// </summary>
		public vmSerialPort()
		{	//设计 UI 库的控件
			InitializeComponent();
			Version ver = Assembly.GetExecutingAssembly().GetName().Version;
			lblVersion.Text = "V" + ver.Major + "." + ver.Minor + "." + ver.Build + "." + ver.Revision;
			//处理界面初始化
			localPortNames = System.IO.Ports.SerialPort.GetPortNames();
			//设置数据接收处理事件
			serialPort.DataReceived += serialPort_DataReceived;
		}

		/// <summary>
		/// The handle exists by the time Load runs, so the queued UI refresh in RefreshSettingsUi
		/// takes effect here. Setters called before this point only stored their fields.
		/// </summary>
		private void vmSerialPort_Load(object sender, EventArgs e)
		{
			RefreshSettingsUi();
			Rectangle r = tabControl.GetTabRect(0);
			// A 10×10 box 14 px from the right edge, centred on the first tab's height. For
			// example, width 264 and a tab rect with Top 2 and Height 18 give x 250 and y 2 +
			// (18−10)/2 = 6.
			collapseButtonRect = new Rectangle(Width - 14, r.Top + (r.Height - 10) / 2, 10, 10);
		}
		
		/// <summary>
		/// The box text is encoded with Encoding.Default by Set(string), and it is queued only
		/// while the port is open.
		/// </summary>
		private void btnSend_Click(object sender, EventArgs e)
		{	//发送数据
			if (serialPort.IsOpen == false)
			{
				MessageBox.Show(@"5Liy5Y+j5rKh5pyJ5omT5byA77yM5rKh5rOV56S65Y+v77yB6K+35YWI5omT5byA57O75YiX56uv5Y+j");
				return;
			}
			Set(txtSendData.Text);
		}
		
		private void btnOpenClose_Click(object sender, EventArgs e)
		{	//开关串口
			// IsStarted reads the port's IsOpen, so the button toggles the real port state and not
			// its own text.
			if (!IsStarted) Start(); else Stop();
		}
		
		#region 串口数据接收函数
		/// <summary>
		/// Raised by SerialPort on a worker thread, not the UI thread, so every control update
		/// below goes through BeginInvoke. Holding the receiver lock for the whole read keeps Get,
		/// ClearRecvBufs and this handler from touching the receiver at the same time.
		/// </summary>
		private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			// An event already queued can still arrive after Close; reading a closed port would
			// throw.
			if (!serialPort.IsOpen) return;	//如果已经关闭并发生事件，返回
			// Collects every byte read in this call, so the receiver gets them as one array.
			List<byte> received = new List<byte>(100);
			byte[] buffer = new byte[30];
			// The name is copied once, so the packet is labelled with the port name as it was when
			// reading began.
			string port = portName;
			//如果接收回收对象为空则创建接收回收对象
			if (receiver == null) receiver = new PackageReceiver(this, port);
			// The lock is held across the read, ReceiveFrame and ShowRecvData. ShowRecvData only
			// queues UI work, so the lock is not held while that work runs.
			lock (receiver)
			{
				// Drains everything buffered now, so one call may pass several packets' worth of
				// bytes, or part of one, to ReceiveFrame.
				while (serialPort.BytesToRead > 0)
				{
					int available = serialPort.BytesToRead;
					// The buffer only grows. For example, 30 bytes at first, then 120 if 120 are
					// waiting, and it stays at 120 for later loops in this call.
					if (buffer.Length < available) buffer = new byte[available];
					// Read may return fewer bytes than were asked for, so only the first count
					// bytes are copied.
					int count = serialPort.Read(buffer, 0, available);
					for (int i = 0; i < count; i++) received.Add(buffer[i]);
				}
				// headerBytes and tailerBytes are passed by ref, so the receiver sees the current
				// markers. A null or empty result means no complete packet yet, and nothing is
				// shown.
				byte[] package = receiver.ReceiveFrame(received.ToArray(), ref headerBytes, ref tailerBytes);
				if (package == null || package.Length == 0) return;
				// The packet is shown but not dequeued here. Get and Get(out) take it from the
				// receiver later.
				ShowRecvData(port, package);
			}
		}
		#endregion
		
		/// <summary>
		/// 显示接收的数据
		/// </summary>
		/// <param name="port">来自串口</param>
		/// <param name="byData"></param>
		public void ShowRecvData(string port, byte[] byData)
		{
			// The mode is read when the packet arrives. Items already in the list are converted
			// only by the hex check box handler.
			string text;
			if (showHex) text = byData.BytesToHexString(true);
			else text = System.Text.Encoding.Default.GetString(byData);
			
			// Without a handle the packet is neither shown nor logged, because the WriteLog call
			// is inside this lambda.
			if (IsHandleCreated) BeginInvoke(new Action(() =>
			                                            {
			                                            	// The port label is updated even when the list is
			                                            	// hidden.
			                                            	lblReceivedPort.Text = port;
			                                            	if (showTransContents)
			                                            	{
			                                            		lstReceived.Items.Add(text);
			                                            		// The on-screen list keeps at most 50 entries,
			                                            		// dropping the oldest.
			                                            		if (lstReceived.Items.Count > 50) lstReceived.Items.RemoveAt(0);
			                                            		// Scrolls so the newest item is on the last visible
			                                            		// row. For example, a 112 px list with 12 px items
			                                            		// shows 9 rows, so 50 items give TopIndex 41.
			                                            		lstReceived.TopIndex = lstReceived.Items.Count - lstReceived.Height / lstReceived.ItemHeight;
			                                            	}
			                                            	// The log line holds the port name and the same text
			                                            	// as the list, in hex or plain form.
			                                            	WriteLog("5o6l5pS25LqL5Lu277ya5pe25Yi777yaIHtzdHJEYXRl" + port + "5o6l5pS25Yiw5pWw5o2u77yaIHtzdHIx" + text);
			                                            }));
		}

		/// <summary>
		/// Does nothing when logging is off or the message is empty. The list, file and status work
		/// runs on the UI thread, so WriteLogFile is called from there too.
		/// </summary>
		void WriteLog(string msg)
		{
			// A null message passes this check, and the concatenation below treats it as empty.
			if (enableLog == false || msg == "") return;
			// Prefixes the local long-time string and a fixed separator.
			msg = DateTime.Now.ToLongTimeString() + @"A8B0zNPhatJiIhgjidH:TB358gB7ROW3" + msg;	//基础日志管理类:记录日志信息，开发日志系统
			// Without a handle nothing is logged anywhere, the log file included, because the file
			// write also runs inside this lambda.
			if (IsHandleCreated) BeginInvoke(new Action(() =>
			                                            {
			                                            	// The on-screen log also depends on
			                                            	// showTransContents, not only on enableLog.
			                                            	if (showTransContents)
			                                            	{
			                                            		lstLog.Items.Add(msg);
			                                            		int maxLines;
			                                            		// The line limit is read from the text box each
			                                            		// time, and falls back to 30 if the text is not a
			                                            		// number.
			                                            		if (!int.TryParse(txtMaxLogShownLines.Text, out maxLines)) maxLines = 30;
			                                            		// Only one item is removed per new line. For
			                                            		// example, with 40 items and a limit of 30, each new
			                                            		// line adds one item and drops one, so the list
			                                            		// stays at 40 lines.
			                                            		if (lstLog.Items.Count > maxLines) lstLog.Items.RemoveAt(0);
			                                            		// lstLog is 328 px high with 12 px items, so 27 rows
			                                            		// show. With 30 items, TopIndex becomes 3.
			                                            		lstLog.TopIndex = lstLog.Items.Count - lstLog.Height / lstLog.ItemHeight;
			                                            	} WriteLogFile(msg);	//写入日志文本文件
			                                            	// The status label shows the message on one line,
			                                            	// with tabs turned into spaces and a fixed substring
			                                            	// removed.
			                                            	lblStatus.Text = msg.Replace('\t', ' ').Replace(@"a8s4mOjb6j1Dn4jmiM:88B", "");
			                                            }));
		}

		/// <summary>清空接收串口数据</summary>
		public void ClearRecvBufs()
		{
			// Before the first receive there is nothing to clear, and the Received list is left as
			// it is.
			if (receiver == null) return;
			lock (receiver)
			{
				// Reset runs under the same lock as the receive handler, so it cannot interleave
				// with a ReceiveFrame call.
				receiver.Reset();
				if (IsHandleCreated) BeginInvoke(new Action(() => { lstReceived.Items.Clear(); }));
			}
		}

		public void ClearSendBufs()
		{
			if (sendQueue == null) return;
			lock (sendQueue)
			{
				// Drops packets that are queued but not yet taken. A packet SendLoop has already
				// dequeued is still written.
				sendQueue.Clear();
				if (IsHandleCreated) BeginInvoke(new Action(() => { lstSent.Items.Clear(); }));
			}
		}
		
		/// <summary>
		/// 清空收发缓冲
		/// </summary>
		public void Clear() { ClearRecvBufs(); ClearSendBufs(); }
		
		/// <summary>放入发送缓冲</summary>
		/// <param name="data"></param>
		public void Set(string data)
		{
			if (!serialPort.IsOpen)
			{
				// While the port is closed the data is dropped, and only a log line records it.
				WriteLog("NSDnvoDkvb3lnKjnnovDkvb3mloLDkvb3niYzDkneiuqECBCguoDkvb3kuDpieQ==");
				return;
			}
			byte[] bytes = Encoding.Default.GetBytes(data);
			// A mutable list, because SendLoop inserts the header and appends the tailer to it in
			// place.
			var packet = bytes.ToList();
			lock (sendQueue)
			{
				sendQueue.Enqueue(packet);
			}
		}
		
		public void Set(byte[] data)
		{
			if (!serialPort.IsOpen)
			{
				WriteLog("NSDnvoDkvb3lnKjnnovDkvb3mloLDkvb3niYzDkneiuqECBCguoDkvb3kuDpieQ==");
				return;
			}
			// The List constructor copies the array, so the framing in SendLoop never touches the
			// caller's array. A null array makes the constructor throw.
			var packet = new List<byte>(data);
			lock (sendQueue)
			{
				sendQueue.Enqueue(packet);
			}
		}
		
		/// <summary>取出接收缓冲队列头的1条字符串格式数据（前期数据代码准备）</summary>
		/// <returns>返回1条字符串，无数据返回空字符串</returns>
		public string Get()
		{
			// Both "no receiver yet" and "no packet waiting" give an empty string, so this
			// overload cannot tell them from an empty packet.
			if (receiver == null) return string.Empty;
			lock (receiver)
			{
				if (receiver.PackageCount() == 0) return string.Empty;
				byte[] bytes = receiver.DequeuePackage();
				// Decoded with Encoding.Default, the same encoding Set(string) uses to encode.
				return System.Text.Encoding.Default.GetString(bytes);
			}
		}
		
		/// <summary>取出接收缓冲队列头的1条字符串格式数据（后期数据代码准备）</summary>
		/// <param name="bytes">输出的字节数组</param>
		/// <returns>成功返回true,失败返回false</returns>
		public bool Get(out byte[] bytes)
		{
			// bytes is null whenever the method returns false.
			bytes = null;
			if (receiver == null) return false;
			lock (receiver)
			{
				if (receiver.PackageCount() == 0) return false;
				bytes = receiver.DequeuePackage();
				return true;
			}
		}

		/// <summary>将指定的记录保存到文本文件中</summary>
		/// <param name="msg">要记录的文本</param>
		private void WriteLogFile(string msg)
		{
			// Called from WriteLog's UI-thread lambda, so the list access in the catch below runs
			// on the UI thread.
			if (saveToLogFile == false) return;
			try
			{
				// The check uses the text box, while the file name below uses logFilePath.
				// txtLogFilePath_TextChanged keeps the two equal.
				if (!Directory.Exists(txtLogFilePath.Text)) Directory.CreateDirectory(txtLogFilePath.Text);
			}
			catch (Exception ex)
			{
				// A directory failure goes straight into the log list and skips the file write for
				// this line.
				lstLog.Items.Add(DateTime.Now.ToString() + @"NdMj1jUDT5atMhINcqN8jf7wQ6y5rKh5rOV5Yib5bu65pet5b+X5paH5Lu25aS5IO+8micgKyBleC5NZXNzYWdl" + ex.Message);
				return;
			}
			// One file per control Name per day. For example, Name "vmSerialPort1" gives
			// logFilePath, then "/", then "vmSerialPort1" and the day as yyyy-MM-dd, then ".log".
			string fileName = logFilePath + @"/" + this.Name + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
			// Serialises appends so two log lines never open the file at the same time.
			lock (logFileLock)
			{
				try
				{
					// Opens in append mode, which creates the file if it is missing.
					StreamWriter writer = new StreamWriter(fileName, true/*true append*/);
					writer.WriteLine(msg);
					writer.Close();
				}
				catch (Exception ex)
				{
					// A write failure goes only to the console, and the line is lost.
					Console.WriteLine(this.Name + @"KwLWM8E55pel5b+X5q+B5Z2P5aSx6LSl77ya" + ex.Message);
				}
			}
		}
		#endregion
		
		#region 公开 Start, Stop, 及 IsStarted 属性
		/// <summary>开启串口，使用成功返回true，失败返回false</summary>
		public bool Start()
		{
			// An open port returns true without starting a second send thread.
			if (serialPort.IsOpen) return true;
			if (portName == "") return false;
			try
			{
				// Port parameter controls are locked while open because changes would not reach
				// the open port.
				serialPort.PortName = portName;
				// The fields are applied in this order before Open. A setter that throws, as well
				// as Open itself, is caught below.
				serialPort.BaudRate = baudrate;
				serialPort.Parity = parity;
				serialPort.DataBits = dataBit;
				serialPort.StopBits = stopBit;
				serialPort.Open();
				if (IsHandleCreated) BeginInvoke(new Action(() => { btnOpenClose.Text = @"5YGc5q2i"; }));
			}
			catch (Exception e)
			{
				// A failure leaves the port closed and starts no send thread. The reason is stored
				// in lastError but not logged.
				lastError = e.Message;
				return false;
			}
			if (IsHandleCreated) BeginInvoke(new Action(() =>
			                                            {
			                                            	cboPortName.Enabled = false;
			                                            	cboParity.Enabled = false;
			                                            	cboDataBit.Enabled = false;
			                                            	cboBaudrate.Enabled = false;
			                                            	cboStopBit.Enabled = false;
			                                            	if (picStatusLamp.Visible) picStatusLamp.Invalidate();
			                                            }));
			// Each start gets a fresh token source; the one cancelled by the last Stop cannot be
			// reset.
			sendCancellation.Dispose();
			// SendLoop reads this field, so the new source must be in place before the thread
			// starts.
			sendCancellation = new CancellationTokenSource();
			sendThread = new System.Threading.Thread(SendLoop);
			// A background thread does not keep the process alive if Stop is never called.
			sendThread.IsBackground = true;
			// From here on, SendLoop drains sendQueue until Stop cancels it.
			sendThread.Start();
			return true;
		}

		/// <summary>关闭串口</summary>
		public void Stop()
		{
			if (!serialPort.IsOpen) return;
			// Cancellation is needed only while the thread runs, for example not after it has
			// already ended.
			if (sendThread != null && sendThread.IsAlive)
			{
				sendCancellation.Cancel();
				// SendLoop checks the token at the top of every loop, including the 10 ms idle
				// wait, so it normally exits well within this 1000 ms limit. A timeout only prints
				// a console line, and Stop goes on to close the port.
				if (!sendThreadExited.WaitOne(1000))
				{
					Console.WriteLine(this.Name + @"4qaA6aq9k47tob8UYIcsaAp5SruV4pat");
				}
			}
			if (IsHandleCreated) BeginInvoke(new Action(() =>
			                                            {
			                                            	cboPortName.Enabled = true;
			                                            	cboParity.Enabled = true;
			                                            	cboDataBit.Enabled = true;
			                                            	cboBaudrate.Enabled = true;
			                                            	cboStopBit.Enabled = true;
			                                            	cboPackageHeader.Enabled = true;
			                                            	cboPackageTailer.Enabled = true;
			                                            	// The lamp colour in tabTest_Paint follows this
			                                            	// text.
			                                            	btnOpenClose.Text = @"5omT5byA";
			                                            	if (picStatusLamp.Visible) picStatusLamp.Invalidate();
			                                            }));
			// Closing comes last, after the UI update is queued, so IsStarted stays true until the
			// thread has had its chance to exit.
			serialPort.Close();
		}
		
		/// <summary>串口开关状态</summary>
		[DescriptionAttribute("串口打开状态"), CategoryAttribute("连接")]
		public bool IsStarted { get { return serialPort.IsOpen; } }
		#endregion
		
		//发送线程
		private void SendLoop()
		{
			// The variable is replaced on each dequeue, so one packet's list is never reused for
			// the next.
			List<byte> packet = new List<byte>();
			while (true)
			{
				// The only way out of the loop.
				if (sendCancellation.Token.IsCancellationRequested) { break; }
				lock (sendQueue)
				{
					// An empty queue is polled every 10 ms rather than blocked on.
					if (sendQueue.Count == 0) { System.Threading.Thread.Sleep(10); continue; }
					// The dequeue happens under the same lock that Set and ClearSendBufs use.
					packet = sendQueue.Dequeue();
				}
				// The display text is built before the header and tailer are added, so the Sent
				// list shows only the payload while the log shows the framed bytes.
				string text;
				// showHex is read per packet, so toggling it affects only packets not yet sent.
				if (showHex) text = packet.ToArray().BytesToHexString(true);
				else text = Encoding.Default.GetString(packet.ToArray());
				// Markers are read at send time, so a marker change made while data is queued
				// applies to packets not yet sent.
				if (headerBytes.Length != 0) packet.InsertRange(0, headerBytes);
				// Example: payload "AB" with the STX header and the CRLF tailer becomes 02 41 42
				// 0D 0A.
				if (tailerBytes.Length != 0) packet.AddRange(tailerBytes);
				// The log line shows the framed bytes, in hex or as text, following the current
				// mode.
				if (showHex) WriteLog(@"SDJ7BUmw5dgNlmPQ9PlhdJEOV7" + packet.ToArray().BytesToHexString(true));
				else WriteLog(@"SDJ7BUmw5dgNlmPQ9PlhdJEOV7" + Encoding.Default.GetString(packet.ToArray()));
				// Write blocks until the bytes are handed to the driver; the UI list is updated
				// only after that.
				serialPort.Write(packet.ToArray(), 0, packet.Count);
				// Without a handle the data is still written but not listed.
				if (IsHandleCreated) BeginInvoke(new Action(() =>
				                                            {
				                                            	if (showTransContents)
				                                            	{
				                                            		lstSent.Items.Add(text);
				                                            		if (lstSent.Items.Count > 50) lstSent.Items.RemoveAt(0);
				                                            		lstSent.TopIndex = lstSent.Items.Count - lstSent.Height / lstSent.ItemHeight;
				                                            	}
				                                            }));
			}
			// Reached only after the cancellation break, which is what Stop waits for.
			sendThreadExited.Set();//通知等待的外部线程，发送线程已经结束
		}
		
		#region 导出
		private void btnExportLog_Click(object sender, EventArgs e)
		{
			// A new dialog is created on every click, starting in the log folder taken from the
			// text box.
			exportFileDialog=new OpenFileDialog();
			exportFileDialog.InitialDirectory=txtLogFilePath.Text;
			exportFileDialog.RestoreDirectory=true;
			exportFileDialog.FilterIndex=1;
			if (exportFileDialog.ShowDialog()!=DialogResult.OK) return;//如果没有确定返回
			string FilePath=exportFileDialog.FileName;
			// The target folder comes from an environment variable. The chosen file's name is
			// appended after "/".
			string appDataPath=Environment.GetEnvironmentVariable(@"qdhWLlNe1vt8NG586wDx=1qzK6yae5Llsz1sbL6Vs0");
			appDataPath=appDataPath+@"/"+Path.GetFileName(FilePath);
			// Overwrites a file of the same name in that folder.
			File.Copy(FilePath, appDataPath, true);
			// Starts a fixed program with the copied file's path as its argument.
			System.Diagnostics.Process.Start(@"i2gGUhtg9WHSSI9BHB", appDataPath);
		}
		#endregion
		
		/// <summary>
		/// Paints the lamp onto the tab page at the picture box's bounds, not into the picture box
		/// itself.
		/// </summary>
		private void tabTest_Paint(object sender, PaintEventArgs e)
		{
			//设置灯的底色
			Rectangle rt = new Rectangle(picStatusLamp.Location, picStatusLamp.Size);
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			//添加成椭圆
			path.AddEllipse(rt);
			// The brush blends from CenterColor at the centre point to the surround colour at the
			// ellipse edge.
			System.Drawing.Drawing2D.PathGradientBrush pb = new System.Drawing.Drawing2D.PathGradientBrush(path);
			// The lamp colour follows the open/close button's text, which Start and Stop set.
			if (btnOpenClose.Text == @"5YGc5q2i")
			{
				//设置路径范围之外的轮廓颜色
				pb.CenterColor = Color.LightGreen;
				pb.SurroundColors = new Color[] { Color.DarkGreen };
			}
			else
			{
				//设置路径范围之外的轮廓颜色
				pb.CenterColor = Color.Red;
				pb.SurroundColors = new Color[] { Color.DarkRed };
			}
			//设置路径的中心位置
			pb.CenterPoint = new PointF(rt.Left + rt.Width / 2, rt.Top + rt.Height / 2);
			//设置图像模式为抗锯齿
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// The lamp at (88, 8), 20×20, is centred at (98, 18).
			e.Graphics.FillEllipse(pb, rt);
			//绘制灯的边缘
			e.Graphics.DrawEllipse(Pens.DarkGray, rt);
			// Both GDI+ objects are disposed on every paint.
			path.Dispose(); pb.Dispose();
		}

		//使用线程显示
		void ShowPackageHeader()
		{	//线程通知，调用窗体线程
			// Before the handle exists this does nothing. RefreshSettingsUi calls it again at
			// Load.
			if (IsHandleCreated)
			{
				BeginInvoke(new Action(() =>
				                       {
				                       	// Combo index follows marker bytes, not packageHeader, so
				                       	// markers loaded from a file select the matching entry.
				                       	// Bytes with no entry leave the selection unchanged.
				                       	switch (headerBytes.Length)
				                       	{
				                       		// Index 0 is "<None>", which sets headerBytes back to
				                       		// empty through the combo handler.
				                       		case 0: cboPackageHeader.SelectedIndex = 0; break;
				                       		case 1:
				                       			if (headerBytes[0] == 0x02) cboPackageHeader.SelectedIndex = 1;
				                       			break;
				                       	}
				                       }));
			}
		}

		void ShowPackageTailer()
		{	//线程通知，调用窗体线程
			if (IsHandleCreated)
			{
				BeginInvoke(new Action(() =>
				                       {
				                       	// Indexes match the Items order: <None>, ETX, CR, LF,
				                       	// CRLF.
				                       	switch (tailerBytes.Length)
				                       	{
				                       		// Setting SelectedIndex raises
				                       		// cboPackageTailer_SelectedIndexChanged, which writes
				                       		// tailerBytes and packageTailer back from the index.
				                       		case 0:cboPackageTailer.SelectedIndex = 0;break;
				                       		case 1:
				                       			switch (tailerBytes[0])
				                       			{
				                       				case 0x03: cboPackageTailer.SelectedIndex = 1; break;
				                       				case 0x0D:cboPackageTailer.SelectedIndex = 2; break;
				                       				case 0x0A:cboPackageTailer.SelectedIndex = 3; break;
				                       			} break;
				                       		// A two-byte tailer maps to an entry only for 0D 0A.
				                       		// Any other bytes leave the selection unchanged.
				                       		case 2:
				                       			if (tailerBytes[0] == 0x0D
				                       			    &&tailerBytes[1]==0x0A) cboPackageTailer.SelectedIndex = 4;
				                       			break;
				                       	}
				                       }));
			}
		}
		
		/// <summary>
		/// Creates the log directory if needed, and only logs to the console on failure. Combo
		/// selections set here raise their SelectedIndexChanged handlers, which write the same
		/// values back to the fields.
		/// </summary>
		void RefreshSettingsUi()
		{
			try
			{
				// CreateDirectory is called only when the folder is missing, so repeat calls cost
				// only an existence check.
				if (!Directory.Exists(logFilePath)) Directory.CreateDirectory(logFilePath);
			}
			catch (Exception ex) { Console.WriteLine(ex.Message + @"KwLWM8E55pel5b+X5q+B5Z2P5aSx6LSl77ya" + logFilePath); }
			// All control updates are queued in one block. Without a handle the fields are left
			// for the next call.
			if (IsHandleCreated) BeginInvoke(new Action(() =>
			                                            {
			                                            	if (localPortNames.Length != 0)
			                                            	{
			                                            		// Adding only names that are not yet present keeps
			                                            		// repeat calls from creating duplicates.
			                                            		foreach (string str in localPortNames) if (!cboPortName.Items.Contains(str)) cboPortName.Items.Add(str);
			                                            		cboPortName.Text = portName;
			                                            	}
			                                            	cboPortName.Text = portName;
			                                            	//根据属性设置端口参数
			                                            	switch (parity)
			                                            	{
			                                            		// The texts match cboParity's items, and those
			                                            		// items' SelectedIndexChanged handler maps them
			                                            		// back.
			                                            		case Parity.Even: cboParity.Text = "Even"; break;
			                                            		case Parity.Odd: cboParity.Text = "Odd"; break;
			                                            		case Parity.None: cboParity.Text = "None"; break;
			                                            		// The two parity tables must stay in step: this text
			                                            		// is also matched in cboParity_SelectedIndexChanged
			                                            		// and listed in cboParity.Items.
			                                            		case Parity.Mark: cboParity.Text = "Mark"; break;
			                                            		case Parity.Space: cboParity.Text = @"5qCh6aqM5L2N6K6+5Li6LeWuouatjg=="; break;
			                                            	}
			                                            	switch (stopBit)
			                                            	{
			                                            		case StopBits.None: cboStopBit.Text = "None"; break;
			                                            		case StopBits.One: cboStopBit.Text = "One"; break;
			                                            		case StopBits.OnePointFive: cboStopBit.Text = "1.5"; break;
			                                            		case StopBits.Two: cboStopBit.Text = "Two"; break;
			                                            	}
			                                            	//其它默认处理
			                                            	cboDataBit.Text = dataBit.ToString();
			                                            	// Setting Text on these DropDownList combos selects
			                                            	// the matching item, which raises the handler that
			                                            	// writes the field again.
			                                            	cboBaudrate.Text = baudrate.ToString();
			                                            	chkSaveToLogFile.Checked = saveToLogFile;
			                                            	txtLogFilePath.Text = logFilePath;
			                                            	txtMaxLogShownLines.Text = maxLogShownLines.ToString();
			                                            	txtPackageInterval.Text = packageInterval.ToString();
			                                            	chkShowTransContents.Checked = showTransContents;
			                                            	chkEnableLog.Checked = enableLog;
			                                            	//处理界面初始化
			                                            	ShowPackageHeader();
			                                            	ShowPackageTailer();
			                                            	// Only the open state is set here. When the port is
			                                            	// closed, the button keeps its current text.
			                                            	if (IsStarted)
			                                            	{
			                                            		btnOpenClose.Text = @"5YGc5q2i";
			                                            		lblStatus.Text = @"5bey57uP6L+e5o6l57O75YiX56uv5Y+jIO+8mgYgaICkpBGyMTE=";
			                                            	}
			                                            }));
		}
		
		/// <summary>
		/// 加载配置文件
		/// </summary>
		public void LoadSettings()
		{
			// Settings live in a folder named after the control under the startup folder, so
			// several controls keep separate files.
			string iniPath = Application.StartupPath + @"/" + this.Name + @"/SerialPort.ini";
			string xmlPath = Application.StartupPath + @"/" + this.Name + @"/SerialPort.xml";
			if (!File.Exists(iniPath) && !File.Exists(xmlPath))
			{
				// The older path lacks the "/", so for Name "vmSerialPort1" it is the file
				// "vmSerialPort1SerialPort.xml" in the startup folder.
				string legacyPath = Application.StartupPath + @"/" + this.Name + @"SerialPort.xml";
				LoadSysCfgFromXML(legacyPath);	//优先按照旧的格式读取
			}
			else if (File.Exists(iniPath) && !File.Exists(xmlPath))
			{
				LoadSettingsFromIni(iniPath);
			}
			else if (!File.Exists(iniPath) && File.Exists(xmlPath))
			{
				// The .xml file here is read as INI, matching SaveSettings, which writes INI
				// content to both paths.
				LoadSettingsFromIni(xmlPath);
			}
			else
			{
				FileInfo fiA = new FileInfo(iniPath);
				FileInfo fiB = new FileInfo(xmlPath);
				// With both files present, the larger one wins, and equal sizes pick the .xml
				// file.
				if (fiA.Length > fiB.Length)
				{
					LoadSettingsFromIni(iniPath);
				}
				else
				{
					LoadSettingsFromIni(xmlPath);
				}
			}
		}

		/// <summary>
		/// 保存当前配置
		/// </summary>
		public void SaveSettings()
		{
			// Both files get the same INI content, so LoadSettings finds matching data whichever
			// one it reads.
			string iniPath = Application.StartupPath + @"/" + this.Name + @"/SerialPort.ini";
			string xmlPath = Application.StartupPath + @"/" + this.Name + @"/SerialPort.xml";
			// CreateDirectory does nothing if the folder already exists.
			Directory.CreateDirectory(Path.GetDirectoryName(iniPath));
			SaveSettingsToIni(iniPath);
			SaveSettingsToIni(xmlPath);
		}
		
		/// <summary>
		/// Each key is read with no default, so a missing key or a non-numeric value makes Nini
		/// throw or return a default for the whole load. Parity and StopBit values not listed keep
		/// their previous value.
		/// </summary>
		void LoadSettingsFromIni(string iniPath)
		{
			IConfigSource source = new IniConfigSource(iniPath);
			// Both loaders and SaveSettingsToIni use the single section "Settings".
			IConfig config = source.Configs["Settings"];
			// The port name is taken as stored, without the PortName setter's check against local
			// ports.
			portName = config.Get("name");
			baudrate = config.GetInt("BaudRate");
			dataBit = config.GetInt("DataBit");
			string value = config.Get("Parity");
			// A text with no case here leaves parity at its previous value.
			switch (value)
			{
				case "Odd": parity = Parity.Odd; break;
				case "Even": parity = Parity.Even; break;
				case "None": parity = Parity.None; break;
				case "Mark": parity = Parity.Mark; break;
				case "Space": parity = Parity.Space; break;
			}
			
			value = config.Get("StopBit");
			switch (value)
			{
				case "None": stopBit = StopBits.None; break;
				case "One": stopBit = StopBits.One; break;
				case "1.5": stopBit = StopBits.OnePointFive; break;
				case "Two": stopBit = StopBits.Two; break;
			}
			// Only headerBytes is set. packageHeader changes later, when RefreshSettingsUi selects
			// the combo entry and its handler runs.
			value = (config.Get("PackageHeader")).Trim();
			if (value.Length > 0)
			{
				// Markers are stored as comma-separated decimal bytes. For example, "13,10" gives
				// {0x0D, 0x0A}. A part that is not a 0–255 number makes Convert.ToByte throw.
				string[] headerParts = value.Split(new[] { ',' });
				// An empty string was handled above, so there is at least one part here.
				headerBytes = new byte[headerParts.Length];
				for (int i = 0; i < headerParts.Length; i++)
					headerBytes[i] = Convert.ToByte(headerParts[i]);
			}
			else headerBytes = new byte[] { };
			value = (config.Get("PackageTailer")).Trim();
			if (value.Length > 0)
			{
				string[] tailerParts = value.Split(new[] { ',' });
				tailerBytes = new byte[tailerParts.Length];
				for (int i = 0; i < tailerParts.Length; i++)
					tailerBytes[i] = Convert.ToByte(tailerParts[i]);
			} else tailerBytes = new byte[] { };
			// Only packageInterval is stored. An existing receiver gets it when RefreshSettingsUi
			// writes the text box and its handler runs.
			packageInterval = config.GetInt("PackageInterval");
			saveToLogFile = config.GetBoolean("SaveToLogFile");
			logFilePath = config.Get("LogFilePath");
			maxLogShownLines = config.GetInt("MaxLogShownLines");
			enableLog = config.GetBoolean("EnableLog");
			// Puts the loaded fields on screen. The combo handlers then write the same values back
			// into the fields.
			RefreshSettingsUi();
		}
		
		void SaveSettingsToIni(string iniPath)
		{
			// Starts from an empty source, so the saved file holds only this one section and
			// replaces whatever was there.
			IniConfigSource source = new IniConfigSource();
			IConfig config = source.AddConfig("Settings");
			config.Set("name", portName);
			config.Set("BaudRate", baudrate);
			config.Set("DataBit", dataBit);
			// The enums are passed as objects and stored as text.
			config.Set("Parity", parity);
			config.Set("StopBit", stopBit);
			// The writing side of that format: {0x0D, 0x0A} becomes ",13,10", then Substring(1)
			// gives "13,10". No markers give "".
			string text = "";
			foreach (byte b in headerBytes) text += "," + b.ToString();
			config.Set("PackageHeader", text.Length == 0 ? "" : text.Substring(1));
			text = "";
			foreach (byte b in tailerBytes) text += "," + b.ToString();
			config.Set("PackageTailer", text.Length == 0 ? "" : text.Substring(1));
			config.Set("PackageInterval", packageInterval);
			config.Set("EnableLog", enableLog);
			config.Set("SaveToLogFile", saveToLogFile);
			config.Set("LogFilePath", logFilePath);
			config.Set("MaxLogShownLines", maxLogShownLines);
			// Writes the whole file in one call.
			source.Save(iniPath);
		}
		
		/// <summary>
		/// 导入以前的环境设置,结构是一样的,但是结构体时固定大小的,需该为字符串类型
		/// </summary>
		/// <param name="path">文件名+路径</param>
		public void LoadSysCfgFromXML(string path)
		{
			try
			{
				// The marker buffer holds at most 4 bytes, and zero bytes are dropped afterwards,
				// so a 0x00 byte can never be a marker from this file.
				byte[] markerBuffer = new byte[4];
				// The using block closes the file even when a read throws.
				using (XmlReader reader = XmlReader.Create(path))
				{
					while (reader.Read())
					{
						//如果是元素节点
						if (reader.NodeType == XmlNodeType.Element)
						{
							// Element names not listed here are skipped.
							switch (reader.Name)
							{
								case "name":
									// Each value read here goes straight into its field, with no
									// validation, for example a port name that is not present.
									this.portName = reader.ReadElementContentAsString();
									break;
								case "BaudRate":
									this.baudrate = reader.ReadElementContentAsInt();
									break;
								case "DataBit":
									this.dataBit = reader.ReadElementContentAsInt();
									break;
								case "Parity":
									string value = reader.ReadElementContentAsString();
									switch (value)
									{
										case "Odd": this.parity = Parity.Odd; break;
										case "Even": this.parity = Parity.Even; break;
										case "None": this.parity = Parity.None; break;
										case "Mark": this.parity = Parity.Mark; break;
										case "Space": this.parity = Parity.Space; break;
									}
									break;
								case "StopBit":
									value = reader.ReadElementContentAsString();
									switch (value)
									{
										case "None": this.stopBit = StopBits.None; break;
										case "One": this.stopBit = StopBits.One; break;
										case "1.5": this.stopBit = StopBits.OnePointFive; break;
										case "Two": this.stopBit = StopBits.Two; break;
									}
									break;
								case "PackageHeader":
									// Cleared before each read, so bytes from an earlier, longer
									// marker cannot carry over.
									Array.Clear(markerBuffer, 0, markerBuffer.Length);
									reader.ReadElementContentAsBinHex(markerBuffer, 0, markerBuffer.Length);
									// Example: "0D0A" fills 0D 0A 00 00, and dropping the zeros
									// leaves {0x0D, 0x0A}.
									this.headerBytes = markerBuffer.Where(x => x != 0).ToArray();
									break;
								case "PackageTailer":
									Array.Clear(markerBuffer, 0, markerBuffer.Length);
									reader.ReadElementContentAsBinHex(markerBuffer, 0, markerBuffer.Length);
									this.tailerBytes = markerBuffer.Where(x => x != 0).ToArray();
									break;
								case "SaveToLogFile":
									value = reader.ReadElementContentAsString();
									// ToLower makes both "True", as bool.ToString writes it, and
									// "true" count as true. Any other text gives false.
									this.saveToLogFile = value.ToLower() == "true";
									break;
								case "LogFilePath":
									this.logFilePath = reader.ReadElementContentAsString();
									break;
								case "MaxLogShownLines":
									this.maxLogShownLines = reader.ReadElementContentAsInt();
									break;
								case "EnableLog":
									value = reader.ReadElementContentAsString();
									this.enableLog = value.ToLower() == "true";
									break;
							}//switch
						}//if
					}//while
				}
			}
			catch (Exception ex) { WriteLog(ex.Message); }
			// Runs whether or not the read succeeded.
			RefreshSettingsUi();
		}
		
		/// <summary>
		/// Writes the same fields as the XML reader expects, with markers as BinHex. For example,
		/// {0x0D,0x0A} becomes "0D0A".
		/// </summary>
		void SaveSysCfgToXML(string path)
		{
			// UTF-8 with indentation. Close at the end flushes and releases the file.
			XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
			writer.Formatting = System.Xml.Formatting.Indented;
			writer.WriteStartDocument();
			//<properties>
			writer.WriteStartElement("properties");
			writer.WriteElementString("name", portName);
			writer.WriteElementString("BaudRate", baudrate.ToString());
			writer.WriteElementString("DataBit", dataBit.ToString());
			// Enum names such as "Odd" are the texts the parity switch in LoadSysCfgFromXML
			// matches.
			writer.WriteElementString("Parity", parity.ToString());
			writer.WriteElementString("StopBit", stopBit.ToString());
			writer.WriteStartElement("PackageHeader");
			writer.WriteBinHex(headerBytes, 0, headerBytes.Length);
			writer.WriteEndElement();
			writer.WriteStartElement("PackageTailer");
			writer.WriteBinHex(tailerBytes, 0, tailerBytes.Length);
			writer.WriteEndElement();
			// bool.ToString writes "True" or "False", which the loader accepts through its ToLower
			// comparison.
			writer.WriteElementString("EnableLog", enableLog.ToString());
			writer.WriteElementString("SaveToLogFile", saveToLogFile.ToString());
			writer.WriteElementString("LogFilePath", logFilePath);
			writer.WriteElementString("MaxLogShownLines", maxLogShownLines.ToString());
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
		}
		
		#region 控件的响应事件,传出去调用
		private void lnkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Passes a fixed string to Process.Start.
			System.Diagnostics.Process.Start(@"aHR0cDovL3d3dy5jb2RlcHJvamVjdC5jb20vYXJ0aWNsZXMvNDA1NTUtaG93LXglMjAtc2VyaWFsLXBvcnQtY29sbGVjdGlvbi14.");
		}
		private void cboPackageHeader_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo has two items, so indexes 0 and 1 are the only ones that can occur.
			switch (cboPackageHeader.SelectedIndex)
			{
				case 0:
					headerBytes = new byte[] { };
					packageHeader = PackageHeader.None;
					break;
				case 1:
					headerBytes = new byte[] { 0x02 };
					packageHeader = PackageHeader.STX;
					break;
			}
			// The time gap only splits packets when neither marker is set, so the interval box is
			// editable only then.
			if (packageHeader == PackageHeader.None && packageTailer == PackageTailer.None) txtPackageInterval.Enabled = true; else txtPackageInterval.Enabled = false;
		}
		private void cboPackageTailer_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The five indexes follow the Items order set in InitializeComponent.
			switch (cboPackageTailer.SelectedIndex)
			{
				case 0:
					tailerBytes = new byte[] { };
					packageTailer = PackageTailer.None;
					break;
				case 1:
					tailerBytes = new byte[] { 0x03 };
					packageTailer = PackageTailer.ETX;
					break;
				case 2:
					tailerBytes = new byte[] { 0x0D };
					packageTailer = PackageTailer.CR;
					break;
				case 3:
					tailerBytes = new byte[] { 0x0A };
					packageTailer = PackageTailer.LF;
					break;
				case 4:
					tailerBytes = new byte[] { 0x0D, 0x0A };
					packageTailer=PackageTailer.CRLF;
					break;
			}
			if (packageHeader == PackageHeader.None && packageTailer == PackageTailer.None) txtPackageInterval.Enabled = true; else txtPackageInterval.Enabled = false;
		}
		private void cboParity_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Matched by text, not by index. A text with no case leaves parity unchanged.
			switch (cboParity.Text)
			{
				case "None": parity = Parity.None; break;
				case "Odd": parity = Parity.Odd; break;
				case "Even": parity = Parity.Even; break;
				case "Mark": parity = Parity.Mark; break;
				case "5qCh6aqM5L2N6K6+5Li6LeWuouatjg==": parity = Parity.Space; break;
			}
		}
		private void cboStopBit_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same matching as for parity, against the cboStopBit items.
			switch (cboStopBit.Text)
			{
				case @"None": stopBit = StopBits.None; break;
				case @"One": stopBit = StopBits.One; break;
				case @"1.5": stopBit = StopBits.OnePointFive; break;
				case @"Two": stopBit = StopBits.Two; break;
            }
		}
		private void chkSaveToLogFile_CheckedChanged(object sender, EventArgs e)
		{
			saveToLogFile = chkSaveToLogFile.Checked;
		}
		private void txtLogFilePath_TextChanged(object sender, EventArgs e)
		{
			// Keeps logFilePath equal to the box, which WriteLogFile relies on when it checks one
			// and writes to the other.
			logFilePath = txtLogFilePath.Text;
		}
		private void txtMaxLogShownLines_TextChanged(object sender, EventArgs e)
		{
			// A failed parse sets 0, which the next line raises to 1; the limit is never below 1.
			int.TryParse(txtMaxLogShownLines.Text, out maxLogShownLines);
			if (maxLogShownLines < 1) maxLogShownLines = 1;
		}
		/// <summary>
		/// 清空数据日志
		/// </summary>
		private void btnClearReceived_Click(object sender, EventArgs e)
		{
			// Clears only the on-screen list. Packets held by the receiver stay, unlike with
			// ClearRecvBufs.
			lstReceived.Items.Clear();
		}
		/// <summary>
		/// 清空发送缓存
		/// </summary>
		private void btnClearSent_Click(object sender, EventArgs e)
		{
			// Clears only the list. Queued packets are still sent, unlike with ClearSendBufs.
			lstSent.Items.Clear();
		}
		/// <summary>
		/// 清空日志
		/// </summary>
		private void btnClearLog_Click(object sender, EventArgs e)
		{
			// The log file is not touched.
			lstLog.Items.Clear();
		}
		
		private void chkShowTransContents_CheckedChanged(object sender, EventArgs e)
		{
			showTransContents = chkShowTransContents.Checked;
		}
		/// <summary>
		/// Existing list items are converted in place. showHex still holds the old mode until the
		/// last line, which is what the two checks compare against.
		/// </summary>
		private void chkHexDisplay_CheckedChanged(object sender, EventArgs e)
		{	//转换文本显示
			// Converting from text to hex.
			if (!showHex && chkHexDisplay.Checked)
			{
				for (int i = 0; i < lstReceived.Items.Count; i++)
				{
					string s1 = lstReceived.Items[i].ToString();
					lstReceived.Items[i] = s1.StringToHexString(true);
				}
				for (int i = 0; i < lstSent.Items.Count; i++)
				{
					string s1 = lstSent.Items[i].ToString();
					lstSent.Items[i] = s1.StringToHexString(true);
				}
			}
			// Converting from hex back to text.
			if (showHex && !chkHexDisplay.Checked)
			{
				for (int i = 0; i < lstReceived.Items.Count; i++)
				{
					string s1 = lstReceived.Items[i].ToString();
					lstReceived.Items[i] = s1.HexStringToString();
				}
				for (int i = 0; i < lstSent.Items.Count; i++)
				{
					string s1 = lstSent.Items[i].ToString();
					lstSent.Items[i] = s1.HexStringToString();
				}
			}
			// Packets that arrive afterwards are formatted in the new mode by ShowRecvData and
			// SendLoop.
			showHex = chkHexDisplay.Checked;
		}
		
		private void cboPortName_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Bypasses the PortName setter, but the DropDownList offers only names from
			// localPortNames.
			portName = cboPortName.Text;
		}
		private void cboBaudrate_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Safe to parse because the list is DropDownList with numeric items only.
			baudrate = Convert.ToInt32(cboBaudrate.Text);
		}
		private void cboDataBit_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skips the conversion while the combo has no text.
			if (cboDataBit.Text.Length == 0) return;
			dataBit = Convert.ToInt32(cboDataBit.Text);
		}
		private void vmSerialPort_Resize(object sender, EventArgs e)
		{
			Rectangle r = tabControl.GetTabRect(0);
			// Same box as in Load. Example: a width of 264 after a resize puts its left edge at
			// 250.
			collapseButtonRect = new Rectangle(Width - 14, r.Top + (r.Height - 10) / 2, 10, 10);
		}
		private void vmSerialPort_Paint(object sender, PaintEventArgs e)
		{
			// Green while the mouse is over the box, dark goldenrod otherwise.
			if (collapseButtonRect.Contains(mouseLocation))
			{
				// When expanded, the box is drawn as the full 10×10 square.
				if (expandedHeight == 0) e.Graphics.FillRectangle(Brushes.Green, collapseButtonRect);
				else
				{
					Rectangle newRT = collapseButtonRect;
					// Collapsed state draws the box flattened: 10×10 shrinks to 10×4, centred.
					newRT.Inflate(0, -3);
					e.Graphics.FillRectangle(Brushes.Green, newRT);
				}
			}
			else
			{
				if (expandedHeight == 0) e.Graphics.FillRectangle(Brushes.DarkGoldenrod, collapseButtonRect);
				else
				{
					Rectangle newRT = collapseButtonRect;
					newRT.Inflate(0, -3);
					e.Graphics.FillRectangle(Brushes.DarkGoldenrod, newRT);
				}
			}
		}
		private void vmSerialPort_MouseMove(object sender, MouseEventArgs e)
		{
			// Only the button area is repainted on mouse move, so hover colour updates without
			// redrawing the whole control.
			mouseLocation = e.Location; Invalidate(collapseButtonRect, true);
		}
		private void vmSerialPort_MouseClick(object sender, MouseEventArgs e)
		{
			// Only a click inside the box toggles the state, and the Collapse setter does the
			// resizing.
			if (collapseButtonRect.Contains(e.Location)) Collapse = !Collapse;
		}
		private void chkEnableLog_CheckedChanged(object sender, EventArgs e)
		{
			// This flag also gates the ErrMsg setter, which logs through WriteLog.
			enableLog = chkEnableLog.Checked;
		}
		/// <summary>
		/// Text that is not a number is ignored and keeps the last interval. A valid value is also
		/// pushed to an existing receiver.
		/// </summary>
		private void txtPackageInterval_TextChanged(object sender, EventArgs e)
		{
			// Also raised when the PackageInterval setter or RefreshSettingsUi writes the box.
			int interval;
			if (int.TryParse(txtPackageInterval.Text, out interval))
			{
				packageInterval = interval;
				// Before the first DataReceived there is no receiver, and only the field keeps the
				// value.
				if (receiver != null) receiver.ConfigureTimer(packageInterval);
			}
		}
		#endregion
		
		/// <summary>
		/// Stop does nothing when the port is already closed, so disposing a control that was never
		/// started is harmless.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Stops the send thread and closes the port before child components are disposed.
			if (disposing) Stop();
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码
		/// <summary>
		/// Builds the four tabs and the status strip and wires every handler used above. The Items
		/// order of each combo fixes the indexes the setters and handlers rely on, and the
		/// control-level Load, Paint, Mouse and Resize handlers are attached at the end.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(vmSerialPort));
			this.tabControl = new TabControl();
			this.tabSettings = new TabPage();
			this.grpLog = new GroupBox();
			this.chkEnableLog = new CheckBox();
			this.txtMaxLogShownLines = new TextBox();
			this.lblMaxLogShownLines = new Label();
			this.txtLogFilePath = new TextBox();
			this.lblLogFilePath = new Label();
			this.chkSaveToLogFile = new CheckBox();
			this.grpPackageFormat = new GroupBox();
			this.lblIntervalUnit = new Label();
			this.txtPackageInterval = new TextBox();
			this.lblPackageInterval = new Label();
			this.lblPackageHeader = new Label();
			this.lblPackageTailer = new Label();
			this.cboPackageTailer = new ComboBox();
			this.cboPackageHeader = new ComboBox();
			this.grpConnection = new GroupBox();
			this.cboBaudrate = new ComboBox();
			this.lblPortName = new Label();
			this.cboPortName = new ComboBox();
			this.lblBaudrate = new Label();
			this.cboParity = new ComboBox();
			this.cboStopBit = new ComboBox();
			this.lblDataBit = new Label();
			this.cboDataBit = new ComboBox();
			this.lblStopBit = new Label();
			this.lblParity = new Label();
			this.tabTest = new TabPage();
			this.chkShowTransContents = new CheckBox();
			this.btnClearSent = new Button();
			this.btnClearReceived = new Button();
			this.lblReceivedPort = new Label();
			this.lstSent = new ListBox();
			this.lblSent = new Label();
			this.txtSendData = new TextBox();
			this.lstReceived = new ListBox();
			this.lblReceived = new Label();
			this.picStatusLamp = new PictureBox();
			this.chkHexDisplay = new CheckBox();
			this.btnSend = new Button();
			this.btnOpenClose = new Button();
			this.tabLog = new TabPage();
			this.btnExportLog = new Button();
			this.btnClearLog = new Button();
			this.lstLog = new ListBox();
			this.tabAbout = new TabPage();
			this.lblAboutTitle = new Label();
			this.lnkWebsite = new LinkLabel();
			this.lblAboutInfo = new Label();
			this.lblVersion = new Label();
			this.lblProductName = new Label();
			this.statusStrip = new StatusStrip();
			this.lblStatus = new ToolStripStatusLabel();
			this.picLogo = new PictureBox();
			this.tabControl.SuspendLayout();
			this.tabSettings.SuspendLayout();
			this.grpLog.SuspendLayout();
			this.grpPackageFormat.SuspendLayout();
			this.grpConnection.SuspendLayout();
			this.tabTest.SuspendLayout();
			((ISupportInitialize)(this.picStatusLamp)).BeginInit();
			this.tabLog.SuspendLayout();
			this.tabAbout.SuspendLayout();
			this.statusStrip.SuspendLayout();
			((ISupportInitialize)(this.picLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabSettings);
			this.tabControl.Controls.Add(this.tabTest);
			this.tabControl.Controls.Add(this.tabLog);
			this.tabControl.Controls.Add(this.tabAbout);
			this.tabControl.Location = new Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(266, 380);
			this.tabControl.TabIndex = 0;
			// 
			// tabSettings
			// 
			this.tabSettings.Controls.Add(this.grpLog);
			this.tabSettings.Controls.Add(this.grpPackageFormat);
			this.tabSettings.Controls.Add(this.grpConnection);
			this.tabSettings.Location = new Point(4, 22);
			this.tabSettings.Name = "tabSettings";
			this.tabSettings.Padding = new Padding(3);
			this.tabSettings.Size = new Size(258, 354);
			this.tabSettings.TabIndex = 0;
			this.tabSettings.Text = "Setup";
			this.tabSettings.UseVisualStyleBackColor = true;
			// 
			// grpLog
			// 
			this.grpLog.Controls.Add(this.chkEnableLog);
			this.grpLog.Controls.Add(this.txtMaxLogShownLines);
			this.grpLog.Controls.Add(this.lblMaxLogShownLines);
			this.grpLog.Controls.Add(this.txtLogFilePath);
			this.grpLog.Controls.Add(this.lblLogFilePath);
			this.grpLog.Controls.Add(this.chkSaveToLogFile);
			this.grpLog.Location = new Point(20, 258);
			this.grpLog.Name = "grpLog";
			this.grpLog.Size = new Size(217, 91);
			this.grpLog.TabIndex = 21;
			this.grpLog.TabStop = false;
			this.grpLog.Text = "Log";
			// 
			// chkEnableLog
			// 
			this.chkEnableLog.AutoSize = true;
			this.chkEnableLog.Location = new Point(11, 17);
			this.chkEnableLog.Name = "chkEnableLog";
			this.chkEnableLog.Size = new Size(72, 16);
			this.chkEnableLog.TabIndex = 16;
			this.chkEnableLog.Text = "Enable log";
			this.chkEnableLog.UseVisualStyleBackColor = true;
			this.chkEnableLog.CheckedChanged += new EventHandler(this.chkEnableLog_CheckedChanged);
			// 
			// txtMaxLogShownLines
			// 
			this.txtMaxLogShownLines.Location = new Point(93, 66);
			this.txtMaxLogShownLines.Name = "txtMaxLogShownLines";
			this.txtMaxLogShownLines.Size = new Size(48, 21);
			this.txtMaxLogShownLines.TabIndex = 15;
			this.txtMaxLogShownLines.Text = "30";
			this.txtMaxLogShownLines.TextChanged += new EventHandler(this.txtMaxLogShownLines_TextChanged);
			// 
			// lblMaxLogShownLines
			// 
			this.lblMaxLogShownLines.AutoSize = true;
			this.lblMaxLogShownLines.Location = new Point(9, 70);
			this.lblMaxLogShownLines.Name = "lblMaxLogShownLines";
			this.lblMaxLogShownLines.Size = new Size(77, 12);
			this.lblMaxLogShownLines.TabIndex = 14;
			this.lblMaxLogShownLines.Text = "Max lines:";
			// 
			// txtLogFilePath
			// 
			this.txtLogFilePath.Location = new Point(93, 39);
			this.txtLogFilePath.Name = "txtLogFilePath";
			this.txtLogFilePath.Size = new Size(111, 21);
			this.txtLogFilePath.TabIndex = 13;
			this.txtLogFilePath.Text = @".\Log\";
			this.txtLogFilePath.TextChanged += new EventHandler(this.txtLogFilePath_TextChanged);
			// 
			// lblLogFilePath
			// 
			this.lblLogFilePath.AutoSize = true;
			this.lblLogFilePath.Location = new Point(33, 42);
			this.lblLogFilePath.Name = "lblLogFilePath";
			this.lblLogFilePath.Size = new Size(53, 12);
			this.lblLogFilePath.TabIndex = 5;
			this.lblLogFilePath.Text = "Log path:";
			// 
			// chkSaveToLogFile
			// 
			this.chkSaveToLogFile.AutoSize = true;
			this.chkSaveToLogFile.Location = new Point(112, 17);
			this.chkSaveToLogFile.Name = "chkSaveToLogFile";
			this.chkSaveToLogFile.Size = new Size(84, 16);
			this.chkSaveToLogFile.TabIndex = 2;
			this.chkSaveToLogFile.Text = "Save to file";
			this.chkSaveToLogFile.UseVisualStyleBackColor = true;
			this.chkSaveToLogFile.CheckedChanged += new EventHandler(this.chkSaveToLogFile_CheckedChanged);
			// 
			// grpPackageFormat
			// 
			this.grpPackageFormat.Controls.Add(this.lblIntervalUnit);
			this.grpPackageFormat.Controls.Add(this.txtPackageInterval);
			this.grpPackageFormat.Controls.Add(this.lblPackageInterval);
			this.grpPackageFormat.Controls.Add(this.lblPackageHeader);
			this.grpPackageFormat.Controls.Add(this.lblPackageTailer);
			this.grpPackageFormat.Controls.Add(this.cboPackageTailer);
			this.grpPackageFormat.Controls.Add(this.cboPackageHeader);
			this.grpPackageFormat.Location = new Point(20, 161);
			this.grpPackageFormat.Name = "grpPackageFormat";
			this.grpPackageFormat.Size = new Size(217, 93);
			this.grpPackageFormat.TabIndex = 20;
			this.grpPackageFormat.TabStop = false;
			this.grpPackageFormat.Text = "Package format";
			// 
			// lblIntervalUnit
			// 
			this.lblIntervalUnit.AutoSize = true;
			this.lblIntervalUnit.Location = new Point(138, 69);
			this.lblIntervalUnit.Name = "lblIntervalUnit";
			this.lblIntervalUnit.Size = new Size(17, 12);
			this.lblIntervalUnit.TabIndex = 21;
			this.lblIntervalUnit.Text = "ms";
			// 
			// txtPackageInterval
			// 
			this.txtPackageInterval.Location = new Point(84, 65);
			this.txtPackageInterval.Name = "txtPackageInterval";
			this.txtPackageInterval.Size = new Size(48, 21);
			this.txtPackageInterval.TabIndex = 20;
			this.txtPackageInterval.Text = "500";
			this.txtPackageInterval.TextChanged += new EventHandler(this.txtPackageInterval_TextChanged);
			// 
			// lblPackageInterval
			// 
			this.lblPackageInterval.AutoSize = true;
			this.lblPackageInterval.Location = new Point(13, 69);
			this.lblPackageInterval.Name = "lblPackageInterval";
			this.lblPackageInterval.Size = new Size(65, 12);
			this.lblPackageInterval.TabIndex = 19;
			this.lblPackageInterval.Text = "Interval:";
			// 
			// lblPackageHeader
			// 
			this.lblPackageHeader.AutoSize = true;
			this.lblPackageHeader.Location = new Point(25, 19);
			this.lblPackageHeader.Name = "lblPackageHeader";
			this.lblPackageHeader.Size = new Size(53, 12);
			this.lblPackageHeader.TabIndex = 10;
			this.lblPackageHeader.Text = "Header:";
			// 
			// lblPackageTailer
			// 
			this.lblPackageTailer.AutoSize = true;
			this.lblPackageTailer.Location = new Point(25, 43);
			this.lblPackageTailer.Name = "lblPackageTailer";
			this.lblPackageTailer.Size = new Size(53, 12);
			this.lblPackageTailer.TabIndex = 12;
			this.lblPackageTailer.Text = "Tailer:";
			// 
			// cboPackageTailer
			// 
			this.cboPackageTailer.AutoCompleteCustomSource.AddRange(new string[] { "5", "6", "7", "8" });
			this.cboPackageTailer.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboPackageTailer.FormattingEnabled = true;
			this.cboPackageTailer.Items.AddRange(new object[] { "<None>", "ETX", "CR", "LF", "CRLF" });
			this.cboPackageTailer.Location = new Point(82, 40);
			this.cboPackageTailer.Name = "cboPackageTailer";
			this.cboPackageTailer.Size = new Size(114, 20);
			this.cboPackageTailer.TabIndex = 18;
			this.cboPackageTailer.SelectedIndexChanged += new EventHandler(this.cboPackageTailer_SelectedIndexChanged);
			// 
			// cboPackageHeader
			// 
			this.cboPackageHeader.AutoCompleteCustomSource.AddRange(new string[] { "5", "6", "7", "8" });
			this.cboPackageHeader.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboPackageHeader.FormattingEnabled = true;
			this.cboPackageHeader.Items.AddRange(new object[] { "<None>", "STX" });
			this.cboPackageHeader.Location = new Point(82, 16);
			this.cboPackageHeader.Name = "cboPackageHeader";
			this.cboPackageHeader.Size = new Size(114, 20);
			this.cboPackageHeader.TabIndex = 17;
			this.cboPackageHeader.SelectedIndexChanged += new EventHandler(this.cboPackageHeader_SelectedIndexChanged);
			// 
			// grpConnection
			// 
			this.grpConnection.Controls.Add(this.cboBaudrate);
			this.grpConnection.Controls.Add(this.lblPortName);
			this.grpConnection.Controls.Add(this.cboPortName);
			this.grpConnection.Controls.Add(this.lblBaudrate);
			this.grpConnection.Controls.Add(this.cboParity);
			this.grpConnection.Controls.Add(this.cboStopBit);
			this.grpConnection.Controls.Add(this.lblDataBit);
			this.grpConnection.Controls.Add(this.cboDataBit);
			this.grpConnection.Controls.Add(this.lblStopBit);
			this.grpConnection.Controls.Add(this.lblParity);
			this.grpConnection.Location = new Point(20, 6);
			this.grpConnection.Name = "grpConnection";
			this.grpConnection.Size = new Size(217, 154);
			this.grpConnection.TabIndex = 19;
			this.grpConnection.TabStop = false;
			this.grpConnection.Text = "Connection";
			// 
			// cboBaudrate
			// 
			this.cboBaudrate.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboBaudrate.FormattingEnabled = true;
			this.cboBaudrate.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200" });
			this.cboBaudrate.Location = new Point(82, 41);
			this.cboBaudrate.Name = "cboBaudrate";
			this.cboBaudrate.Size = new Size(114, 20);
			this.cboBaudrate.TabIndex = 17;
			this.cboBaudrate.SelectedIndexChanged += new EventHandler(this.cboBaudrate_SelectedIndexChanged);
			// 
			// lblPortName
			// 
			this.lblPortName.AutoSize = true;
			this.lblPortName.Location = new Point(23, 18);
			this.lblPortName.Name = "lblPortName";
			this.lblPortName.Size = new Size(53, 12);
			this.lblPortName.TabIndex = 0;
			this.lblPortName.Text = "Port:";
			// 
			// cboPortName
			// 
			this.cboPortName.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboPortName.FormattingEnabled = true;
			this.cboPortName.Location = new Point(82, 15);
			this.cboPortName.Name = "cboPortName";
			this.cboPortName.Size = new Size(114, 20);
			this.cboPortName.TabIndex = 1;
			this.cboPortName.SelectedIndexChanged += new EventHandler(this.cboPortName_SelectedIndexChanged);
			// 
			// lblBaudrate
			// 
			this.lblBaudrate.AutoSize = true;
			this.lblBaudrate.Location = new Point(23, 45);
			this.lblBaudrate.Name = "lblBaudrate";
			this.lblBaudrate.Size = new Size(53, 12);
			this.lblBaudrate.TabIndex = 2;
			this.lblBaudrate.Text = "Baud rate:";
			// 
			// cboParity
			// 
			this.cboParity.AutoCompleteCustomSource.AddRange(new string[] { "5", "6", "7", "8" });
			this.cboParity.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboParity.FormattingEnabled = true;
			this.cboParity.Items.AddRange(new object[] { "None", "Odd", "Even", "Mark", "5qCh6aqM5L2N6K6+5Li6LeWuouatjg==" });
			this.cboParity.Location = new Point(82, 123);
			this.cboParity.Name = "cboParity";
			this.cboParity.Size = new Size(114, 20);
			this.cboParity.TabIndex = 16;
			this.cboParity.SelectedIndexChanged += new EventHandler(this.cboParity_SelectedIndexChanged);
			// 
			// cboStopBit
			// 
			this.cboStopBit.AutoCompleteCustomSource.AddRange(new string[] { "5", "6", "7", "8" });
			this.cboStopBit.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboStopBit.FormattingEnabled = true;
			this.cboStopBit.Items.AddRange(new object[] { "None", "One", "1.5", "Two" });
			this.cboStopBit.Location = new Point(82, 96);
			this.cboStopBit.Name = "cboStopBit";
			this.cboStopBit.Size = new Size(114, 20);
			this.cboStopBit.TabIndex = 15;
			this.cboStopBit.SelectedIndexChanged += new EventHandler(this.cboStopBit_SelectedIndexChanged);
			// 
			// lblDataBit
			// 
			this.lblDataBit.AutoSize = true;
			this.lblDataBit.Location = new Point(23, 72);
			this.lblDataBit.Name = "lblDataBit";
			this.lblDataBit.Size = new Size(53, 12);
			this.lblDataBit.TabIndex = 4;
			this.lblDataBit.Text = "Data bits:";
			// 
			// cboDataBit
			// 
			this.cboDataBit.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboDataBit.FormattingEnabled = true;
			this.cboDataBit.Items.AddRange(new object[] { "5", "6", "7", "8" });
			this.cboDataBit.Location = new Point(82, 69);
			this.cboDataBit.Name = "cboDataBit";
			this.cboDataBit.Size = new Size(114, 20);
			this.cboDataBit.TabIndex = 14;
			this.cboDataBit.SelectedIndexChanged += new EventHandler(this.cboDataBit_SelectedIndexChanged);
			// 
			// lblStopBit
			// 
			this.lblStopBit.AutoSize = true;
			this.lblStopBit.Location = new Point(23, 99);
			this.lblStopBit.Name = "lblStopBit";
			this.lblStopBit.Size = new Size(53, 12);
			this.lblStopBit.TabIndex = 6;
			this.lblStopBit.Text = "Stop bits:";
			// 
			// lblParity
			// 
			this.lblParity.AutoSize = true;
			this.lblParity.Location = new Point(23, 126);
			this.lblParity.Name = "lblParity";
			this.lblParity.Size = new Size(53, 12);
			this.lblParity.TabIndex = 8;
			this.lblParity.Text = "Parity:";
			// 
			// tabTest
			// 
			this.tabTest.Controls.Add(this.chkShowTransContents);
			this.tabTest.Controls.Add(this.btnClearSent);
			this.tabTest.Controls.Add(this.btnClearReceived);
			this.tabTest.Controls.Add(this.lblReceivedPort);
			this.tabTest.Controls.Add(this.lstSent);
			this.tabTest.Controls.Add(this.lblSent);
			this.tabTest.Controls.Add(this.txtSendData);
			this.tabTest.Controls.Add(this.lstReceived);
			this.tabTest.Controls.Add(this.lblReceived);
			this.tabTest.Controls.Add(this.picStatusLamp);
			this.tabTest.Controls.Add(this.chkHexDisplay);
			this.tabTest.Controls.Add(this.btnSend);
			this.tabTest.Controls.Add(this.btnOpenClose);
			this.tabTest.Location = new Point(4, 22);
			this.tabTest.Name = "tabTest";
			this.tabTest.Padding = new Padding(3);
			this.tabTest.Size = new Size(258, 354);
			this.tabTest.TabIndex = 1;
			this.tabTest.Text = "Test";
			this.tabTest.UseVisualStyleBackColor = true;
			this.tabTest.Paint += new PaintEventHandler(this.tabTest_Paint);
			// 
			// chkShowTransContents
			// 
			this.chkShowTransContents.AutoSize = true;
			this.chkShowTransContents.ImeMode = ImeMode.NoControl;
			this.chkShowTransContents.Location = new Point(152, 6);
			this.chkShowTransContents.Name = "chkShowTransContents";
			this.chkShowTransContents.Size = new Size(96, 16);
			this.chkShowTransContents.TabIndex = 27;
			this.chkShowTransContents.Text = "Show data";
			this.chkShowTransContents.UseVisualStyleBackColor = true;
			this.chkShowTransContents.CheckedChanged += new EventHandler(this.chkShowTransContents_CheckedChanged);
			// 
			// btnClearSent
			// 
			this.btnClearSent.Location = new Point(69, 181);
			this.btnClearSent.Name = "btnClearSent";
			this.btnClearSent.Size = new Size(39, 20);
			this.btnClearSent.TabIndex = 26;
			this.btnClearSent.Text = "Clear";
			this.btnClearSent.UseVisualStyleBackColor = true;
			this.btnClearSent.Click += new EventHandler(this.btnClearSent_Click);
			// 
			// btnClearReceived
			// 
			this.btnClearReceived.Location = new Point(69, 41);
			this.btnClearReceived.Name = "btnClearReceived";
			this.btnClearReceived.Size = new Size(39, 20);
			this.btnClearReceived.TabIndex = 25;
			this.btnClearReceived.Text = "Clear";
			this.btnClearReceived.UseVisualStyleBackColor = true;
			this.btnClearReceived.Click += new EventHandler(this.btnClearReceived_Click);
			// 
			// lblReceivedPort
			// 
			this.lblReceivedPort.AutoSize = true;
			this.lblReceivedPort.Location = new Point(151, 45);
			this.lblReceivedPort.Name = "lblReceivedPort";
			this.lblReceivedPort.Size = new Size(29, 12);
			this.lblReceivedPort.TabIndex = 22;
			this.lblReceivedPort.Text = "-";
			// 
			// lstSent
			// 
			this.lstSent.FormattingEnabled = true;
			this.lstSent.ItemHeight = 12;
			this.lstSent.Location = new Point(11, 203);
			this.lstSent.Name = "lstSent";
			this.lstSent.Size = new Size(241, 112);
			this.lstSent.TabIndex = 21;
			// 
			// lblSent
			// 
			this.lblSent.AutoSize = true;
			this.lblSent.Location = new Point(11, 185);
			this.lblSent.Name = "lblSent";
			this.lblSent.Size = new Size(41, 12);
			this.lblSent.TabIndex = 19;
			this.lblSent.Text = "Sent:";
			// 
			// txtSendData
			// 
			this.txtSendData.Location = new Point(14, 326);
			this.txtSendData.Name = "txtSendData";
			this.txtSendData.Size = new Size(192, 21);
			this.txtSendData.TabIndex = 18;
			// 
			// lstReceived
			// 
			this.lstReceived.FormattingEnabled = true;
			this.lstReceived.HorizontalScrollbar = true;
			this.lstReceived.ItemHeight = 12;
			this.lstReceived.Location = new Point(11, 63);
			this.lstReceived.Name = "lstReceived";
			this.lstReceived.Size = new Size(241, 112);
			this.lstReceived.TabIndex = 17;
			// 
			// lblReceived
			// 
			this.lblReceived.AutoSize = true;
			this.lblReceived.Location = new Point(12, 45);
			this.lblReceived.Name = "lblReceived";
			this.lblReceived.Size = new Size(41, 12);
			this.lblReceived.TabIndex = 16;
			this.lblReceived.Text = "Received:";
			// 
			// picStatusLamp
			// 
			this.picStatusLamp.Location = new Point(88, 8);
			this.picStatusLamp.Name = "picStatusLamp";
			this.picStatusLamp.Size = new Size(20, 20);
			this.picStatusLamp.TabIndex = 15;
			this.picStatusLamp.TabStop = false;
			// 
			// chkHexDisplay
			// 
			this.chkHexDisplay.AutoSize = true;
			this.chkHexDisplay.Location = new Point(152, 26);
			this.chkHexDisplay.Name = "chkHexDisplay";
			this.chkHexDisplay.Size = new Size(84, 16);
			this.chkHexDisplay.TabIndex = 14;
			this.chkHexDisplay.Text = "Hex display";
			this.chkHexDisplay.UseVisualStyleBackColor = true;
			this.chkHexDisplay.CheckedChanged += new EventHandler(this.chkHexDisplay_CheckedChanged);
			// 
			// btnSend
			// 
			this.btnSend.FlatStyle = FlatStyle.Popup;
			this.btnSend.Location = new Point(212, 326);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new Size(40, 23);
			this.btnSend.TabIndex = 6;
			this.btnSend.Text = "Send";
			this.btnSend.UseVisualStyleBackColor = true;
			this.btnSend.Click += new EventHandler(this.btnSend_Click);
			// 
			// btnOpenClose
			// 
			this.btnOpenClose.FlatStyle = FlatStyle.Popup;
			this.btnOpenClose.Location = new Point(7, 6);
			this.btnOpenClose.Name = "btnOpenClose";
			this.btnOpenClose.Size = new Size(75, 23);
			this.btnOpenClose.TabIndex = 4;
			this.btnOpenClose.Text = @"5omT5byA";
			this.btnOpenClose.UseVisualStyleBackColor = true;
			this.btnOpenClose.Click += new EventHandler(this.btnOpenClose_Click);
			// 
			// tabLog
			// 
			this.tabLog.Controls.Add(this.btnExportLog);
			this.tabLog.Controls.Add(this.btnClearLog);
			this.tabLog.Controls.Add(this.lstLog);
			this.tabLog.Location = new Point(4, 22);
			this.tabLog.Name = "tabLog";
			this.tabLog.Size = new Size(258, 354);
			this.tabLog.TabIndex = 2;
			this.tabLog.Text = "Log";
			this.tabLog.UseVisualStyleBackColor = true;
			// 
			// btnExportLog
			// 
			this.btnExportLog.Location = new Point(4, 333);
			this.btnExportLog.Name = "btnExportLog";
			this.btnExportLog.Size = new Size(92, 23);
			this.btnExportLog.TabIndex = 6;
			this.btnExportLog.Text = "Open log file";
			this.btnExportLog.UseVisualStyleBackColor = true;
			this.btnExportLog.Click += new EventHandler(this.btnExportLog_Click);
			// 
			// btnClearLog
			// 
			this.btnClearLog.Location = new Point(174, 331);
			this.btnClearLog.Name = "btnClearLog";
			this.btnClearLog.Size = new Size(75, 23);
			this.btnClearLog.TabIndex = 5;
			this.btnClearLog.Text = "Clear";
			this.btnClearLog.UseVisualStyleBackColor = true;
			this.btnClearLog.Click += new EventHandler(this.btnClearLog_Click);
			// 
			// lstLog
			// 
			this.lstLog.FormattingEnabled = true;
			this.lstLog.HorizontalScrollbar = true;
			this.lstLog.ItemHeight = 12;
			this.lstLog.Location = new Point(1, 1);
			this.lstLog.Name = "lstLog";
			this.lstLog.Size = new Size(255, 328);
			this.lstLog.TabIndex = 4;
			// 
			// tabAbout
			// 
			this.tabAbout.Controls.Add(this.picLogo);
			this.tabAbout.Controls.Add(this.lblAboutTitle);
			this.tabAbout.Controls.Add(this.lnkWebsite);
			this.tabAbout.Controls.Add(this.lblAboutInfo);
			this.tabAbout.Controls.Add(this.lblVersion);
			this.tabAbout.Controls.Add(this.lblProductName);
			this.tabAbout.Location = new Point(4, 22);
			this.tabAbout.Name = "tabAbout";
			this.tabAbout.Size = new Size(258, 354);
			this.tabAbout.TabIndex = 3;
			this.tabAbout.Text = "About";
			this.tabAbout.UseVisualStyleBackColor = true;
			// 
			// lblAboutTitle
			// 
			this.lblAboutTitle.AutoSize = true;
			this.lblAboutTitle.Font = new Font("SimSun", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.lblAboutTitle.Location = new Point(73, 55);
			this.lblAboutTitle.Name = "lblAboutTitle";
			this.lblAboutTitle.Size = new Size(109, 29);
			this.lblAboutTitle.TabIndex = 14;
			this.lblAboutTitle.Text = "Serial Port";
			// 
			// lnkWebsite
			// 
			this.lnkWebsite.AutoSize = true;
			this.lnkWebsite.Location = new Point(66, 259);
			this.lnkWebsite.Name = "lnkWebsite";
			this.lnkWebsite.Size = new Size(125, 12);
			this.lnkWebsite.TabIndex = 13;
			this.lnkWebsite.TabStop = true;
			this.lnkWebsite.Text = "Project website";
			this.lnkWebsite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkWebsite_LinkClicked);
			// 
			// lblAboutInfo
			// 
			this.lblAboutInfo.AutoSize = true;
			this.lblAboutInfo.Location = new Point(58, 231);
			this.lblAboutInfo.Name = "lblAboutInfo";
			this.lblAboutInfo.Size = new Size(149, 12);
			this.lblAboutInfo.TabIndex = 12;
			this.lblAboutInfo.Text = "Serial port test control";
			// 
			// lblVersion
			// 
			this.lblVersion.AutoSize = true;
			this.lblVersion.Location = new Point(108, 152);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(95, 12);
			this.lblVersion.TabIndex = 11;
			this.lblVersion.Text = "V1.0.0.0";
			// 
			// lblProductName
			// 
			this.lblProductName.AutoSize = true;
			this.lblProductName.Font = new Font("SimSun", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
			this.lblProductName.Location = new Point(85, 121);
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.Size = new Size(154, 24);
			this.lblProductName.TabIndex = 10;
			this.lblProductName.Text = "vmSerialPort";
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new ToolStripItem[] { this.lblStatus });
			this.statusStrip.Location = new Point(0, 381);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new Size(264, 22);
			this.statusStrip.TabIndex = 24;
			this.statusStrip.Text = "statusStrip";
			// 
			// lblStatus
			// 
			this.lblStatus.ForeColor = Color.Red;
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new Size(32, 17);
			this.lblStatus.Text = "Ready";
			// 
			// picLogo
			// 
			this.picLogo.Image = ((Image)(resources.GetObject("picLogo.Image")));
			this.picLogo.ImeMode = ImeMode.NoControl;
			this.picLogo.Location = new Point(16, 121);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new Size(63, 44);
			this.picLogo.SizeMode = PictureBoxSizeMode.AutoSize;
			this.picLogo.TabIndex = 16;
			this.picLogo.TabStop = false;
			// 
			// vmSerialPort
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.tabControl);
			this.Name = "vmSerialPort";
			this.Size = new Size(264, 403);
			this.Load += new EventHandler(this.vmSerialPort_Load);
			this.Paint += new PaintEventHandler(this.vmSerialPort_Paint);
			this.MouseClick += new MouseEventHandler(this.vmSerialPort_MouseClick);
			this.MouseMove += new MouseEventHandler(this.vmSerialPort_MouseMove);
			this.Resize += new EventHandler(this.vmSerialPort_Resize);
			this.tabControl.ResumeLayout(false);
			this.tabSettings.ResumeLayout(false);
			this.grpLog.ResumeLayout(false);
			this.grpLog.PerformLayout();
			this.grpPackageFormat.ResumeLayout(false);
			this.grpPackageFormat.PerformLayout();
			this.grpConnection.ResumeLayout(false);
			this.grpConnection.PerformLayout();
			this.tabTest.ResumeLayout(false);
			this.tabTest.PerformLayout();
			((ISupportInitialize)(this.picStatusLamp)).EndInit();
			this.tabLog.ResumeLayout(false);
			this.tabAbout.ResumeLayout(false);
			this.tabAbout.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			((ISupportInitialize)(this.picLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
