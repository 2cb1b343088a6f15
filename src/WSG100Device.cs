using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Threading;

/* GPS data logger device protocol.
 * When command mode is inactive the device sends out NMEA sentences, which are handed to the
 * dataReadyCallback event. When command mode is activated by the host software the device
 * answers only upon commands received.
 *  1. EnterCommandMode() returns when the device has entered command mode.
 *  2. ExitCommandMode() returns when the device has been set back to normal mode.
 *  3. PollNMEA("type") requests a single NMEA sentence, type could be e.g. "GGA".
 *  4. EnableDisableNMEA() enables/disables emitting of NMEA sentences, optionally stored permanently.
 *  5. The GPS receiver is configured via UBX messages (NAV2 and SBAS configuration).
 */
namespace FENVERIA
{
    /// <summary>
    /// Serial link to the logger. Incoming bytes go through one ring buffer that is drained either
    /// by callers through ReadLine/ReadBytes or by the external data-ready events, depending on
    /// internalRead and inCommandMode.
    /// </summary>
    public class WSG100Device
    {
        // Bytes per stored track point
        private const int trackPointBytes = 16;
        // Maximum block size when reading the track log
        private const int LogBlockSize = 4096;

        // Write state, not thread safe
        private SerialPort serPort;
        // Queue
        private RingBuffer ringBuf;
        // Notfiication of serial read operations
        private AutoResetEvent readNotify;
        // Command mode on(true)/off(false)
        private bool inCommandMode;
        /// <summary>
        /// When true, received bytes are kept for this class's own reads and the external
        /// data-ready events are not raised.
        /// </summary>
        private bool internalRead;

        // Events for for next data
        public event EventHandler<EventArgs> dataReadyCallback;
        /// <summary>
        /// Matches the signature of dataReadyCallback. The callback is always invoked with a null
        /// sender and null arguments.
        /// </summary>
        public delegate void DataReadyDelegate(Object obj, EventArgs e);

        /// <summary>
        /// Raised instead of dataReadyCallback while in command mode, unless internalRead is set.
        /// </summary>
        public event EventHandler<EventArgs> cmdDataReadyCallback;
        /// <summary>
        /// Progress argument of readLogCallback. curItem is -1 before the first block, then counts
        /// track points read. curItem 0 with totalItems 0 marks completion.
        /// </summary>
        public class ReadLogEventArg : EventArgs {
            public int curItem;
            public int totalItems;
            /// Set to true by event caller to abort procedure
            public bool abort;
            /// <summary>
            /// abort is normally passed as false, so the receiver sets it to true to stop the
            /// download.
            /// </summary>
            public ReadLogEventArg(int curItem, int totalItems, bool abort) {
                this.curItem = curItem;
                this.totalItems = totalItems;
                this.abort = abort;
            }
        }
        public delegate void ReadLogDelegate(Object obj, ReadLogEventArg e);
        /// <summary>
        /// A receiver that throws is treated the same as one that requested abort.
        /// </summary>
        public event EventHandler<ReadLogEventArg> readLogCallback;


        // Objects locked on for signalling
        private Object dataReadyObject = new Object();
        /// <summary>
        /// Guards the ring buffer refill in DataReceivedCallback and serialises it against
        /// CloseDevice.
        /// </summary>
        private Object readLock = new Object();
        /// <summary>
        /// Keeps lines and binary packets from separate threads from interleaving on the port.
        /// </summary>
        private Object writeLock = new Object();

        // Default timeout
        private int defaultTimeout = 5000;

        /// <summary>
        /// Port settings are only applied while the port is closed. Calls made on an open port are
        /// ignored silently.
        /// </summary>
        public void SetComPort(string port, int speed)
        {
            if (!serPort.IsOpen)
            {
                serPort.PortName = port;
                serPort.BaudRate = speed;
                serPort.DataBits = 8;
                serPort.StopBits = StopBits.One;
                serPort.Parity = Parity.None;
                serPort.ReadTimeout = 3000;
                serPort.NewLine = "\r\n";
            }
        }

        // Constructor
        public WSG100Device()
        {
            // The port's own timeouts are not used by ReadLine/ReadBytes here. Those wait on
            // readNotify with their own timeouts.
            serPort = new SerialPort();
            // Bytes that arrive when the buffer is full are dropped, so an 8192-byte buffer bounds
            // how much can arrive between reads.
            ringBuf = new RingBuffer(8192);
            inCommandMode = false;
            internalRead = false;
            readNotify = new AutoResetEvent(false);
        }

        /// <summary>
        /// Used only while probing in OpenDevice. It discards all input and signals that the device
        /// is alive.
        /// </summary>
        void OpenComPortChecker(Object sender, SerialDataReceivedEventArgs e)
        {
            if (serPort.IsOpen)
            {
                // Flush away whatever the port receives
                serPort.ReadExisting();
            }
            readNotify.Set();
        }

        // Open/Setup serial port
        public bool OpenDevice()
        {
            // Do not open twice
            if (serPort.IsOpen)
            {
                // Returns true when already open, without probing the device again.
                return true;
            }
            // Open com port
            serPort.Open();
            if (!serPort.IsOpen)
            {
                return false;
            }

            // Leave command mode (may be the device is in command mode from previous session)
            WriteLine("@AL,2,1");
            // The exit command is sent twice, apparently so that one line corrupted by leftover
            // input still gets through.
            WriteLine("@AL,2,1");

            // Detect if device is sending any data
            readNotify.Reset();
            // The checker is attached only after the exit commands, so only data arriving now
            // counts as a sign of life.
            serPort.DataReceived += new SerialDataReceivedEventHandler(OpenComPortChecker);
            // Wait for reception of data (timeout 1000 ms)
            bool data = readNotify.WaitOne(1000, false);
            // Removing a newly created delegate works because delegate equality compares the
            // target and method, not the instance.
            serPort.DataReceived -= new SerialDataReceivedEventHandler(OpenComPortChecker);
            // No answer (timeout), close the port again
            if (!data)
            {
                // A port with no sender attached is closed again, so a later OpenDevice starts
                // from a clean state.
                serPort.Close();
                return false;
            }

            // Setup serial receive event on port
            serPort.DataReceived += new SerialDataReceivedEventHandler(DataReceivedCallback);
            // The device was just forced out of command mode, so the local state is reset to
            // match.
            inCommandMode = false;
            internalRead = false;
            readNotify.Reset();
            return true;
        }

        public bool IsOpen()
        {
            return serPort.IsOpen;
        }

        public bool InCommandMode()
        {
            return inCommandMode;
        }

        // Receive callback, executed in IO thread
        void DataReceivedCallback(Object sender, SerialDataReceivedEventArgs e)
        {
            // Check buffer
            while (serPort.IsOpen && serPort.BytesToRead > 0)
            {
                // Read data and push into the ring buffer
                lock (readLock)
                {
                    // Read as long as bytes are in input buffer, and room exist inside ringbuffer
                    while (serPort.IsOpen && serPort.BytesToRead > 0)
                    {
                        // Allocated per pass with the currently pending count. The inner loop
                        // repeats until the driver reports no pending bytes.
                        byte[] bytes = new byte[serPort.BytesToRead];
                        int bytesRead = serPort.Read(bytes, 0, bytes.Length);
                        int i = 0;

                        // Bytes are stored only when someone will consume them. Otherwise they are
                        // read and dropped, so the ring buffer does not fill with stale NMEA data.
                        if (internalRead || (!inCommandMode && dataReadyCallback != null) || (inCommandMode && cmdDataReadyCallback != null))
                        {
                            // Update ring buffer with all data in internal buffer
                            for (i = 0; i < bytesRead && ringBuf.Free > 0; ++i)
                            {
                                ringBuf.Write(bytes[i]);
                            }
                        }

                    }

                    // Signal waiters if there are any
                    if (internalRead)
                    {
                        // Wakes ReadLine/ReadBytes waiters. Pulse has no effect when nobody waits
                        // on readLock, but it must run inside the lock.
                        readNotify.Set();
                        Monitor.Pulse(readLock);
                    }
                }

                // Invoke external callback
                if (!internalRead)
                {
                    // Runs outside readLock so a handler may call the read methods without
                    // blocking the receive thread.
                    if (!inCommandMode && dataReadyCallback != null)
                    {
                        dataReadyCallback(null, null);
                    }
                    else if (inCommandMode && cmdDataReadyCallback != null)
                    {
                        cmdDataReadyCallback(null, null);
                    }
                }
            }
        }

