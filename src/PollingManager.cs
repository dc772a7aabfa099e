/*
 * Polls a list of devices over a shared SerialManager on one background task, sending one Modbus
 * read for one device and one command at a time and waiting for a matching reply. Replies arrive
 * on the serial receive thread through OnSerialDataReceived, which sets _lastResponseReceived
 * under _lock; WaitForResponseAsync checks that flag every 20 ms, and each device's isTimeOut is
 * updated from the outcome. SendSettingCommandAsync raises _isSetting, stops the loop, writes one
 * command and waits for a TaskCompletionSource that the receive handler completes when a matching
 * echo or acknowledgement arrives. Polling stays stopped afterwards until StartPolling is called
 * again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace FENDARIA
{
    public class PollingManager : IDisposable
    {
        private readonly SerialManager _serial;
        private readonly List<Device> _devices;

        /// <summary>
        /// Cleared by StopPollingAsync, Dispose and the loop's own exit; while it is false, read
        /// replies no longer count as poll answers.
        /// </summary>
        private volatile bool _running;
        /// <summary>
        /// Set by the receive handler when a frame matches the pending poll and reset by
        /// WaitForResponseAsync when it is consumed; it is also reset before each send so a flag
        /// left from an earlier exchange is not taken as the new answer.
        /// </summary>
        private bool _lastResponseReceived;
        /// <summary>
        /// True for the whole of SendSettingCommandAsync; the loop idles while it is set and
        /// SendData refuses to send.
        /// </summary>
        private volatile bool _isSetting;
        private bool _disposed;

        /// <summary>
        /// Kept between runs, so StartPolling resumes at the device where the last run stopped.
        /// </summary>
        private int _deviceIndex;
        /// <summary>
        /// Advances only after a full pass over all devices, so every device gets the same command
        /// before the next command is used.
        /// </summary>
        private int _commandIndex;
        private Task? _pollingTask;
        private CancellationTokenSource? _cts;
        private TaskCompletionSource<bool>? _settingResponseTcs;
        /// <summary>
        /// Unix milliseconds taken when device 0 is polled and when the pass wraps; their
        /// difference is used to pad each pass to at least 1000 ms.
        /// </summary>
        private long start;
        private long end;

        // 当前轮询请求的地址、返回字节数。
        private byte _pollingAddress;
        private byte _pollingByteCount;
        // 设置命令参数；只在 _isSetting 期间被修改。
        private byte _settingAddress;
        private byte _settingType;
        private byte _settingFunction;
        private byte _settingByteCount;
        private byte[] _settingValue;
        /// <summary>
        /// Raised after every poll attempt, answered or not, with the polled device's Address
        /// rather than its list position.
        /// </summary>
        public event Action<int>? DevicePolled;
        public int CurrentDeviceIndex => _deviceIndex;
        public int CurrentCommandIndex => _commandIndex;
        public bool IsRunning => _running;
        /// <summary>
        /// Guards the poll expectations, the setting fields, _lastResponseReceived and the start
        /// and stop of the loop across the polling task, the serial receive thread and UI callers.
        /// </summary>
        private readonly object _lock = new object();

        public PollingManager(SerialManager serial, List<Device> devices)
        {
            _serial = serial;
            _devices = devices;
            _serial.FrameReceived += OnSerialDataReceived;   // 订阅：自动处理帧拼接和校验
        }

        /// <summary>
        /// Does nothing once disposed or while a loop is still alive; otherwise it starts a fresh
        /// loop with its own CancellationTokenSource.
        /// </summary>
        public void StartPolling()
        {
            CancellationTokenSource cts;

            lock (_lock)
            {
                if (_disposed)
                {
                    return;
                }

                // The IsCompleted check catches a loop that StopPollingAsync has already marked as
                // stopped but that has not yet left its finally block.
                if (_running || (_pollingTask != null && !_pollingTask.IsCompleted))
                {
                    return;
                }

                _running = true;
                _lastResponseReceived = false;
                cts = new CancellationTokenSource();
                _cts = cts;
                _pollingTask = Task.Run(() => PollingLoopAsync(cts), cts.Token);
            }
        }

        /// <summary>
        /// Runs until cancelled, until the port closes, or until the device list is empty;
        /// cancellation surfaces as OperationCanceledException from the delays and is swallowed
        /// below.
        /// </summary>
        private async Task PollingLoopAsync(CancellationTokenSource cts)
        {
            try
            {
                while (!cts.IsCancellationRequested && _serial.IsOpen)
                {
                    if (_isSetting)
                    {
                        await Task.Delay(50, cts.Token);
                        continue;
                    }

                    if (_devices == null || _devices.Count == 0)
                        break;

                    if (_deviceIndex < 0 || _deviceIndex >= _devices.Count)
                        _deviceIndex = 0;

                    var device = _devices[_deviceIndex];
                    // A device without commands gets no request and no notification, but it still
                    // goes through MoveNextAsync so the wrap and pass timing still happen.
                    if (device.Commands == null || device.Commands.Count == 0)
                    {
                        await MoveNextAsync(cts.Token);
                        continue;
                    }

                    // Every device is indexed with the shared command index, so a device with
                    // fewer commands than device 0 falls back to its first command; the shared
                    // index stays as it is for the devices after it.
                    int commandIndex = _commandIndex;
                    if (commandIndex < 0 || commandIndex >= device.Commands.Count)
                        commandIndex = 0;

                    var command = device.Commands[commandIndex];

                    if (_deviceIndex == 0)
                        start = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

                    var frame = BuildCommandFrame(device.Address, command.FunctionCode);

                    // The expectations are published before the frame goes out, so the receive
                    // handler can match a reply however fast it arrives.
                    lock (_lock)
                    {
                        _pollingAddress = device.Address;
                        _pollingByteCount = GetExpectedByteCount(command.FunctionCode);
                        _lastResponseReceived = false;
                    }

                    if (cts.IsCancellationRequested)
                        break;

                    bool sendSucceeded = true;
                    try
                    {
                        _serial.Write(frame);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"轮询发送异常：{ex}");
                        sendSucceeded = false;
                        // A write that fails because the port is gone ends the loop; any other
                        // write failure skips the wait and moves on without changing isTimeOut.
                        if (!_serial.IsOpen)
                            return;
                    }

                    if (sendSucceeded)
                    {
                        // Example: a TimeoutMs of 500 allows 25 checks 20 ms apart before this
                        // returns false.
                        bool responded = await WaitForResponseAsync(command.TimeoutMs, cts.Token);

                        if (responded)
                        {
                            device.isTimeOut = false;
                            command.LastTime = DateTime.Now;
                            await Task.Delay(1000, cts.Token);
                        }
                        else
                        {
                            device.isTimeOut = true;
                        }
                    }
                    NotifyDevicePolled(device.Address);
                    await MoveNextAsync(cts.Token);
                }
            }
            catch (OperationCanceledException)
            {
                // 正常取消
            }
            catch (Exception ex)
            {
                Console.WriteLine($"轮询线程异常：{ex}");
            }
            finally
            {
                lock (_lock)
                {
                    // Only the loop that owns the current CancellationTokenSource resets the
                    // shared flags, so an old loop finishing after a new StartPolling cannot clear
                    // the new run's _running.
                    if (ReferenceEquals(_cts, cts))
                    {
                        _running = false;
                        _lastResponseReceived = false;
                    }
                }
            }
        }
        public void StopPolling()
        {
            StopPollingAsync().GetAwaiter().GetResult();
        }
        /// <summary>
        /// Cancels under the lock, then waits outside it because the loop's finally block needs the
        /// same lock. The fields are cleared only if no newer StartPolling replaced them during the
        /// wait; errors from the old task are logged, not thrown.
        /// </summary>
        public async Task StopPollingAsync()
        {
            Task? pollingTask;
            CancellationTokenSource? cts;

            lock (_lock)
            {
                _running = false;
                pollingTask = _pollingTask;
                cts = _cts;
                cts?.Cancel();
            }

            try
            {
                if (pollingTask != null)
                    await pollingTask.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"等待旧任务退出时异常{ex}");
            }

            lock (_lock)
            {
                if (ReferenceEquals(_pollingTask, pollingTask))
                    _pollingTask = null;
                if (ReferenceEquals(_cts, cts))
                    _cts = null;
            }
        }
        /// <summary>
        /// Moves to the next device; on wrapping back to device 0 it moves to the next command and
        /// delays so that a full pass lasts at least 1000 ms. Example: a pass that took 400 ms
        /// waits 600 ms more, and one that took 1500 ms does not wait.
        /// </summary>
        private async Task MoveNextAsync(CancellationToken cancellationToken)
        {
            if (_devices == null || _devices.Count == 0)
            {
                _deviceIndex = 0;
                _commandIndex = 0;
                return;
            }

            _deviceIndex++;

            if (_deviceIndex >= _devices.Count)
            {
                _deviceIndex = 0;
                _commandIndex++;
                end = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                long passDuration = end - start;
                int pollingInterval = 1000;
                if (passDuration < pollingInterval)
                {
                    await Task.Delay((int)(pollingInterval - passDuration), cancellationToken);
                }
                // The command count comes from device 0 only. Example: with 2 commands
                // _commandIndex goes 0, 1, 0; with none it stays 0.
                int commandCount = _devices[0].Commands?.Count ?? 0;
                if (commandCount == 0 || _commandIndex >= commandCount)
                    _commandIndex = 0;
            }
        }

        /// <summary>
        /// 串口收到的一帧完整有效响应
        /// 在后台线程触发，负责解析响应并更新设备数据
        /// </summary>
        public void OnSerialDataReceived(byte[] response)
        {
            // Runs on the serial receive thread for each frame SerialManager has cut out; frames
            // the parser rejects are dropped before the lock is taken.
            if (!ModbusResponseParser.TryParseResponse(response, out byte address, out byte[] data))
                return;

            lock (_lock)
            {
                if (_disposed)
                    return;

                // During a setting, frames are used only to finish the pending
                // TaskCompletionSource and never count as poll answers.
                if (_isSetting)
                {
                    var tcs = _settingResponseTcs;
                    if (tcs == null || tcs.Task.IsCompleted)
                        return;                                   // 设置已结束，响应留给下一轮询

                    if (!IsExpectedSettingFrame(response, address, data))
                        return;                                   // 忽略无关帧

                    // A 0x06 frame that reaches this point has already matched the sent register
                    // and value in IsExpectedSettingFrame, so it confirms the write.
                    if (response[1] == 0x06)                     // 设置命令确认
                    {
                        tcs.TrySetResult(true);
                        return;
                    }

                    // For a read-type setting on 0x0A or 0x0B the returned value decides: 00 01
                    // completes true, 00 00 completes false, and any other value leaves the wait
                    // to time out.
                    if (response[1] == 0x03)                     // 读响应：匹配预期作为 ACK
                    {
                        // data[0..1] 是接收到的值，0x0001 表示确认，0x0000 表示未确认
                        if ((_settingFunction == 0x0A || _settingFunction == 0x0B) && data.Length >= 2)
                        {
                            if (data[0] == 0x00 && data[1] == 0x01)
                            {
                                tcs.TrySetResult(true);
                                return;
                            }
                            else if (data[0] == 0x00 && data[1] == 0x00)
                            {
                                tcs.TrySetResult(false);
                                return;
                            }
                        }
                    }
                    return;                                       // 已处理设置期间的帧
                }

                if (!_running)
                    return;

                // 只有匹配当前轮询请求时，才让轮询等待继续。
                if (response[1] == 0x03 && address == _pollingAddress && response[2] == _pollingByteCount)
                {
                    // Counts only a 0x03 reply from the polled address whose byte count matches.
                    // Example: polling register 0x0C expects byte count 6, so a 2-byte reply from
                    // the same device is ignored.
                    _lastResponseReceived = true;
                }
            }
        }
        /// <summary>
        /// Checks the flag every 20 ms until timeoutMs has been spent; a timeoutMs of 0 or less
        /// returns false without checking. Only the 20 ms steps are counted, not time spent waiting
        /// for the lock.
        /// </summary>
        private async Task<bool> WaitForResponseAsync(int timeoutMs, CancellationToken cancellationToken)
        {
            int waited = 0;
            while (waited < timeoutMs)
            {
                cancellationToken.ThrowIfCancellationRequested();
                lock (_lock)
                {
                    if (_lastResponseReceived)
                    {
                        _lastResponseReceived = false;
                        return true;
                    }
                }
                await Task.Delay(20, cancellationToken);
                waited += 20;
            }
            return false;
        }
        /// <summary>
        /// Builds an 8-byte Modbus read request: address, function 0x03, start register 0x00
        /// followed by funcCode, a register quantity, then CRC. The quantity is 3 for 0x0C, 8 for
        /// 0x0F and 1 otherwise, which matches the 6, 16 and 2 bytes from GetExpectedByteCount.
        /// </summary>
        private byte[] BuildCommandFrame(byte addr, byte funcCode)
        {
            var frame = new byte[8];
            frame[0] = addr;
            frame[1] = 0x03;            // 读功能码
            frame[2] = 0x00;            // 寄存器地址高字节
            frame[3] = funcCode;
            frame[4] = 0x00;
            // 字节数由功能码决定
            frame[5] = (funcCode == 0x0C) ? (byte)0x03 :
                               (funcCode == 0x0F) ? (byte)0x08 : (byte)0x01;
            AddCRC(frame);
            return frame;
        }

        /// <summary>
        /// Writes the Modbus CRC-16 (start 0xFFFF, reflected polynomial 0xA001) of every byte
        /// except the last two into those two bytes, low byte first; the array must already reserve
        /// them.
        /// </summary>
        private void AddCRC(byte[] data)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < data.Length - 2; i++)
            {
                crc ^= data[i];
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 0x0001) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
                }
            }
            data[data.Length - 2] = (byte)(crc & 0xFF);
            data[data.Length - 1] = (byte)((crc >> 8) & 0xFF);
        }

        /// <summary>
        /// 发送远程设置/控制命令（不改变轮询状态）
        /// </summary>
        public bool SendData(byte addr, byte funcCode, byte[] data, byte type = 0x06)
        {
            if (addr < 1 || addr > 0xff)
            {
                return false;
            }
            if (data.Length != 2)
            {
                return false;
            }

            // Refused while polling runs, during a setting, after Dispose or with the port closed.
            // No reply is awaited, so true only means the write did not throw.
            lock (_lock)
            {
                if (_disposed || _running || _isSetting || !_serial.IsOpen)
                    return false;

                var frame = new byte[8];
                frame[0] = addr;
                frame[1] = type;
                frame[2] = 0x00;
                frame[3] = funcCode;
                frame[4] = data[0];
                frame[5] = data[1];
                AddCRC(frame);

                try
                {
                    _serial.Write(frame);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Sends one command and waits up to timeoutMs for a matching echo or acknowledgement. It
        /// returns false for bad input, a busy or closed port, a timeout, a negative
        /// acknowledgement, or a write failure.
        /// </summary>
        public async Task<bool> SendSettingCommandAsync(byte addr, byte funcCode, byte[] data,
                                           byte type = 0x06, int timeoutMs = 1000)
        {
            if (data == null || data.Length != 2)
                return false;

            // _isSetting is claimed under the lock before any await, so a second setting call or
            // SendData is refused at once.
            lock (_lock)
            {
                if (_disposed || _isSetting || !_serial.IsOpen)
                    return false;
                _isSetting = true;
            }

            bool result = false;
            try
            {
                await StopPollingAsync();

                TaskCompletionSource<bool> tcs;
                lock (_lock)
                {
                    if (_disposed || !_serial.IsOpen)
                        return false;

                    // RunContinuationsAsynchronously keeps the awaiting code off the serial
                    // thread, which completes the source while holding _lock.
                    tcs = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                    _settingResponseTcs = tcs;
                    _settingAddress = addr;
                    _settingType = type;
                    _settingFunction = funcCode;
                    _settingValue = data;
                    _settingByteCount = 2;
                    _lastResponseReceived = false;          // 防止旧标志污染
                }

                // 构造并发送帧
                var frame = new byte[8];
                frame[0] = addr;
                frame[1] = type;
                frame[2] = 0x00;
                frame[3] = funcCode;
                frame[4] = data[0];
                frame[5] = data[1];
                AddCRC(frame);
                _serial.Write(frame);

                // 等待响应或超时
                var winningTask = await Task.WhenAny(tcs.Task, Task.Delay(timeoutMs));
                // True only when the source won the race and completed with true; on timeout the
                // Delay task wins and result stays false.
                result = winningTask == tcs.Task
                         && tcs.Task.Status == TaskStatus.RanToCompletion
                         && tcs.Task.Result;
            }
            catch (Exception ex)
            {
                Console.WriteLine("发送失败：" + ex.Message);
            }
            finally
            {
                // With the source cleared, any late reply hits the null check in
                // OnSerialDataReceived and is ignored.
                lock (_lock)
                {
                    _isSetting = false;
                    _settingResponseTcs = null;
                    _settingValue = null;
                }
            }
            return result;
        }


        // 根据功能码返回期望的字节数
        private byte GetExpectedByteCount(byte funcCode)
        {
            if (funcCode == 0x0C) return 6;   // 测量类指令返回 3 寄存器（6 字节数据）
            if (funcCode == 0x0F) return 16;  // 读环境温湿度
            return 2;                          // 其余读指令返回 0x02（2 字节数据）
        }

        private bool IsExpectedSettingFrame(byte[] response, byte address, byte[] data)
        {
            if (address != _settingAddress || response[1] != _settingType)
                return false;

            // A write (0x06) is accepted only as an echo of the same register and value. Example:
            // sending 00 64 to register 0x0A accepts only a frame with 0x0A and parsed data 00 64.
            if (_settingType == 0x06)
            {
                return response.Length >= 6
                    && response[3] == _settingFunction
                    && _settingValue != null
                    && data.Length >= 2
                    && data[0] == _settingValue[0]
                    && data[1] == _settingValue[1];
            }

            // A read-type setting only needs a byte count of 2; any other type never matches.
            return _settingType == 0x03 && response[2] == _settingByteCount;
        }
        private void NotifyDevicePolled(int address)
        {
            // Calls each subscriber separately, so one throwing handler stops neither the others
            // nor the poll loop.
            var handler = this.DevicePolled;
            if (handler == null)
                return;

            foreach (Action<int> subscriber in handler.GetInvocationList())
            {
                try
                {
                    subscriber(address);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"轮询回调异常：{ex}");
                }
            }
        }
        /// <summary>
        /// 不释放外部注入的 SerialManager，
        /// 只清理自身申请的资源（取消令牌、解除事件订阅、退出循环）。
        /// </summary>
        public void Dispose()
        {
            // Marks the object disposed, cancels the loop and completes a pending setting wait
            // with false, without waiting for the loop to exit; the serial port is left open.
            lock (_lock)
            {
                if (_disposed)
                    return;
                _disposed = true;
                _running = false;
                _cts?.Cancel();                                   // 停掉轮询循环
                _settingResponseTcs?.TrySetResult(false);          // 解除阻塞的等待
            }

            _serial.FrameReceived -= OnSerialDataReceived;         // 解除订阅
            DevicePolled = null;                       // 解除事件订阅，防止悬空引用
        }
    }
}
