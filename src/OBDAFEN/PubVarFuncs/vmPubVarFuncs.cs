/*
 * Gathers shared helpers that convert between decimal, hex and ASCII text, search byte arrays,
 * ping a host, list host addresses, extract embedded resources and detect design mode. It also
 * decides whether the software may run, by trying the activation flag first, then a USB hardware
 * key, then a 30-day trial counted from the license creation time. The hardware-key path runs in a
 * fixed order: InitUsbDog logs in and reads the reference data, CheckUsbDog compares against it,
 * and CloseUsbDog logs out, with static fields carrying the handles and data between them. User
 * entries live in a static dictionary that LoadParams fills from XML and SaveParams writes back in
 * the same Configs/Users layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using OBDAFEN.ActivationControls;

namespace OBDAFEN.PubVarFuncs
{
    /// <summary>
    /// Static helpers shared across the application; all state is held in static fields, so every
    /// caller sees the same users and hardware-key data.
    /// </summary>
    public static class vmPubVarFuncs
    {
        /// <summary>
        /// Maps each user element name to its text; LoadParams merges into it and SaveParams writes
        /// all of it out.
        /// </summary>
        public static Dictionary<string, string> dctUsers = new Dictionary<string, string>();
        public static string[] strUserLevels;

        /// <summary>
        /// 將字串轉為16進位
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string StringValuesToHexString(string s)
        {
            // Each comma-separated item that parses as an int becomes uppercase hex and is cut to
            // its first four digits, so -1 gives "FFFFFFFF" and then "FFFF". Items that do not
            // parse are copied unchanged, and results are joined by single spaces, e.g.
            // "10,abc,255" gives "A abc FF".
            if (s.Length == 0)
                return "";

            string ts = "";
            string tmp;
            int cnt;
            string[] items = s.Split(',');
            foreach (string item in items)
            {
                if (int.TryParse(item, out cnt))
                {
                    tmp = Convert.ToString(cnt, 16).ToUpper();
                    
                    if (tmp.Length > 4)
                        tmp = tmp.Substring(0, 4);
                    ts += " " + tmp;
                }
                else
                    ts += " " + item;
            }

            // Every item adds a leading space, so dropping the first character leaves the items
            // separated by single spaces.
            return ts.Length > 0 ? ts.Substring(1) : ts;
        }

        /// <summary>
        /// 將16進位轉為字串
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string HexStringValuesToString(string s)
        {
            // Parses comma-separated hex items into space-separated decimals, e.g. "1A,FF" gives
            // "26 255"; the first item that is not valid hex stops the loop, and the text built so
            // far is returned.
            if (s.Length == 0)
                return "";

            string ts = "";

            try
            {
                string[] items = s.Split(',');
                foreach (string item in items)
                {
                    ts += " " + Convert.ToInt32(item, 16).ToString();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(s + " : " + e.Message);
            }
            return ts.Length > 0 ? ts.Substring(1) : ts;
        }
        /// <summary>
        /// 十六進位字串轉二進位字串，ex : 6B 6C 6D 6E 6F 70 => klmnop
        /// </summary>
        /// <param name="hs"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string HexStringToString(this string hs)
        {
            // All tokens must be exactly two hex digits or the whole result is ""; decoding as
            // ASCII maps bytes above 0x7F to '?'.
            string[] buf = hs.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
            byte[] bytes = new byte[buf.Length];
            for (int i = 0; i < buf.Length; i++)
            {
                if (!Regex.IsMatch(buf[i], "^[A-Fa-f0-9]{2}$"))
                    return ""; //回傳無效格式
                bytes[i] = Convert.ToByte(buf[i], 16);
            }
            return Encoding.ASCII.GetString(bytes);
        }
        
        //"ABC"'s hex string is \x41\x42\x43
        /// <summary>
        /// 字元轉16進位，ex: klmnop => 6B 6C 6D 6E 6F 70 (uppercase)
        /// </summary>
        /// <param name="s"></param>
        /// <param name="bUseSpace"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string StringToHexString(this string s, bool bUseSpace)
        {
            // ASCII encoding turns each non-ASCII character into '?' (0x3F) before the bytes are
            // formatted.
            if (s.Length == 0)
                return "";

            byte[] buf = Encoding.ASCII.GetBytes(s);
            return BytesToHexString(buf, bUseSpace);
        }

        /// <summary>
        /// 字元陣列轉16進位，ex: klmnop => 6B 6C 6D 6E 6F 70 (uppercase)
        /// </summary>
        /// <param name="b"></param>
        /// <param name="bUseSpace"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BytesToHexString(this byte[] b, bool bUseSpace)
        {
            // Each byte becomes two uppercase hex digits, e.g. {0x0A, 0xFF} gives "0A FF" with
            // spaces or "0AFF" without.
            if (b.Length == 0)
                return "";

            string s = "";
            if (bUseSpace)
            {
                for (int i = 0; i < b.Length; i++)
                    s += " " + b[i].ToString("X2");
                return s.Length == 0 ? "" : s.Substring(1);
            }
            else
            {
                for (int i = 0; i < b.Length; i++)
                    s += b[i].ToString("X2");
                return s;
            }
        }

        //transfer to interger first.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Int16ToHexString(string val)
        {
            // X4 sets only a minimum width: 10 gives "000A", 70000 gives "11170", and -1 gives
            // "FFFFFFFF"; an item that fails to parse becomes "XXXX".
            string[] temp = val.Split(',');
            if (temp.Length == 0)
                return "";

            string s = "";

            for (int i = 0; i < temp.Length; i++)
            {
                int iTmp = 0;
                if(Int32.TryParse(temp[i],out iTmp))
                    s += " " + iTmp.ToString("X4");
                else
                    s += " XXXX";
            }

            return s == "" ? "" : s.Substring(1);
        }

        //transfer to interger first.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Int32ToHexString(string val)
        {
            // Same as Int16ToHexString but padded to eight digits, so 10 gives "0000000A"; an item
            // that fails to parse still becomes the four-character "XXXX".
            string[] temp = val.Split(',');
            if (temp.Length == 0)
                return "";

            string s = "";

            for (int i = 0; i < temp.Length; i++)
            {
                int iTmp = 0;
                if (Int32.TryParse(temp[i], out iTmp))
                    s += " " + iTmp.ToString("X8");
                else
                    s += " XXXX";
            }
            return s == "" ? "" : s.Substring(1);
        }
        
        /// <summary>
        /// Ping, result is True or False，time is set.
        /// </summary>
        /// <param name="ipAddr"></param>
        /// <param name="usedTime"></param>
        /// <returns>True or False</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNetGood(string ipAddr, out int usedTime)
        {
            // usedTime stays 0 when the address fails to parse or the send throws, and the method
            // then returns false; the Ping is disposed on every path.
            Ping testPing = new Ping();
            usedTime = 0;
            try
            {
                IPAddress ar = IPAddress.Parse(ipAddr);
                DateTime dt = DateTime.Now;
                // Waits up to 1000 ms; usedTime is wall-clock time around the whole call, so a
                // timeout reports about 1000 even though the status is not Success.
                PingReply pr = testPing.Send(ar, 1000);
                usedTime = (int)(DateTime.Now - dt).TotalMilliseconds;
                return pr.Status == IPStatus.Success;
            }
            catch { }
            finally { testPing.Dispose(); }

            return false;
        }

        /// <summary>
        /// 單一byte陣列尋找另一byte陣列比對
        /// </summary>
        /// <param name="data"></param>
        /// <param name="seg"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int IndexOf(byte[] data, byte[] seg)
        {
            // Naive scan that returns the first match start, e.g. data {1,2,3,2,3} with seg {2,3}
            // gives 1; an empty seg matches at 0, and a seg longer than data skips the loop and
            // gives -1.
            if (seg.Length == 0)
                return 0;

            bool bFind = false;
            for (int i = 0; i < data.Length - seg.Length + 1; i++)
            {
                bFind = true;
                for (int j = 0, k = i; j < seg.Length; j++, k++)
                {
                    if (data[k] != seg[j])
                    {
                        bFind = false;
                        break;
                    }
                }
                if (bFind)
                    return i;
            }
            return -1;
        }

        /////////////////////////////////////////////
        //USB 硬體保護
        //款式 : NT158000-U153 商業型 可程式化保護硬碟-167s
        /////////////////////////////////////////////
        
        private static long[] lDeviceHandles = new long[8];
        /// <summary>
        /// The device lookup replaces lDeviceHandles through its out parameter, and only the first
        /// handle is used afterwards.
        /// </summary>
        private static long lDeviceCount = 0;
        /// <summary>
        /// Size of the reference buffer read from device file 0 and kept in bLicenseData for
        /// CheckUsbDog.
        /// </summary>
        private static int nFileSize = 40;
        private static byte[] bLicenseData;
        /// <summary>
        /// Set only when InitUsbDog completes; it is never reset, so later CheckUsbDog calls stay
        /// on the device branch.
        /// </summary>
        private static bool fUsbLock = false; //true : FileCheck , false : TimeCheck
        private static string strDevicePassword = "R9deTF6OgCFqSjfbMA";

        /// <summary>
        /// 執行序初始化硬體
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool InitUsbDog()
        {
            // Each step must return 0 or the method stops with false and leaves fUsbLock false:
            // find, log in, light the LED, read file 0, decrypt it. On success the device stays
            // logged in until CloseUsbDog.
            long n = 0;
            //Find device
            n = NT.Net.App.NT158App.NT158Find(strDevicePassword, out lDeviceHandles, ref lDeviceCount);
            if (n != 0)
                return false;

            //Login
            long lDefaultUid = -1919924560;
            long lDefaultKey = 849454262;
            long lDefaultPK1 = -1859790709;
            long lDefaultPK2 = -420295296;

            n = NT.Net.App.NT158App.NT158Login(lDeviceHandles[0], lDefaultUid, lDefaultKey, lDefaultPK1, lDefaultPK2);
            if (n != 0)
                return false;

            //Led
            NT.Net.App.NT158App.NT158Led(lDeviceHandles[0], 1);

            //Read file

            bLicenseData = new byte[nFileSize];
            n = NT.Net.App.NT158App.NT158ReadFile(lDeviceHandles[0], 0, 0, bLicenseData);
            if (n != 0)
                return false;

            n = NT.Net.App.NT158App.NT158TriDesDecrypt(lDeviceHandles[0], bLicenseData);
            if (n != 0)
                return false;


            fUsbLock = true;

            return true;
        }

        /// <summary>
        /// 執行序比對硬體
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool CheckUsbDog()
        {
            // Without a completed init, the check falls back to allowing use for 90 days after the
            // executing assembly's last write time. Within this class it is only called after
            // InitUsbDog returned true.
            if (!fUsbLock)
            {//to check time
                DateTime dtNow = File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location);
                if ((DateTime.Now - dtNow).TotalDays > 90) //超過使用日期
                    return false;
                else
                    return true;
            }

            //to check expired date based on USB
            long lRet = 0;
            long nBufferSize = 40;
            byte[] bBuffer = new byte[nBufferSize];

            //read file
            lRet = NT.Net.App.NT158App.NT158ReadFile(lDeviceHandles[0], 1, 0, bBuffer);
            if (lRet != 0)
                return false;

            lRet = NT.Net.App.NT158App.NT158TriDesDecrypt(lDeviceHandles[0], bBuffer);
            // The decrypted record must begin with 'V', or the check fails before any text is
            // compared.
            if (lRet != 0 || bBuffer[0] != 'V')
                return false;

            string strWriteEDate = System.Text.Encoding.ASCII.GetString(bLicenseData, 0, bLicenseData.Length).Trim();
            string strEDate = System.Text.Encoding.ASCII.GetString(bBuffer);
            // Passes when the trimmed text of file 0 appears anywhere in the text of file 1, e.g.
            // a reference "ABC" matches a record "V...ABC...".
            if (strEDate.IndexOf(strWriteEDate) < 0)
                return false;

            return true;
        }
        
        /// <summary>
        /// 關閉USB
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CloseUsbDog()
        {
            // A zero first handle is treated as no device, so nothing is switched off or logged
            // out; otherwise the LED is turned off before logout.
            if (lDeviceHandles[0] != 0)
            {
                NT.Net.App.NT158App.NT158Led(lDeviceHandles[0], 0);
                NT.Net.App.NT158App.NT158Logout(lDeviceHandles[0]);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dayleft">trial days left</param>
        /// <returns>
        /// retrun state
        /// -1： invalid
        ///  0：USB hardware lock valid
        ///  1：license file valid within 30 days
        ///  2：license valid
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int IsLegalSoftware(out int dayleft)
        {
            // Activation takes priority and gives 2. Otherwise the hardware key gives 0 or -1, and
            // if a license object exists its trial result then replaces that value.
            int ret = -1;
            dayleft = 0;

            if (!OBDAFEN.ActivationControls.vmLicenseVerification.IsValid)
            {
                if (InitUsbDog())
                {
                    if (CheckUsbDog())
                        ret = 0;
                    else
                        ret = -1;
                    CloseUsbDog();
                }
                if (OBDAFEN.ActivationControls.vmLicenseVerification.License != null)
                {
                    DateTime dtStart = ((OBDAFEN.QLicense.LicenseEntity)OBDAFEN.ActivationControls.vmLicenseVerification.License).CreateDateTime;
                    // Days counts only whole elapsed days: a license created 12 days and some
                    // hours ago gives dayleft 18 and ret 1, while one created 30 or more days ago
                    // gives 0 or less and ret -1.
                    dayleft = 30 - (DateTime.Now - dtStart).Days;
                    if (dayleft <= 0)
                    {
                        ret = -1;//invalid 30 days
                    }
                    else
                    {
                        ret = 1;
                    }
                }
            }
            else
            {
                ret = 2;
            }
            return ret;
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <returns>GetHostName from PC</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHostName()
        {
            return Dns.GetHostName();
        }

        /// <summary>
        /// static strings
        /// </summary>
        /// <returns>get local IP</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] GetLocalIP()
        {
            List<string> temp = new List<string>();
            // "ALL" is always the first entry, ahead of the host's addresses.
            temp.Add("ALL");

            string hostName = Dns.GetHostName();
            IPHostEntry ipEntry = Dns.GetHostEntry(hostName);

            foreach (IPAddress address in ipEntry.AddressList)
            {
                // Only IPv6 entries are skipped; every other address family returned by DNS is
                // added.
                if (address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    //IPv6
                    continue;
                }

                temp.Add(address.ToString());
            }

            return temp.ToArray();
        }

        /// <summary>
        /// 把 dll 從 resource 裡面解出來
        /// 如果 dll 檔不存在，則Call dll 時會拚命 T 出來
        /// </summary>
        /// <param name="srcfile">not used</param>
        /// <param name="resourceName">It start with app name in your project.</param>
        /// <param name="dstfile"></param>
        /// <param name="overwrite"></param>
        /// <returns>bool bRet</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool ExtractNativeFile(string srcfile, string resourceName, string dstfile, bool overwrite)
        {
            // An existing file counts as success when overwrite is false, even if its contents
            // differ from the resource.
            if (!overwrite && File.Exists(dstfile))
                return true;

            string[] rNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            byte[] rByte = null;
            for (int i = 0; i < rNames.Length; i++)
            {
                // The resource name must match exactly, including its namespace prefix; if no name
                // matches, rByte stays null and the method returns false.
                if (rNames[i] == resourceName)
                {
                    using (Stream rStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(rNames[i]))
                    {
                        rByte = new byte[rStream.Length];
                        rStream.Read(rByte, 0, rByte.Length);
                    }
                }
            }
            if (rByte == null)
                return false;

            try
            {
                // FileMode.Create truncates any existing file. Only IOException is caught, so
                // other failures such as access denial propagate to the caller.
                using (FileStream fs = new FileStream(dstfile, FileMode.Create))
                {
                    fs.Write(rByte, 0, rByte.Length);
                    fs.Flush();
                }
            }
            catch (IOException e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            int count = 0;
            // Polls up to 20 times, sleeping 100 ms after each miss (about 2 s in total), until
            // the file exists with the resource's length; it returns false if that never happens.
            while (count < 20)
            {
                try
                {
                    if (File.Exists(dstfile) && new FileInfo(dstfile).Length == rByte.Length)
                    {
                        return true;
                    }
                    Thread.Sleep(100);
                }
                catch (IOException)
                {
                    Thread.Sleep(10);
                }
                count++;
            }

            return false;
        }

        
        /// <summary>
        /// DesignMode
        /// </summary>
        /// <param name="control"></param>
        /// <returns>bool bRet</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDesignerHosted(Control control)
        {
            // Checks the usage mode first because a control's Site is not yet set while its
            // constructor runs in the designer.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return true;

            // Walks up the parent chain because a child control's own DesignMode can be false
            // while its container is the one being designed.
            for (Control ctrl = control; ctrl != null; ctrl = ctrl.Parent)
            {
                if (ctrl.Site != null && ctrl.Site.DesignMode)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// load users from XML file
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LoadParams(string path)
        {
            // Only direct child elements of the root named Users are read; each child element's
            // name becomes a key and its text becomes the value.
            if (!File.Exists(path))
                return false;

            try
            {
                XElement root = XElement.Load(path);
                var users = from element in root.Elements("Users") select element;

                foreach (var xEle in users)
                {
                    foreach (var user in xEle.Elements())
                    {
                        // The first value seen for a name wins, and entries loaded earlier are
                        // kept, because the dictionary is never cleared.
                        if (!dctUsers.ContainsKey(user.Name.LocalName))
                            dctUsers.Add(user.Name.LocalName, user.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Entries added before the exception stay in dctUsers.
                return false;
            }

            return true;
        }

        /// <summary>
        /// save users to XML file
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SaveParams(string path)
        {
            // Writes the same Configs/Users layout that LoadParams reads; a null encoding makes
            // the writer use UTF-8. Exceptions are not caught, and the method returns true
            // whenever it reaches the end.
            XmlTextWriter textWriter = new XmlTextWriter(path, null);

            // 檔案縮排格式 
            textWriter.Formatting = Formatting.Indented;

            // 開始寫入 
            textWriter.WriteStartDocument(false);

            // 寫入元素
            textWriter.WriteStartElement("Configs");

            // 寫入元素
            textWriter.WriteStartElement("Users");
            // Each dictionary key is used as an element name, with its value as the element text.
            foreach (var user in dctUsers)
            {
                textWriter.WriteElementString(user.Key, user.Value);
            }

            textWriter.WriteEndElement();
            textWriter.WriteEndElement();
            
            // 將 XML 寫入檔案並且關閉 XmlTextWriter 
            textWriter.Flush();
            textWriter.Close();
            return true;
        }
        
    }//end public class vmPubVarFuncs


    /// <summary>
    /// Carries one TCP/IP notification: its kind, plus an optional payload and exception, both null
    /// by default. The properties are set only through the constructor.
    /// </summary>
    public class vmTcpIpNotifyEventArgs : EventArgs
    {
        public enum MsgType { RecvData, SentData, Error, Except }
        public MsgType Msg { get; private set; }
        public object Data { get; private set; }
        public Exception Ex { get; private set; }
        public vmTcpIpNotifyEventArgs(MsgType Msg, object data = null, Exception e = null)
        {
            this.Msg = Msg;
            Data = data;
            Ex = e;
        }
    }
}