        // Close device
        public void CloseDevice()
        {
            // A closed port means nothing to leave, and no handler is attached.
            if (!serPort.IsOpen)
            {
                return;
            }
            // Exit command mode
            ExitCommandMode(true);

            // Lock and try to close safely
            lock (readLock)
            {
                // Notify all waiting
                readNotify.Set();
                // Set followed by Reset releases a current waiter on this AutoResetEvent, and
                // leaves none pending for later reads.
                readNotify.Reset();

                // Remove event
                serPort.DataReceived -= new SerialDataReceivedEventHandler(DataReceivedCallback);

                // Close port
                try
                {
                    // Exceptions from Close are swallowed, so CloseDevice does not throw during
                    // shutdown.
                    serPort.Close();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns null when no complete line arrives within the timeout. Each new chunk of data
        /// restarts the wait, so the total time can exceed the timeout.
        /// </summary>
        public string ReadLine(int millisecondsTimeout)
        {
            // Read available line(s)
            string buffer;
            while ((buffer = ringBuf.ReadLine()) == null)
            {
                // Wait until new data arrived or timeout
                if (!readNotify.WaitOne(millisecondsTimeout, false))
                {
                    return null;
                }
            }
            // Carriage returns are stripped so callers can compare against bare strings such as
            // "@AL,2,3,OK".
            return buffer.Replace("\r", "");
        }

        public string ReadLine()
        {
            return ReadLine(defaultTimeout);
        }

        public string ReadLineNoWait()
        {
            // A zero timeout only checks for an already buffered line. WaitOne(0) does not block.
            return ReadLine(0);
        }

        /// <summary>
        /// Fills buffer[bufStartIdx .. bufStartIdx+count) in place. Returns false on timeout, with
        /// part of the data possibly already written.
        /// </summary>
        public bool ReadBytes(byte[] buffer, int bufStartIdx, int count, int millisecondsTimeout)
        {
            // read is advanced in the loop condition by the previous gotBytes. Example: count 16
            // with reads of 10 and 6 gives read 0, then 10, then 16, and the loop exits.
            int read = 0;
            int gotBytes = 0;

            // Check if enough bytes recevied, if no fetch until we have enough or timeout
            while ((read += gotBytes) < count)
            {
                // Try to fetch
                if ((gotBytes = ringBuf.Read(buffer, bufStartIdx + read, count - read)) <= 0)
                {
                    // Wait if not enough data available
                    if (!readNotify.WaitOne(millisecondsTimeout, false))
                    {
                        return false;
                    }
                    // Keeps the loop condition from adding a negative or stale count after a wait.
                    gotBytes = 0;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns null on timeout. Bytes already taken from the ring buffer are lost in that case.
        /// </summary>
        public byte[] ReadBytes(int count, int millisecondsTimeout)
        {
            // Allocate buffer
            byte[] buffer = new byte[count];
            int read = 0;
            // Check if enough bytes recevied, if no fetch until we have enough or timeout
            while (read < count)
            {
                // Try to fetch
                int gotBytes;
                if ((gotBytes = ringBuf.Read(buffer, read, count - read)) <= 0)
                {
                    // Wait if not enough data available
                    if (!readNotify.WaitOne(millisecondsTimeout, false))
                    {
                        return null;
                    }
                }
                else
                {
                    read += gotBytes;
                }
            }
            return buffer;
        }
        public byte[] ReadBytes(int count)
        {
            return ReadBytes(count, defaultTimeout);
        }

        // Write
        public bool WriteLine(string line)
        {
            // The open check and the write both happen under the lock, so CloseDevice cannot
            // intervene between them on another writer's path.
            lock (writeLock)
            {
                if (!serPort.IsOpen)
                {
                    return false;
                }
                // Appends "\r\n" because SetComPort sets NewLine that way.
                serPort.WriteLine(line);
                return true;
            }
        }

        // Write
        public bool WriteLine(string format, params object[] list)
        {
            // Example: ("@AL,5,3,{0:d}", 128) sends "@AL,5,3,128".
            string buffer = string.Format(format, list);
            return WriteLine(buffer);
        }

        // Write buffer
        public bool Write(byte[] ba, int offset, int count)
        {
            lock (writeLock)
            {
                if (!serPort.IsOpen)
                {
                    return false;
                }
                serPort.Write(ba, offset, count);
                return true;
            }
        }

        // Try to enter command mode, return true if succeeded
        public bool EnterCommandMode()
        {
            // Reads and writes the fields without locks. The class is not meant for concurrent
            // callers.
            if (!serPort.IsOpen)
            {
                return false;
            }
            // Check if not already in command mode
            if (inCommandMode)
            {
                return true;
            }

            // Save current mode
            bool saveInternalRead = internalRead;
            // Replies must land in the ring buffer for ReadLine, not be delivered to event
            // handlers.
            internalRead = true;

            // Always try the default password first
            string password = "0000";
            // Indicates that entered password is wrong
            bool passwdError = false;

            // Up to 5 tries to activate
            bool active = false;
            // Set once the login reply is seen. "@AL,2,3,OK" counts only after that.
            bool requestSend = false;
            // Each outer try resends the whole login sequence. Worst case is about 5 × 10 × 200 ms
            // of read waits.
            int tries = 5;
            /*
             * 1. Password is sent once the module answered "PasswordError"
             * 2. If correct password had been entered the module will respond with @AL,LoginOK
             * 3. Now we are requesting command mode
             * 4. The module answers @AL,2,3,OK
             */
            while (!active && tries-- > 0)
            {
                // Clears stale NMEA output at the driver. Bytes already copied into the ring
                // buffer are kept.
                serPort.DiscardInBuffer();
                serPort.DiscardOutBuffer();
                // The first try sends "@AL," with no password. After "PasswordError" it sends
                // "@AL,1" followed by the password.
                WriteLine("@AL,{0}", (passwdError ? "1" + password : ""));
                // The request is sent twice, as in OpenDevice.
                WriteLine("@AL,2,3");
                WriteLine("@AL,2,3");

                // Up to 10 lines of 200 ms each are read per try, which lets NMEA lines still in
                // the buffer pass.
                int tries2 = 10;
                while (!active && tries2-- > 0)
                {
                    string buf;
                    if ((buf = ReadLine(200)) != null)
                    {
                        // Command mode is accepted on "LoginOK" alone. A following "@AL,2,3,OK" is
                        // not awaited here.
                        if (buf.Equals("@AL,LoginOK", StringComparison.InvariantCultureIgnoreCase))
                        {
                            requestSend = true;
                            active = true;
                            break;
                        }
                        // The password is resent on the next outer try. With a wrong fixed
                        // password this repeats until the tries run out.
                        if (buf.Equals("@AL,PasswordError", StringComparison.InvariantCultureIgnoreCase))
                        {
                            passwdError = true;
                            break;
                        }
                        if (buf.Equals("@AL,2,3,OK", StringComparison.InvariantCultureIgnoreCase))
                        {
                            active = requestSend;
                        }
                    }
                }
            }

            // Restore internalRead state
            internalRead = saveInternalRead;
            // Process possible results
            inCommandMode = active;
            // After a failure inCommandMode stays false and the device may still be streaming.
            if (inCommandMode)
            {
                // In command mode - flush serial buffers and wait for buffer to adjust
                serPort.DiscardInBuffer();
                // The pause gives late login replies time to arrive, so the drain loop below can
                // remove them before real commands start.
                serPort.DiscardOutBuffer();
                // From now on internal read buffer should be accessed
                Thread.Sleep(100);
                // Flush read buffer
                do
                {
                } while (ReadLineNoWait() != null);
            }

            return inCommandMode;
        }

        // Exit command mode with server reply waiting
        public bool ExitCommandMode()
        {
            // Does nothing when the local state already says normal mode.
            return ExitCommandMode(false);
        }

        // Exit command mode, force sends the exit command even if not in command mode
        public bool ExitCommandMode(bool force)
        {
            // The local command mode flag is left unchanged when the port is closed.
            if (!serPort.IsOpen)
            {
                return false;
            }
            // Return immediately in normal mode
            if (!force && !inCommandMode)
            {
                return true;
            }
            // Save current mode
            bool saveInternalRead = internalRead;
            // The exit reply is read through ReadLine rather than passed to event handlers.
            internalRead = true;

            serPort.DiscardInBuffer();
            serPort.DiscardOutBuffer();
            // The reply result is ignored. The mode is cleared even if the device never answered.
            SendAndWaitForPrefix("@AL,2,1");

            // Restore 
            inCommandMode = false;
            // Restore internalRead state
            internalRead = saveInternalRead;
            return true;
        }

        // Looks up the response line that contains the given prefix
        // and returns the last comma separated field of it
        private bool GetLogString(string prefix, out string result)
        {
            // Read lines from serial port until search pattern found or read error occurred (timeout)
            string[] fields;
            // Lines that do not contain the prefix, such as echoes or leftover output, are
            // skipped. A null or empty prefix accepts the first line. Only a read timeout ends the
            // search.
            do
            {
                // Read line ...
                if ((result = ReadLine()) == null)
                {
                    return false;
                }
                // Check if prefix found
            } while (prefix != null && prefix.Length > 0 && !result.Contains(prefix));
            // Found log value, extract from end of line
            fields = result.Split(new char[] { ',' });
            // Example: "@AL,5,1,2048" yields "2048". A reply with no comma yields the whole line.
            result = fields.GetValue(fields.GetUpperBound(0)).ToString().Trim();

            return true;
        }

        /// <summary>
        /// The command text itself is the prefix, so the device's echoed reply "cmd,value" is
        /// matched.
        /// </summary>
        private bool SendGetLogString(string cmd, out string result)
        {
            result = "";
            if (!WriteLine(cmd))
            {
                return false;
            }
            // Wait for answer line
            return GetLogString(cmd, out result);
        }

        // Write command and read until string pattern received or read error occurred (timeout)
        private string SendAndWaitForPrefix(string cmd, string prefix)
        {
            // A null cmd only waits for a matching line without sending anything.
            if (cmd != null)
            {
                if (!WriteLine(cmd))
                {
                    return null;
                }
            }
            // Read lines from serial port until search pattern found or read error (timeout)
            // Allow up to 5 blind read retries before quiting
            int retries = 5;
            // Up to 6 non-empty non-matching lines are tolerated. Empty lines are not counted.
            int tries = 0;

            string buffer;
            while (true)
            {
                if ((buffer = ReadLine(defaultTimeout)) == null)
                {
                    return null;
                }
                // An empty prefix returns the first line read.
                if (prefix == null || prefix.Length == 0 || buffer.Contains(prefix))
                {
                    return buffer;
                }
                else if (buffer.Length > 0)
                {
                    if (tries++ >= retries)
                    {
                        break;
                    }
                    continue;
                }
            }
            return null;
        }
        private string SendAndWaitForPrefix(string cmd)
        {
            return SendAndWaitForPrefix(cmd, cmd);
        }

        // Looks up the response line that contains the given prefix
        // and returns the last comma separated field of it as number
        private bool GetLogValue(string prefix, out int value)
        {
            // value is 0 on every failure path, including a non-numeric reply.
            value = 0;
            string val;

            if (!GetLogString(prefix, out val))
            {
                return false;
            }

            // Convert to int
            if (!int.TryParse(val, out value))
            {
                // Not a valid number
                return false;
            }

            return true;
        }

        private bool SendGetLogValue(string cmd, out int val)
        {
            val = 0;
            if (!WriteLine(cmd))
            {
                return false;
            }
            // Wait for answer line
            return GetLogValue(cmd, out val);
        }

        /// <summary>
        /// Returns null when command mode cannot be entered or any query fails. The previous
        /// command mode is restored in every case.
        /// </summary>
        public DeviceInfo ReadDeviceInfo()
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            // Set before EnterCommandMode so a caller already in command mode keeps internal
            // reading for these queries.
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            if (!EnterCommandMode())
            {
                // The early return bypasses finally, so internalRead is restored here.
                internalRead = saveInternalRead;
                return null;
            }

            DeviceInfo info;
            info = new DeviceInfo();
            // Read in the data we get
            try
            {
                // Flash chip ID
                if (!SendGetLogString("@AL,4,1", out info.flashID))
                {
                    return null;
                }
                // Convert to uppercase hex
                ushort t;
                // A non-numeric flash ID is kept as received. Example: "4096" becomes "1000".
                if (ushort.TryParse(info.flashID, out t))
                {
                    info.flashID = t.ToString("X4");
                }
                // Start index of track points
                if (!SendGetLogValue("@AL,5,1", out info.logStart))
                {
                    return null;
                }
                // End index of track points
                if (!SendGetLogValue("@AL,5,2", out info.logEnd))
                {
                    return null;
                }
                // Start index of track point space
                if (!SendGetLogValue("@AL,5,9", out info.logAreaStart))
                {
                    return null;
                }
                // End index of track point space
                if (!SendGetLogValue("@AL,5,10", out info.logAreaEnd))
                {
                    return null;
                }
                // Device name, user editable
                if (!SendGetLogString("@AL,7,1", out info.name))
                {
                    return null;
                }
                // Device info, user editable
                if (!SendGetLogString("@AL,7,2", out info.info))
                {
                    return null;
                }
                // Serial number, read only
                if (!SendGetLogString("@AL,7,3", out info.serial))
                {
                    return null;
                }
                // Hardware version, read only
                if (!SendGetLogString("@AL,8,1", out info.hwVersion))
                {
                    return null;
                }
                // Software version, read only
                if (!SendGetLogString("@AL,8,2", out info.swVersion))
                {
                    return null;
                }
                // Log version, read only
                if (!SendGetLogString("@AL,8,3", out info.logVersion))
                {
                    return null;
                }

                // Calculate used space
                info.logCapacity = (info.logAreaEnd - info.logAreaStart) / trackPointBytes;
                // Ringbuffer
                if (info.logStart <= info.logEnd)
                {
                    // Start not after end means one contiguous run. Equal indexes mean an empty
                    // log, not a full one.
                    info.logUsed = (info.logEnd - info.logStart);
                }
                else
                {
                    // Wrapped ring. Example: area 0..1000, start 800, end 200 gives
                    // (1000-800)+(200-0) = 400 bytes, or 25 points.
                    info.logUsed = (info.logAreaEnd - info.logStart) + (info.logEnd - info.logAreaStart);
                }
                info.logUsed /= trackPointBytes;
            }
            finally
            {
                // Leaves command mode only if this call entered it.
                if (!saveCommandMode)
                {
                    ExitCommandMode();
                }

                // Restore 
                internalRead = saveInternalRead;
            }

            return info;
        }

        /// <summary>
        /// Names longer than 19 characters are cut to 19 before sending. Null is not accepted.
        /// </summary>
        public bool WriteDeviceName(string devName)
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            if (!EnterCommandMode())
            {
                internalRead = saveInternalRead;
                return false;
            }
            try
            {
                // The write is confirmed only by the exact echo "@AL,7,1,name,name".
                return SetLogModeParam("@AL,7,1", (devName.Length > 19) ? devName.Substring(0, 19) : devName);
            }
            finally
            {
                if (!saveCommandMode)
                {
                    ExitCommandMode();
                }

                // Restore 
                internalRead = saveInternalRead;
            }
        }

        public bool WriteDeviceInfo(string devInfo)
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            if (!EnterCommandMode())
            {
                internalRead = saveInternalRead;
                return false;
            }
            try
            {
                // Cut only when longer than 20 characters, and then to 19. A text of exactly 20
                // characters is sent whole.
                return SetLogModeParam("@AL,7,2", (devInfo.Length > 20) ? devInfo.Substring(0, 19) : devInfo);
            }
            finally
            {
                if (!saveCommandMode)
                {
                    ExitCommandMode();
                }

                // Restore 
                internalRead = saveInternalRead;
            }
        }

        // Read all log mode parameters
        public bool ReadLogModeParams(out UserLogSettings lp)
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            // When entry fails, no queries are sent and the method returns false.
            bool ok = EnterCommandMode();
            lp = new UserLogSettings();

            // Each call waits up to defaultTimeout for the echoed reply. The first failed query
            // ends the sequence.
            ok = ok && SendGetLogValue("@AL,6,1", out lp.mode);
            ok = ok && SendGetLogValue("@AL,6,2", out lp.speedMin);
            ok = ok && SendGetLogValue("@AL,6,3", out lp.speedMax);
            ok = ok && SendGetLogValue("@AL,6,4", out lp.degrees);
            ok = ok && SendGetLogValue("@AL,6,5", out lp.speedLow);
            ok = ok && SendGetLogValue("@AL,6,6", out lp.speedMid);
            ok = ok && SendGetLogValue("@AL,6,7", out lp.speedHigh);
            ok = ok && SendGetLogValue("@AL,6,9", out lp.timeMinLow);
            ok = ok && SendGetLogValue("@AL,6,10", out lp.timeLowMid);
            ok = ok && SendGetLogValue("@AL,6,11", out lp.timeMidHigh);
            ok = ok && SendGetLogValue("@AL,6,12", out lp.timeHighMax);
            ok = ok && SendGetLogValue("@AL,6,13", out lp.seconds);
            ok = ok && SendGetLogValue("@AL,6,14", out lp.meters);

            if (!saveCommandMode)
            {
                ExitCommandMode();
            }

            // Restore internalRead state
            internalRead = saveInternalRead;
            return ok;
        }

        // Set log mode parameter
        private bool SetLogModeParam(string cmd, int value)
        {
            // Uses current culture formatting. Integers here carry no group separators.
            return SetLogModeParam(cmd, value.ToString());
        }
        private bool SetLogModeParam(string cmd, string value)
        {
            // Example: ("@AL,6,2", "5") sends "@AL,6,2,5" and expects the reply "@AL,6,2,5,5".
            string buf = string.Format("{0},{1}", cmd, value);
            if (!WriteLine(buf))
            {
                return false;
            }
            // Wait for answer line
            string result;
            if ((result = ReadLine()) == null)
            {
                return false;
            }
            // Any other first line, including leftover NMEA output, counts as failure. No further
            // lines are read.
            if (result != buf + "," + value)
            {
                return false;
            }
            return true;
        }

        // Write all log mode parameters
        public bool WriteLogModeParams(UserLogSettings lp)
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            // Command mode must be active, or the device would ignore the settings.
            if (!EnterCommandMode())
            {
                internalRead = saveInternalRead;
                return false;
            }
            // Stops at the first rejected parameter. Parameters written before it stay changed on
            // the device.
            try
            {
                // Modus log readback
                if (!SetLogModeParam("@AL,6,1", lp.mode))
                {
                    return false;
                }
                // velocity min log
                if (!SetLogModeParam("@AL,6,2", lp.speedMin))
                {
                    return false;
                }
                // velocity min max
                if (!SetLogModeParam("@AL,6,3", lp.speedMax))
                {
                    return false;
                }
                // trigger degrees
                if (!SetLogModeParam("@AL,6,4", lp.degrees))
                {
                    return false;
                }
                // trigger speed low
                if (!SetLogModeParam("@AL,6,5", lp.speedLow))
                {
                    return false;
                }
                // trigger speed mid
                if (!SetLogModeParam("@AL,6,6", lp.speedMid))
                {
                    return false;
                }
                // trigger speed high
                if (!SetLogModeParam("@AL,6,7", lp.speedHigh))
                {
                    return false;
                }
                // trigger time high slow
                if (!SetLogModeParam("@AL,6,9", lp.timeMinLow))
                {
                    return false;
                }
                // trigger time slow medium
                if (!SetLogModeParam("@AL,6,10", lp.timeLowMid))
                {
                    return false;
                }
                // trigger time medium fast
                if (!SetLogModeParam("@AL,6,11", lp.timeMidHigh))
                {
                    return false;
                }
                // trigger time fast high
                if (!SetLogModeParam("@AL,6,12", lp.timeHighMax))
                {
                    return false;
                }
                // trigger seconds
                if (!SetLogModeParam("@AL,6,13", lp.seconds))
                {
                    return false;
                }
                // trigger meters
                if (!SetLogModeParam("@AL,6,14", lp.meters))
                {
                    return false;
                }
                return true;
            }
            finally
            {
                if (!saveCommandMode)
                {
                    ExitCommandMode();
                }

                // Restore 
                internalRead = saveInternalRead;
            }
        }

        /// <summary>
        /// Reads POIs by increasing index until the device reply fails to decode, which marks the
        /// end of the list.
        /// </summary>
        public bool ReadPois(out List<TKPoi> pois)
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            // Entry failure is not checked. The first ReadLine then times out, and the method
            // returns false.
            EnterCommandMode();
            pois = new List<TKPoi>();
            int index;
            try
            {
                // check every index up to invalid answer
                for (index = 0; ; ++index)
                {
                    // Example: index 3 sends "@AL,10,2,3".
                    if (!WriteLine("@AL,10,2,{0:d}", index))
                    {
                        return false;
                    }

                    string buffer;
                    if ((buffer = ReadLine()) == null)
                    {
                        return false;
                    }
                    TKPoi p = new TKPoi();
                    PoiDecodeResult decodeRes = p.Decode(buffer);
                    // Error ends the list. Any result other than Ok or Error is skipped without
                    // stopping the scan.
                    if (decodeRes == PoiDecodeResult.Error)
                    {
                        break;
                    }
                    if (decodeRes == PoiDecodeResult.Ok)
                    {
                        pois.Add(p);
                    }
                }
            }
            finally
            {
                if (!saveCommandMode)
                {
                    ExitCommandMode();
                }

                // Restore internalRead state
                internalRead = saveInternalRead;
            }
            return true;
        }

