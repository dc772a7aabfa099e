/*
 * Wraps one SerialPort. The receive handler reads whatever bytes are waiting and raises
 * DataReceived with them unchanged. It then appends them to a shared buffer and cuts out complete
 * Modbus 0x03 and 0x06 response frames, which go out through FrameReceived. Writes are serialised
 * with a lock. Loss of the port is detected from I/O exceptions and from a one-second watchdog
 * that checks the port is still open and still listed by the system. _disconnectSignaled ensures
 * the close, buffer clear, AbnormalDisconnected and PortStatusChanged steps happen only once per
 * opened session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace FENDARIA
{
    public class SerialManager
    {
        public SerialPort Port { get; private set; }
        public event Action<byte[]> DataReceived;      // 原始数据（可选，用于日志等）
        public event Action<byte[]> FrameReceived;    // 完整的有效Modbus响应帧 — 插件只订阅这个
        public event Action<string> AbnormalDisconnected;

        private readonly object _writeLock = new();

        // 串口数据是连续字节流；这里集中缓存、拆帧和限长，避免以后分散重复处理。
        private const int MAX_RECEIVE_BUFFER = 4096;
        private readonly object _receiveLock = new object();
        private readonly List<byte> _receiveBuffer = new List<byte>();
        /// <summary>
        /// 0 while an opened port is being watched; 1 while closed, while reopening, or after a
        /// loss was reported. It is swapped atomically so only the first reporter proceeds.
        /// </summary>
        private int _disconnectSignaled;
        /// <summary>
        /// Created stopped; Open starts it with a 1000 ms period and every close path stops it.
        /// </summary>
        private readonly System.Threading.Timer? _portWatchdog;
        /// <summary>
        /// Mono's SerialPort never raises DataReceived, so there a reader thread per opened port
        /// polls BytesToRead instead; each Open and Close starts a new session and ends the old
        /// reader.
        /// </summary>
        private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;
        private int _readerSession;

        public event Action<bool> PortStatusChanged;

        public SerialManager()
        {
            Port = new SerialPort();
            Port.DataReceived += OnDataReceived;
            _portWatchdog = new System.Threading.Timer(CheckPortExists, null, Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on the SerialPort's secondary event thread. Subscribers are called outside
        /// _receiveLock, so a slow handler cannot hold up buffering.
        /// </summary>
        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            byte[] buffer;

            try
            {
                int byteCount = Port.BytesToRead;
                if (byteCount < 1)
                    return;

                buffer = new byte[byteCount];
                Array.Resize(ref buffer, Port.Read(buffer, 0, byteCount));
            }
            catch (Exception ex) when (IsSerialDisconnectException(ex))
            {
                NotifyAbnormalDisconnect("接收数据失败：" + ex.Message);
                return;
            }

            Dispatch(DataReceived, buffer, "串口接收处理异常：");

            List<byte[]> completeFrames;
            lock (_receiveLock)
            {
                _receiveBuffer.AddRange(buffer);
                // Frames are cut out first; if more than 4096 unmatched bytes still remain
                // afterwards, the whole remainder is discarded, including any partial frame.
                completeFrames = ExtractFrames();

                // 只保留未完成的有限尾部，避免设备异常持续输出时缓存无限增长。
                if (_receiveBuffer.Count > MAX_RECEIVE_BUFFER)
                    _receiveBuffer.Clear();
            }

            foreach (byte[] frame in completeFrames)
                Dispatch(FrameReceived, frame, "Modbus 帧处理异常：");
        }
        /// <summary>
        /// Scans from the start of the buffer, where byte 1 fixes the length: for 0x03 it is the
        /// byte count plus 5 (count 6 gives 11 bytes), and for 0x06 it is 8. Unknown functions,
        /// impossible lengths and candidates the parser rejects each drop one leading byte, and the
        /// scan resyncs at the next offset. It stops when too few bytes remain, leaving them for
        /// the next read.
        /// </summary>
        private List<byte[]> ExtractFrames()
        {
            var frames = new List<byte[]>();

            while (true)
            {
                if (_receiveBuffer.Count < 2)
                    break;

                byte function = _receiveBuffer[1];
                int frameLength;

                if (function == 0x03)
                {
                    if (_receiveBuffer.Count < 3)
                        break;
                    frameLength = _receiveBuffer[2] + 5;
                }
                else if (function == 0x06)
                {
                    frameLength = 8;
                }
                else
                {
                    _receiveBuffer.RemoveAt(0);
                    continue;
                }

                // 设备地址本身可能是合法数据字节；进一步用 CRC 帮助判断是否取到完整帧。
                if (frameLength < 5 || frameLength > 256)
                {
                    // A 0x03 byte count above 251 gives more than 256 bytes and is treated as
                    // misalignment.
                    _receiveBuffer.RemoveAt(0);
                    continue;
                }

                if (_receiveBuffer.Count < frameLength)
                    break;

                byte[] candidate = _receiveBuffer.GetRange(0, frameLength).ToArray();
                if (ModbusResponseParser.TryParseResponse(candidate, out _, out _))
                {
                    _receiveBuffer.RemoveRange(0, frameLength);
                    frames.Add(candidate);
                }
                else
                {
                    _receiveBuffer.RemoveAt(0);
                }
            }

            return frames;
        }

        /// <summary>
        /// Logs each subscriber's exception separately, so one failing handler does not stop the
        /// rest or the receive path.
        /// </summary>
        private void Dispatch(Action<byte[]>? handlers, byte[] data, string errorPrefix)
        {
            if (handlers == null)
                return;

            foreach (Action<byte[]> subscriber in handlers.GetInvocationList())
            {
                try
                {
                    subscriber(data);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"{errorPrefix}{ex}");
                }
            }
        }

        private void ClearReceiveBuffer()
        {
            lock (_receiveLock)
                _receiveBuffer.Clear();
        }

        /// <summary>
        /// Serialises writes from the poll task and UI callers. A closed port raises
        /// InvalidOperationException here, which, like I/O failures, reports a disconnect before
        /// being rethrown to the caller.
        /// </summary>
        public void Write(byte[] data)
        {
            lock (_writeLock)
            {
                try
                {
                    if (!Port.IsOpen)
                        throw new InvalidOperationException("串口未打开");

                    Port.Write(data, 0, data.Length);
                }
                catch (Exception ex) when (IsSerialDisconnectException(ex))
                {
                    NotifyAbnormalDisconnect("写入数据失败：" + ex.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// The flag is held at 1 and the watchdog stopped while a current port is closed and
        /// reopened, so that close is not reported as a loss. If Port.Open throws, the flag stays
        /// 1, the watchdog stays off and no status event is raised.
        /// </summary>
        public void Open(string portName, int baudRate)
        {
            Interlocked.Exchange(ref _disconnectSignaled, 1);
            int session = Interlocked.Increment(ref _readerSession);
            _portWatchdog?.Change(Timeout.Infinite, Timeout.Infinite);
            ClearReceiveBuffer();

            if (Port.IsOpen)
                Port.Close();

            Port.PortName = portName;
            Port.BaudRate = baudRate;
            Port.Open();

            Interlocked.Exchange(ref _disconnectSignaled, 0);
            _portWatchdog?.Change(1000, 1000);
            if (IsMono)
                StartMonoReader(session);
            DispatchPortStatus(true);
        }

        private void StartMonoReader(int session)
        {
            var reader = new Thread(() =>
            {
                while (Volatile.Read(ref _readerSession) == session && Port.IsOpen)
                {
                    try
                    {
                        if (Port.BytesToRead > 0)
                        {
                            OnDataReceived(Port, null);
                            continue;
                        }
                    }
                    catch (Exception ex) when (IsSerialDisconnectException(ex))
                    {
                        if (Volatile.Read(ref _readerSession) == session)
                            NotifyAbnormalDisconnect("接收数据失败：" + ex.Message);
                        return;
                    }
                    Thread.Sleep(10);
                }
            })
            { IsBackground = true, Name = "SerialReader" };
            reader.Start();
        }
        /// <summary>
        /// A deliberate close raises PortStatusChanged(false) only if the port was actually open,
        /// and never raises AbnormalDisconnected.
        /// </summary>
        public void Close()
        {
            Interlocked.Exchange(ref _disconnectSignaled, 1);
            Interlocked.Increment(ref _readerSession);
            _portWatchdog?.Change(Timeout.Infinite, Timeout.Infinite);

            if (Port.IsOpen)
            {
                Port.Close();
                ClearReceiveBuffer();
                DispatchPortStatus(false);
            }
        }

        private static bool IsSerialDisconnectException(Exception ex)
        {
            return ex is IOException
                || ex is UnauthorizedAccessException
                || ex is InvalidOperationException;
        }

        /// <summary>
        /// The first caller after Open wins the exchange, and later calls return at once. Close
        /// errors are only logged, so the status and disconnect events still go out.
        /// </summary>
        private void NotifyAbnormalDisconnect(string reason)
        {
            if (Interlocked.Exchange(ref _disconnectSignaled, 1) != 0)
                return;

            _portWatchdog?.Change(Timeout.Infinite, Timeout.Infinite);

            try
            {
                if (Port.IsOpen)
                    Port.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"关闭异常串口失败：{ex.Message}");
            }

            ClearReceiveBuffer();
            DispatchPortStatus(false);

            var handler = AbnormalDisconnected;
            if (handler == null)
                return;

            foreach (Action<string> subscriber in handler.GetInvocationList())
            {
                try
                {
                    subscriber(reason);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"串口断开通知处理异常：{ex}");
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread each second. A port that is closed or no longer listed by
        /// GetPortNames (compared ignoring case) counts as lost; unrelated exceptions are logged
        /// without reporting a loss.
        /// </summary>
        private void CheckPortExists(object? state)
        {
            if (Volatile.Read(ref _disconnectSignaled) != 0)
                return;

            try
            {
                if (!Port.IsOpen)
                {
                    NotifyAbnormalDisconnect("串口端口已关闭");
                    return;
                }

                string portName = Port.PortName;
                if (string.IsNullOrWhiteSpace(portName))
                    return;

                bool exists = SerialPort.GetPortNames()
                    .Any(name => string.Equals(name, portName, StringComparison.OrdinalIgnoreCase));

                if (!exists)
                    NotifyAbnormalDisconnect($"系统串口列表中已不存在 {portName}");
            }
            catch (Exception ex) when (IsSerialDisconnectException(ex))
            {
                NotifyAbnormalDisconnect("检查串口在线状态失败：" + ex.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"检查串口在线状态失败：{ex.Message}");
            }
        }

        private void DispatchPortStatus(bool isOpen)
        {
            var handler = PortStatusChanged;
            if (handler == null)
                return;

            foreach (Action<bool> subscriber in handler.GetInvocationList())
            {
                try
                {
                    subscriber(isOpen);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"串口状态通知处理异常：{ex}");
                }
            }
        }
        public bool IsOpen => Port.IsOpen;
    }
}
