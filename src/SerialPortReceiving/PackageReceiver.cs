/*
 * Buffers incoming serial bytes and cuts them into packages, either between a header and the last
 * tailer, or after a quiet interval. ReceiveFrame appends each read, stops the one-shot timer,
 * extracts a frame when both markers are present, and re-arms the timer while bytes stay buffered.
 * When the timer elapses, checkPackageTimerCallback turns the leftover bytes into one package and
 * passes it to the port's ShowRecvData. Both paths lock the byte buffer because the timer fires on
 * another thread. Finished packages wait in a FIFO list read by PackageCount and DequeuePackage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;

using OBDAFEN.SerialPort;
using System.IO.Ports;

namespace SerialPortReceiving
{
    internal class PackageReceiver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PackageReceiver(vmSerialPort port, string portName)
        {
            // m_recvDatas holds finished packages oldest first, and m_RecvContents holds bytes not
            // yet framed.
            m_recvDatas = new List<byte[]>(10);
            m_RecvContents = new List<byte>(1000);

            m_port = port;
            m_portName = portName;
            ConfigureTimer(m_port.PackageInterval);
        }

        List<byte[]> m_recvDatas;
        List<byte> m_RecvContents;
        Timer m_checkPackageTimer;
        vmSerialPort m_port;
        string m_portName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfigureTimer(int interval)
        {
            m_checkPackageTimer = new Timer(interval);
            m_checkPackageTimer.Elapsed += checkPackageTimerCallback;
            m_checkPackageTimer.Enabled = true;
            // With AutoReset off, Elapsed fires once per Start. This is why the timer acts as a
            // quiet-interval detector that ReceiveFrame re-arms.
            m_checkPackageTimer.AutoReset = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkPackageTimerCallback(Object sender, ElapsedEventArgs e)
        {
            lock (m_RecvContents)
            {
                // An empty buffer means every byte was already framed, so nothing is flushed or
                // shown.
                if (m_RecvContents.Count == 0) return;

                byte[] data = m_RecvContents.ToArray();
                m_recvDatas.Add(data);

                if (m_port != null) m_port.ShowRecvData(m_portName, data);
                // The buffer is cleared only after the copy is queued and shown, all under the
                // lock.
                m_RecvContents.Clear();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            m_recvDatas.Clear();
            m_RecvContents.Clear();
            // Once stopped, the timer restarts only when a later ReceiveFrame call arms it.
            m_checkPackageTimer.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 PackageCount()
        {
            return m_recvDatas.Count;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] DequeuePackage()
        {
            // An empty queue throws ArgumentOutOfRangeException, so check PackageCount first.
            byte[] package = m_recvDatas[0];
            m_recvDatas.RemoveAt(0);
            return package;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnqueuePackage(byte[] package)
        {
            m_recvDatas.Add(package);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReceiveFrame(byte[] data, ref byte[] header, ref byte[] tailer)
        {
            lock (m_RecvContents)
            {
                // Stopping on every arrival restarts the quiet interval, so a flush happens only
                // after PackageInterval with no new data.
                m_checkPackageTimer.Stop();

                // Cache the received contents
                m_RecvContents.AddRange(data);

                // Head
                Int32 headPos = IndexOfHeader(header);
                if (headPos < 0)
                {
                    // With no header, the buffered bytes are dropped but the last header.Length - 1,
                    // which may be the start of a header split across two reads.
                    m_RecvContents.RemoveRange(0, m_RecvContents.Count - Math.Min(m_RecvContents.Count, header.Length - 1));
                    return null;    // No Head
                }


                // Tail
                Int32 tailPos = LastIndexOfTailer(tailer);
                if (tailPos < 0)
                {
                    // Wait until the next arrival data
                    m_checkPackageTimer.Start();
                    return null;
                }

                if (tailPos <= headPos)
                {
                    // Drops bytes before the header but keeps the header, so a later tailer can
                    // still close the frame, or the quiet interval as when no tailer has come.
                    m_RecvContents.RemoveRange(0, headPos);
                    m_checkPackageTimer.Start();
                    return null;
                }

                // Get the effective contents
                Int32 contentPos = headPos + header.Length;
                byte[] content = m_RecvContents.GetRange(contentPos, tailPos  - contentPos).ToArray();
                m_recvDatas.Add(content);
                // Everything through the tailer is dropped, including any bytes before the header.
                m_RecvContents.RemoveRange(0, tailPos + tailer.Length);

                // Leftover bytes re-arm the timer, so they are flushed if no tailer follows within
                // the interval.
                if (m_RecvContents.Count > 0)
                    m_checkPackageTimer.Start();
                else
                    m_checkPackageTimer.Stop();

                return content;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 IndexOfHeader(byte[] header)
        {
            if (header.Length == 0) return 0;

            bool flag = false;
            // The bound keeps each window inside the buffer; a buffer shorter than the header runs
            // no iterations.
            for (int i = 0; i < m_RecvContents.Count - header.Length + 1; i++)
            {
                flag = true;
                for (int x = 0, y = i; x < header.Length; x++, y++)
                {
                    if (m_RecvContents[y] != header[x])
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag) return i;
            }

            return -1;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 LastIndexOfTailer(byte[] tailer)
        {
            // An empty tailer is never found, so frames then end only through the timer flush.
            if (tailer.Length == 0) return -1;

            bool flag = false;
            // Scanning starts at the last full window and moves backward, so the first match is
            // the last occurrence.
            for (int i = m_RecvContents.Count - tailer.Length; i >= 0; i--)
            {
                flag = true;
                for (int x = 0, y = i; x < tailer.Length; x++, y++)
                {
                    if (m_RecvContents[y] != tailer[x])
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag) return i;
            }

            return -1;
        }
    }
}