        // Write all POIs to the device
        public bool WritePois(List<TKPoi> pois)
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            // Entry failure is not checked. The reset below then gets no valid reply and the
            // method returns false.
            EnterCommandMode();

            try
            {
                // Reset all POIs
                string result = SendAndWaitForPrefix("@AL,10,3");
                // All stored POIs are erased before writing. If a later write fails, the device
                // keeps only the POIs written so far.
                if (result == null || !result.Equals("@AL,10,3,OK"))
                {
                    return false;
                }

                foreach (TKPoi p in pois)
                {
                    // The device acknowledges each POI by echoing the command followed by ",OK".
                    string cmd = p.Encode(false);
                    // The result of WriteLine is ignored. A closed port shows up as a null read
                    // below.
                    WriteLine(cmd);

                    string buffer;
                    if ((buffer = ReadLine()) == null)
                    {
                        return false;
                    }
                    if (buffer != cmd + ",OK")
                    {
                        return false;
                    }
                }
            }
            finally
            {
                if (!saveCommandMode)
                {
                    ExitCommandMode();
                }

                // Restore internalRead state
                internalRead = saveInternalRead;
            }

            return true;
        }

        // Sent an UBX binary message.
        // Packet:
        // Preamble		2 		All packages begin with preamble bytes 0xb5 (dec 181) and 0x62 (dec 98)
        // MessageClass	1 (byte)	Message class byte.
        // MessageID 	1 (byte)	Message id byte.
        // Length uint16	2 bytes		Number of payload bytes
        // Payload		len (actual length of payload bytes) packet payload. May be zero bytes.
        // ChkA uint8 	1 (byte)	8-Bit Fletcher Algorithm checksum0.
        // ChkB uint8 	1 (byte)	8-Bit Fletcher Algorithm checksum1.
        public bool UbxWrite(byte msgClass, byte msgId, byte[] payload, int offset, int count)
        {
            // A null packet from UBX.CreatePacket is treated as failure, with nothing written.
            byte[] packet = UBX.CreatePacket(msgClass, msgId, payload, offset, count);
            return (packet != null) && Write(packet, 0, packet.Length);
        }

        // Receive an UBX answer
        // Returns parsed packet
        // Packet:
        // Preamble		2 		All packages begin with preamble bytes 0xb5 (181) and 0x62 (98)
        // MessageClass	1 (byte)	Message class byte.
        // MessageID 	1 (byte)	Message id byte.
        // Length uint16	2 bytes		Number of payload bytes
        // Payload		len (actual length of payload bytes) packet payload. May be zero bytes.
        // ChkA uint8 	1 (byte)	8-Bit Fletcher Algorithm checksum0.
        // ChkB uint8 	1 (byte)	8-Bit Fletcher Algorithm checksum1.
        public bool UbxGetAnswer(out byte msgClass, out byte msgId, out byte[] payload)
        {
            // Header bytes are collected here. The sync, class, id and 16-bit length make 6 bytes.
            List<byte> packet = new List<byte>();
            // Applies to each ReadBytes call separately, so total time grows with noise before the
            // sync bytes.
            const int waitTimeout = 2000;
            byte[] payLoad;
            bool headOk = false;

            // Save current mode
            bool saveInternalRead = internalRead;
            internalRead = true;

            // Read 6 bytes, check for preamble
            while (true)
            {
                // Read byte
                if ((payLoad = ReadBytes(1, waitTimeout)) == null)
                {
                    packet.Clear();
                    break;
                }
                // Every 0xB5 byte starts the header again. Bytes before it, such as NMEA text, are
                // skipped.
                if (payLoad[0] == 0xb5)
                {
                    headOk = true;
                }
                if (headOk)
                {
                    packet.Add(payLoad[0]);
                    // A second byte other than 0x62 throws away the candidate header, and the
                    // search goes on.
                    if (packet.Count == 2 && packet[1] != 0x62)
                    {
                        // 2nd header byte not found
                        headOk = false;
                        packet.Clear();
                    }
                    else if (packet.Count == 6)
                    {
                        // Full header read
                        break;
                    }
                }
            }

            // Header complete (otherwise timeout)
            if (packet.Count == 6)
            {
                // Decode total length
                int length = (packet[5] << 8) + packet[4];
                // Read payload and checksum
                if ((payLoad = ReadBytes(length + 2, waitTimeout)) == null)
                {
                    packet.Clear();
                }
                else
                {
                    packet.AddRange(payLoad);
                    // The checksum bytes are removed only after the whole packet has been checked.
                    if (!UBX.IsValidPacket(packet.ToArray()))
                    {
                        packet.Clear();
                    }
                    else
                    {
                        packet.RemoveRange(packet.Count - 2, 2);
                    }
                }
            }

            // Restore 
            internalRead = saveInternalRead;

            // On failure the list is empty, so class and id are 0 and the payload is empty.
            msgClass = (packet.Count > 2) ? packet[2] : (byte)0;
            msgId = (packet.Count > 3) ? packet[3] : (byte)0;
            if (packet.Count > 6)
            {
                payload = new byte[packet.Count - 6];
                packet.CopyTo(6, payload, 0, payload.Length);
            }
            else
            {
                payload = new byte[0];
            }

            // A valid packet with an empty payload still counts as success.
            return (packet.Count >= 6);
        }

        public bool UbxWrite(byte msgClass, byte msgId, byte[] payload)
        {
            // A null payload is not accepted here.
            return UbxWrite(msgClass, msgId, payload, 0, payload.Length);
        }

        // Perform a cold start
        public bool ColdStart()
        {
            // CFG-RST: the first two bytes select which navigation data to clear, FF 07 being all.
            // The third byte is the reset mode. The same layout is used for warm and hot start.
            return UbxSend(0x06, 0x04, new byte[] { 0xFF, 0x07, 0x02, 0 });
        }

        // Perform a warm start
        public bool WarmStart()
        {
            return UbxSend(0x06, 0x04, new byte[] { 0x01, 0x00, 0x02, 0 });
        }

        // Perform a hot start
        public bool HotStart()
        {
            return UbxSend(0x06, 0x04, new byte[] { 0x00, 0x00, 0x02, 0 });
        }


        /// <summary>
        /// Empty body. Calling this has no effect.
        /// </summary>
        public void TZimeInterval()
        {
        }

        // Clear the complete track log
        public bool ClearTrackLogData()
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            // Entry failure is not checked. The clear request then gets no OK reply and the method
            // returns false.
            EnterCommandMode();

            try
            {
                // Clear track log
                string result = SendAndWaitForPrefix("@AL,5,4");
                // Success only on the exact reply "@AL,5,4,OK".
                return result != null && result.Equals("@AL,5,4,OK");
            }
            finally
            {
                if (!saveCommandMode)
                {
                    ExitCommandMode();
                }

                // Restore internalRead state
                internalRead = saveInternalRead;
            }
        }

        // Set data in flash permanently
        private bool UbxSavePermanent()
        {
            // ID: CFG, MSGID: CFG, LENGTH 12 bytes
            return UbxSend(0x06, 0x09, new byte[] {
                    0x00, 0x00, 0x00, 0x00,	// Clear mask
                    0xFF, 0xFF, 0xFF, 0xFF,	// Save mask -> Configs are saved in Flash/EEPROM !!
                    0x00, 0x00, 0x00, 0x00	// Load mask
                });
        }

        // Explicitly poll for NMEA output (not regulary polling !)
        public void PollNMEA(string nmea)
        {
            // Built with NMEA.CreatePacket, as a "$EIGPQ,<type>" query, for example "EIGPQ,GGA".
            string packet = NMEA.CreatePacket("EIGPQ," + nmea);
            WriteLine(packet);
        }

        // Enable/Disable emitting of NMEA sentences. If permanent = true the setting is saved to flash.
        public bool EnableDisableNMEA(string nmea, bool enable, bool permanent)
        {
            // The ids are the message numbers of the NMEA standard class 0xF0. Names must be
            // uppercase and match exactly.
            byte id;

            if (nmea.Equals("GGA"))
            {
                id = 0x00;
            }
            else if (nmea.Equals("GLL"))
            {
                id = 0x01;
            }
            else if (nmea.Equals("GSA"))
            {
                id = 0x02;
            }
            else if (nmea.Equals("GSV"))
            {
                id = 0x03;
            }
            else if (nmea.Equals("RMC"))
            {
                id = 0x04;
            }
            else if (nmea.Equals("VTG"))
            {
                id = 0x05;
            }
            else if (nmea.Equals("GRS"))
            {
                id = 0x06;
            }
            else if (nmea.Equals("GST"))
            {
                id = 0x07;
            }
            else if (nmea.Equals("ZDA"))
            {
                id = 0x08;
            }
            else if (nmea.Equals("GBS"))
            {
                id = 0x09;
            }
            else if (nmea.Equals("DTM"))
            {
                id = 0x0A;
            }
            else
            {
                // Unknown sentence names are rejected before anything is sent.
                return false;
            }

            if (enable)
            {
                // ID: CFG, MSGID: MSG, Length 6 bytes
                if (!UbxSend(0x06, 0x01, new byte[] { 0xF0, id, 0x00, 0x01, 0x00, 0x01 }))
                {
                    return false;
                }
            }
            else
            {
                // ID: CFG, MSGID: MSG, Length 6 bytes
                if (!UbxSend(0x06, 0x01, new byte[] { 0xF0, id, 0x00, 0x00, 0x00, 0x00 }))
                {
                    return false;
                }
            }
            // The permanent save is sent only after the device has acknowledged the change.
            return (!permanent || UbxSavePermanent());
        }

        // Write the configuration to SBAS satellite receiver
        public bool WriteSBAS(SBAS_Config cfg, bool permanent)
        {
            List<byte> req = new List<byte>();
            // Byte layout is mode, usage flags, channel count, reserved, then a 32-bit PRN scan
            // mask. ReadSBAS decodes the same layout.
            req.Add((byte)((cfg.sbasEnabled ? 0x01 : 0x00) | (cfg.useDataInTestMode ? 0x02 : 0x00)));
            req.Add((byte)((cfg.useGEOs ? 0x01 : 0x00) | (cfg.useDifferentialCorrections ? 0x02 : 0x00) | (cfg.useIntegrityInformation ? 0x04 : 0x00)));
            req.Add((byte)cfg.sbasChannels);
            req.Add(0);
            // Convert.ToUInt32 on an enum uses its numeric value. BitConverter writes
            // little-endian on x86, which matches UBX.
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt32(cfg.scanmode)));
            // The message must be exactly 8 bytes. Any other length is refused before sending.
            if (req.Count != 8)
            {
                return false;
            }
            if (!UbxSend(0x06, 0x16, req.ToArray()))
            {
                return false;
            }
            return (!permanent || UbxSavePermanent());
        }

        /// <summary>
        /// Poll a message matching class and id, followed by its acknowledge.
        /// Returns false if no matching answer or no matching acknowledge was received.
        /// UBX  ||  2  | CLASS | ID | LEN |        DATA        | SUM1 | SUM2 |
        /// PC  ==> | B5 62 | 06 16 |  0  |                    |  22  |  38  |
        /// GPS ==> | B5 62 | 06 16 | 36  | [data depends on message ID] |  SUM1  |  SUM2  |
        /// </summary>
        /// <param name="msgClass"></param>
        /// <param name="msgId"></param>
        /// <param name="answer"></param>
        /// <returns></returns>
        private bool UbxPoll(byte msgClass, byte msgId, out byte[] answer)
        {
            // Sending a message with an empty payload is the UBX way of requesting the current
            // setting.
            answer = new byte[0];
            // poll for current settings
            if (!UbxWrite(msgClass, msgId, new byte[0]))
            {
                return false;
            }

            byte answerMsgClass;
            byte answerMsgId;

            // get first answer
            if (!UbxGetAnswer(out answerMsgClass, out answerMsgId, out answer))
            {
                return false;
            }
            // Only the first packet read is considered. An unrelated packet arriving first fails
            // the poll.
            if (answerMsgClass != msgClass || answerMsgId != msgId)
            {
                // wrong answer read
                return false;
            }

            // get ack/nak
            if (!UbxGetAnswer(out answerMsgClass, out answerMsgId, out byte[] ack))
            {
                return false;
            }
            // Class 5, id 1 is ACK-ACK. A NAK (id 0) fails the same test.
            if (answerMsgClass != 5 || answerMsgId != 1 || ack.Length != 2)
            {
                // no ack answer received
                return false;
            }
            if (ack[0] != msgClass || ack[1] != msgId)
            {
                // wrong ack/nak
                return false;
            }
            // message accepted
            return true;
        }

        /// <summary>
        /// Sends a configuration message and succeeds only when an ACK-ACK naming that class and id
        /// arrives as the next packet.
        /// </summary>
        private bool UbxSend(byte msgClass, byte msgId, byte[] msg)
        {
            if (!UbxWrite(msgClass, msgId, msg))
            {
                return false;
            }
            // Wait for answer
            if (!UbxGetAnswer(out byte msgClass2, out byte msgID2, out byte[] answer))
            {
                return false;
            }
            if (msgClass2 != 0x05 || msgID2 != 0x01)
            {
                return false;
            }
            if (answer.Length != 2 || answer[0] != msgClass || answer[1] != msgId)
            {
                return false;
            }
            return true;
        }

        // Read the configuration from SBAS satellite receiver
        public bool ReadSBAS(out SBAS_Config cfg)
        {
            cfg = new SBAS_Config();
            if (!UbxPoll(0x06, 0x16, out byte[] result))
            {
                return false;
            }
            if (result.Length != 8)
            {
                return false;
            }
            cfg.sbasEnabled = ((result[0] & (byte)0x01) != 0);
            cfg.useDataInTestMode = ((result[0] & (byte)0x02) != 0);
            cfg.useGEOs = ((result[1] & (byte)0x01) != 0);
            cfg.useDifferentialCorrections = ((result[1] & (byte)0x02) != 0);
            cfg.useIntegrityInformation = ((result[1] & (byte)0x04) != 0);
            // The channel count is already stored in cfg when the range check fails.
            if ((cfg.sbasChannels = result[2]) > 3)
            {
                // Channel range 0..3
                return false;
            }
            // Bytes 4..7 hold the PRN mask and are cast directly to the enum, so unknown bits are
            // kept.
            cfg.scanmode = (SBAS_Prn)BitConverter.ToUInt32(result, 4);
            return true;
        }

        // Write the NAV2 configuration to the satellite receiver
        public bool WriteNAV2(NAV2_Config cfg, bool permanent)
        {
            List<byte> req = new List<byte>();

            // ID: CFG, MSGID: NAV2, Length 40 bytes
            // Body:
            // Byte offset	Typ	Scalar	Unit	Name	Description
            // 0	U1	-	-	platform	Platform
            req.Add((byte)(cfg.platform + 1));
            // 1	U1	-	-	res1	unused
            req.Add(0);
            // 2	U2	-	-	res2	unused
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt16(0)));
            // 4	U1	-	-	minSVInitial	Minimum number of satellites for initial fix
            req.Add((byte)cfg.minSVInitial);
            // 5	U1	-	-	minSV	Minimum number of satellites for navigation
            req.Add((byte)cfg.minSVs);
            // 6	U1	-	-	maxSV	Maximum number of satellites for navigation
            req.Add((byte)cfg.maxSVs);
            // 7	U1	-	-	fixMode	Position Fix Mode
            req.Add((byte)(cfg.fixMode + 1));
            // 8	I4	0.01	m	fixedAlt	Fixed altitude (mean sea level) for 2D fix mode.
            req.AddRange(BitConverter.GetBytes(Convert.ToInt32(cfg.fixedAltitude * 100)));
            // 12	U1	-	-	minCNO	Minimum C/N0 for initial fix
            req.Add((byte)cfg.minCN0Initial);
            // 13	U1	-	-	minCNO	Minimum C/N0 for navigation
            req.Add((byte)cfg.minCN0After);
            // 14	U1	-	-	minELE	Minimum elevation for navigation
            req.Add((byte)cfg.minELE);
            // 15	U1	-	-	DGPStimeOut	Differential GPS timeout
            req.Add((byte)cfg.dgpsto);
            // 16	U1	-	-	maxDR	Maximum acceptable failure for DR bridge
            req.Add((byte)cfg.maxDR);
            // 17	X1	-	-	flags	bit 0: RAIM Check
            // bit 1: Almanac Navigation Data Messages
            req.Add((byte)((cfg.raimCheck ? 0x01 : 0x00) | (cfg.almanachNav ? 0x02 : 0x00)));
            // 18	U2	-	-	res3	unused
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt16(0)));
            // 20	U2	0.1	-	pDOP	PDOP Mask
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt16(cfg.pdop * 10)));
            // 22	U2	0.1	-	tDOP	TDOP Mask
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt16(cfg.tdop * 10)));
            // 24	U2	1	m	pAcc	Position Accuracy Mask
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt16(cfg.pacc)));
            // 26	U2	1	m/s	tAcc	Time Accuracy Mask
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt16(cfg.tacc)));
            // 28	U1	-	-	static	Static hold threshold
            req.Add((byte)cfg.staticThres);
            // 29	U1	-	-	res4	unused
            req.Add(0);
            // 30	U2	-	-	res5	unused
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt16(0)));
            // 32	U4	-	-	res6	unused
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt32(0)));
            // 36	U4	-	-	res7	unused
            req.AddRange(BitConverter.GetBytes(Convert.ToUInt32(0)));
            // 40	-	-	-	-	Total byte length of the config (without header)
            if (req.Count != 40)
            {
                // The message body must be exactly 40 bytes. The layout above adds up to that.
                return false;
            }
            if (!UbxSend(0x06, 0x1A, req.ToArray()))
            {
                return false;
            }
            return (!permanent || UbxSavePermanent());
        }

        public bool ReadNAV2(out NAV2_Config cfg)
        {
            cfg = new NAV2_Config();
            if (!UbxPoll(0x06, 0x1A, out byte[] result))
            {
                return false;
            }

            // ID: CFG, MSGID: NAV2, Length 40 bytes
            // Body:
            // Byte offset	Typ	Scalar	Unit	Name	Description
            if (result.Length != 40)
            {
                return false;
            }
            // cfg.platform is already assigned when the check fails. A raw byte of 1 (0 after the
            // shift) is rejected.
            if ((cfg.platform = (result[0] - 1)) == 0 || cfg.platform > 7)
            {
                // platform can't be "selected by device" and must not exceed 7
                return false;
            }
            // 4	U1	-	-	minSVInitial	Minimum number of satellites for initial fix
            if ((cfg.minSVInitial = result[4]) < 3 || cfg.minSVInitial > 6)
            {
                // initial minSV must be in range 3..6
                return false;
            }
            // 5	U1	-	-	minSV	Minimum number of satellites for navigation
            if ((cfg.minSVs = result[5]) < 3 || cfg.minSVs > 16)
            {
                // minSV must be in range 3..16
                return false;
            }
            // 6	U1	-	-	maxSV	Maximum number of satellites for navigation
            if ((cfg.maxSVs = result[6]) < 3 || cfg.maxSVs > 16)
            {
                // maxSV must be in range 3..16
                return false;
            }
            // 7	U1	-	-	fixMode	Position Fix Mode
            if ((cfg.fixMode = result[7] - 1) == 0 || cfg.fixMode > 3)
            {
                // fixmode can't be "selected by device" and must not exceed 3
                return false;
            }
            // 8	I4	0.01	m	fixedAlt	Fixed altitude (mean sea level) for 2D fix mode.
            cfg.fixedAltitude = BitConverter.ToInt32(result, 8) / 100;
            // 12	U1	-	-	minCNO	Minimum C/N0 for initial fix
            cfg.minCN0Initial = result[12];
            // 13	U1	-	-	minCNO	Minimum C/N0 for navigation
            cfg.minCN0After = result[13];
            // 14	U1	-	-	minELE	Minimum elevation for navigation
            cfg.minELE = result[14];
            // 15	U1	-	-	DGPStimeOut	Differential GPS timeout
            cfg.dgpsto = result[15];
            // 16	U1	-	-	maxDR	Maximum acceptable failure for DR bridge
            cfg.maxDR = result[16];
            // 17	X1	-	-	flags	bit 0: RAIM Check
            // bit 1: Almanac Navigation Data Messages
            cfg.raimCheck = ((result[17] & 0x01) != 0);
            cfg.almanachNav = ((result[17] & 0x02) != 0);
            // 20	U2	0.1	-	pDOP	PDOP Mask
            cfg.pdop = BitConverter.ToUInt16(result, 20) / 10;
            // 22	U2	0.1	-	tDOP	TDOP Mask
            cfg.tdop = BitConverter.ToUInt16(result, 22) / 10;
            // 24	U2	1	m	pAcc	Position Accuracy Mask
            cfg.pacc = BitConverter.ToUInt16(result, 24);
            // 26	U2	1	m/s	tAcc	Time Accuracy Mask
            cfg.tacc = BitConverter.ToUInt16(result, 26);
            // 28	U1	-	-	static	Static hold threshold
            cfg.staticThres = result[28];
            return true;
        }

        // Invoke the read log progress event, returns false if the receiver requested abort
        private bool CallReadLogCallback(int curItem, int totalItems)
        {
            // Progress is reported only when a handler is attached. Without one the download
            // always continues.
            if (readLogCallback != null)
            {
                ReadLogEventArg arg = new ReadLogEventArg(curItem, totalItems, false);
                try
                {
                    readLogCallback(this, arg);
                }
                catch
                {
                    return false;
                }
                return !arg.abort;
            }
            return true;
        }

        // Read the track log from the device
        // data:
        // receives the raw log data
        // timeout:	timeout for retries in seconds
        // return value
        // NULL		= No Track received
        // !NULL	= Track
        public TrackSet ReadLog(out byte[] data, int timeoutSec)
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            // Set before EnterCommandMode and ReadDeviceInfo, so all replies go to the internal
            // reads.
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            EnterCommandMode();

            // Total number of bytes read
            long totalRead = 0;
            // Total number of bytes remaining
            int bytesRemaining = -1;
            data = null;
            DeviceInfo devInfo;
            try
            {
                // ReadDeviceInfo sees command mode already active and leaves it active.
                if ((devInfo = ReadDeviceInfo()) == null || devInfo.logUsed <= 0)
                {
                    // No stored track or device info failed
                    return null;
                }

                // Calculate total
                int bytes = devInfo.logUsed * trackPointBytes;
                bytesRemaining = bytes;
                // Track ring buffer index
                int readAddr = devInfo.logStart;
                // Internal attempt counter
                int tries = 0;
                // Retries per data set
                const int maxTries = 5;

                // The first event reports curItem -1 with the total point count. A handler can
                // abort before any data is requested.
                if (!CallReadLogCallback(-1, bytes / trackPointBytes))
                {
                    return null;
                }

                // Read data in chunks
                data = new byte[bytes];
                // tries counts consecutive failures of the same block. It is reset after each good
                // block, so only 5 failures in a row give up.
                while (bytesRemaining > 0 && tries++ < maxTries)
                {
                    String buffer;
                    // Read full block (max LogBlockSize but we may not need that much left)
                    int rdSize = Math.Min(bytesRemaining, LogBlockSize);
                    // Blocks are requested by the device's ring index, not by position in the
                    // output buffer.
                    WriteLine("@AL,5,3,{0:d}", readAddr);
                    // Read block
                    if (!ReadBytes(data, (int)totalRead, rdSize, timeoutSec * 1000))
                    {
                        // A failed block is requested again from the same index. Partial bytes in
                        // data are overwritten by the retry.
                        continue;
                    }
                    // Read additional response from receiver, receiver may have a sohrt delay after sending buffer
                    if ((buffer = ReadLine(timeoutSec * 1000)) == null)
                    {
                        continue;
                    }

                    // Empty remaining buffer (if any) - should not happen !
                    int flushCount = 10;
                    // At most 10 stray lines are dropped, so one block's leftovers cannot run into
                    // the next reply.
                    while (flushCount-- > 0 && ReadLineNoWait() != null)
                        ;

                    // 4 items by standard, 2 = "CS", 3=checksum xx, 4=ringindex xxx
                    String[] fields = buffer.Split(',');
                    // Accepted only when the trailer is "@AL,CS,<xor hex>,<index>" and the index
                    // matches the one requested.
                    if (fields.Length != 4 || !fields[0].Equals("@AL") || !fields[1].Equals("CS") || !CheckChecksum(data, (int)totalRead, rdSize, fields[2]) || !fields[3].Equals(readAddr.ToString()))
                    {
                        continue;
                    }

                    // Check if more data is remaining
                    tries = 0;
                    totalRead += rdSize;
                    bytesRemaining -= rdSize;
                    // Jumps to logAreaStart once the next index would reach logAreaEnd. A block
                    // that reaches past the area end is not split.
                    readAddr = ((readAddr + rdSize) < devInfo.logAreaEnd) ? (readAddr + rdSize) : (devInfo.logAreaStart);

                    if (!CallReadLogCallback((int)(totalRead / trackPointBytes), bytes / trackPointBytes))
                    {
                        // A bare "@AL" is sent to the device when the user aborts a download.
                        WriteLine("@AL");
                        bytesRemaining = -1;
                        // The finally block still runs, so command mode and internalRead are
                        // restored on abort.
                        return null;
                    }
                }
            }
            finally
            {
                if (!saveCommandMode)
                {
                    ExitCommandMode();
                }

                // Restore internalRead state
                internalRead = saveInternalRead;
            }
            // Inform caller of completion, 0 total to allow for 100% display in case divided by zero bug
            if (!CallReadLogCallback(0, 0))
            {
                // The completion event is sent even when blocks failed. Aborting at this point
                // also discards the data.
                return null;
            }
            if (bytesRemaining != 0)
            {
                // bytesRemaining above 0 means retries ran out. -1 means the download never
                // started, for example after an early return from the try block.
                return null;
            }

            // Decoding takes devInfo for the log layout. The raw bytes stay available through data
            // even when decoding fails.
            TrackSet ts = FileTK.TrackDecode(data, 0, data.Length, devInfo, false);
            if (ts != null)
            {
                ts.Format = TrackFormat.TK1;
                ts.Filename = "";
            }
            return ts;
        }

        private static bool CheckChecksum(byte[] buffer, int offset, int count, string checksumStr)
        {
            // Check the checksum of a read log block and compare it with the checksum read from the device
            byte expectedChecksum;
            // The device sends the checksum as hex text. Values that do not fit a byte fail the
            // check.
            if (!byte.TryParse(checksumStr, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out expectedChecksum))
            {
                return false;
            }
            byte checksum = 0;
            for (int i = offset; i < offset + count; ++i)
            {
                // The checksum is an XOR of all block bytes. Example: 0x12 ^ 0x34 = 0x26.
                checksum ^= buffer[i];
            }
            return checksum == expectedChecksum;
        }


        public class ScreenDumpEventArg : EventArgs {
            public int curItem;
            public int totalItems;
            public ScreenDumpEventArg(int curItem, int totalItems) {
                this.curItem = curItem;
                this.totalItems = totalItems;
            }
        }
        public delegate void ScreenDumpDelegate(Object obj, ScreenDumpEventArg e);
        public event EventHandler<ScreenDumpEventArg> screenDumpCallback;

        // Returns 120x160 pixel image (true color) if screen dump was successful, otherwise null
        public Bitmap GetScreen()
        {
            // Save current mode
            bool saveInternalRead = internalRead;
            internalRead = true;
            bool saveCommandMode = inCommandMode;
            // The screen dump runs in normal mode. Command mode is left first and restored in
            // finally.
            ExitCommandMode();
            try
            {
                // Create bitmap
                Bitmap img = new Bitmap(120, 160, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                if (screenDumpCallback != null)
                {
                    // Total is 2400 items, one per line of 8 pixels, from 120 × 160 / 8.
                    screenDumpCallback(this, new ScreenDumpEventArg(-1, 120 * 160 / 8));
                }
                // PUBX,41 sets the port configuration. The first two lines are identical, and the
                // third changes only the output protocol field.
                WriteLine(NMEA.CreatePacket("PUBX,41,1,0007,0000,57600,0"));
                WriteLine(NMEA.CreatePacket("PUBX,41,1,0007,0000,57600,0"));
                WriteLine(NMEA.CreatePacket("PUBX,41,1,0007,0002,57600,0"));
                WriteLine("[CatchScreen]");

                // Exactly 2400 valid lines are counted, with no regard to which pixels they cover.
                // Duplicated lines end the loop early.
                int lines = 120 * 160 / 8;
                while (lines > 0)
                {
                    string buffer;
                    if ((buffer = ReadLine()) == null)
                    {
                        return null;
                    }
                    // Only lines of the form "#" + mode + 2 hex x + 2 hex y + 2 hex data count,
                    // making 8 characters.
                    if (!(buffer.StartsWith("#") && buffer.Length == 8))
                    {
                        continue;
                    }
                    // A non-digit mode character throws FormatException, which propagates out of
                    // GetScreen.
                    int mode = Convert.ToInt32(buffer.Substring(1, 1));
                    // x coordinate / 8
                    int xh = Convert.ToInt32(buffer.Substring(2, 2), 16);
                    // y coordinate
                    int yh = Convert.ToInt32(buffer.Substring(4, 2), 16);
                    // data
                    byte data = Convert.ToByte(buffer.Substring(6, 2), 16);
                    Color grey1 = Color.FromArgb(85, 85, 85);
                    Color grey2 = Color.FromArgb(170, 170, 170);
                    for (int i = 0; i < 8; ++i)
                    {
                        // xh counts 8-pixel columns, so it must be below 15. y must be below 160,
                        // or SetPixel throws.
                        int x = xh * 8 + i;
                        int y = yh;
                        // The most significant bit is the leftmost pixel of the group.
                        bool isBlack = ((data & (1 << (7 - i))) != 0);
                        // Mode 1 draws the first bit plane, as grey2 for set bits and white for
                        // clear ones.
                        if (mode == 1)
                        {
                            Color c;
                            if (isBlack)
                            {
                                c = grey2;
                            }
                            else
                            {
                                c = Color.White;
                            }
                            img.SetPixel(x, y, c);
                        }
                        else if (mode == 2)
                        {
                            // Mode 2 combines the second plane with the first: gray+set gives
                            // black, gray+clear gives light grey, white+set gives dark grey,
                            // white+clear stays white. Mode 2 data must therefore arrive after
                            // mode 1 for the same pixels.
                            Color old = img.GetPixel(x, y);
                            bool wasGray = (old.ToArgb() == grey2.ToArgb());

                            Color newc;
                            if (wasGray)
                            {
                                if (isBlack)
                                {
                                    newc = Color.Black;
                                }
                                else
                                {
                                    newc = grey2;
                                }
                            }
                            else
                            {
                                if (isBlack)
                                {
                                    newc = grey1;
                                }
                                else
                                {
                                    newc = Color.White;
                                }
                            }
                            img.SetPixel(x, y, newc);
                        }
                    }
                    lines--;
                    // Progress is reported every 10 lines, and at zero as the last report.
                    if (lines % 10 == 0 && screenDumpCallback != null)
                    {
                        screenDumpCallback(this, new ScreenDumpEventArg((120 * 160 / 8) - lines, 120 * 160 / 8));
                    }
                }
                return img;
            }
            finally
            {
                // Command mode is re-entered only if it was active before. An exception or null
                // return still triggers it.
                if (saveCommandMode)
                {
                    EnterCommandMode();
                }

                // Restore internalRead state
                internalRead = saveInternalRead;
            }
        }
    }
}
