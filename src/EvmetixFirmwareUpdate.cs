/*
 * Drives a firmware upload to a device as a character-fed state machine, sending the file in
 * 128-byte XModem packets. The caller passes each received character to FwUpdateCharReceived, and
 * curStep selects how that character is handled. Outgoing bytes go through the callback given to
 * StartUpgrade. Step 0 waits for the device to send 'C', which moves curState from
 * WaitingForDevice to NotStarted. Only then may StartUpgrade open the file and move to step 1.
 * After that, each ACK, NAK or 'C' advances the transfer, resends data or ends it. Any unexpected
 * character, failed send or exception closes the file and sets curState to Error.
 */
using System.IO;

namespace FENVERIA
{
    class EvmetixFirmwareUpdate
    {
        // DEFINES
        private const int bufferLength = 128;
        private const byte SOH = 0x01;
        private const byte EOT = 0x04;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;

        // TYPES
        public enum State
        {
            WaitingForDevice,
            NotStarted,
            InProgress,
            Finished,
            Error,
            ErrorNotUpdateMode
        };
        public delegate bool SendToDeviceHandler(byte[] buffer);

        // MEMBERS
        public State curState;
        private SendToDeviceHandler sendToDeviceFunc;
        /// <summary>
        /// Stays at -1 until a file is opened; bytesSent counts only bytes the device has
        /// acknowledged, so the two together give progress.
        /// </summary>
        public int totalBytes;
        public int bytesSent;

        // PRIVATE MEMBERS
        private FileStream inStream;
        private XModem xmodem;
        byte[] inBuf;
        int curReadLen;
        int curStep;
        int invCharCount;

        // FUNCTIONS

        // Constructor
        public EvmetixFirmwareUpdate()
        {
            inBuf = new byte[bufferLength];
            xmodem = new XModem(bufferLength);
            // Puts the new object in step 0 and WaitingForDevice.
            Reset();
        }

        public void Reset()
        {
            CloseInputStream();
            totalBytes = -1;
            bytesSent = 0;
            inStream = null;
            curStep = 0;
            invCharCount = 0;
            curState = State.WaitingForDevice;
        }

        /// <summary>
        /// Returns true on failure so callers can assign the result straight to DoError: a null
        /// buffer or a false result from the callback both count as errors.
        /// </summary>
        private bool SendOutToDevice(byte[] buf)
        {
            if (buf == null)
            {
                return true;
            }

            return !sendToDeviceFunc(buf);
        }

        // return non-null string if error
        public string StartUpgrade(string filename, SendToDeviceHandler callback)
        {
            // Requires that step 0 has already seen a 'C' from the device.
            if (curState != State.NotStarted)
            {
                return "PROGRAMMING ERROR: illegal device state!";
            }

            // open file for input
            try
            {
                inStream = File.Open(filename, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                return "ERROR: cannot open firmware file!";
            }

            totalBytes = (int)inStream.Length;
            bytesSent = 0;
            curReadLen = 0;
            invCharCount = 0;
            sendToDeviceFunc = callback;
            curState = State.InProgress;
            // Step 1 then needs one more 'C', and step 2 a further 'C', before the first packet
            // goes out.
            curStep = 1;

            return null;
        }

        private void CloseInputStream()
        {
            try
            {
                if (inStream != null)
                {
                    inStream.Close();
                    inStream.Dispose();
                }
            }
            catch
            {
            }
            finally
            {
                inStream = null;
            }
        }

        public void FwUpdateCharReceived(char rxChar)
        {
            bool DoError = false;

            try
            {
                switch (curStep)
                {
                    case 0: // GET_C
                        if (rxChar != 'C')
                        {
                            // The first three non-'C' characters (counts 0, 1, 2) only keep
                            // WaitingForDevice; the fourth gives ErrorNotUpdateMode. The count is
                            // not cleared by a 'C', and a 'C' does not undo ErrorNotUpdateMode.
                            if (invCharCount++ < 3)
                            {
                                curState = State.WaitingForDevice;
                            }
                            else
                            {
                                curState = State.ErrorNotUpdateMode;
                            }
                        }
                        else
                        {
                            if (curState == State.WaitingForDevice)
                            {
                                curState = State.NotStarted;
                            }
                        }
                        break;
                    case 1: // PRE_SOH_C
                        if (rxChar == 'C')
                        {
                            curStep = 2;
                        }
                        else
                        {
                            DoError = true;
                        }
                        break;
                    case 2: // SOH_C
                        if (rxChar == 'C')
                        {
                            // read block from input
                            if ((curReadLen = inStream.Read(inBuf, 0, inBuf.Length)) <= 0)
                            {
                                DoError = true;
                            }
                            else
                            {
                                DoError = SendOutToDevice(xmodem.EncodePacket(inBuf, curReadLen));

                                // Goes to the final step when a block comes back short or reaches
                                // the file length. For example, with 256 bytes the second block
                                // has 128 + 128 = 256, which is not below 256, so it goes to step
                                // 4 without trying a read that would return nothing.
                                curStep = (curReadLen == inBuf.Length) && ((bytesSent + curReadLen) < totalBytes) ? 3 : 4;
                            }
                        }
                        else
                        {
                            DoError = true;
                        }
                        break;
                    case 3: // WAIT_ACK
                        if (rxChar == ACK)
                        {
                            // Counts the block just acknowledged before reading the next one. For
                            // a 300-byte file: 128, then 256, then 44 bytes read, and 44 < 128
                            // leads to step 4.
                            bytesSent += curReadLen;

                            // read block from input
                            if ((curReadLen = inStream.Read(inBuf, 0, inBuf.Length)) <= 0)
                            {
                                DoError = true;
                            }
                            else
                            {
                                DoError = SendOutToDevice(xmodem.EncodePacket(inBuf, curReadLen));

                                curStep = (curReadLen == inBuf.Length) && ((bytesSent + curReadLen) < totalBytes) ? 3 : 4;
                            }
                        }
                        else if (rxChar == NAK)
                        {
                            // On NAK the packet returned by GetCurPacket is sent again, and
                            // curStep stays the same.
                            DoError = SendOutToDevice(xmodem.GetCurPacket());
                        }
                        else
                        {
                            DoError = true;
                        }
                        break;
                    case 4: // WAIT_FINAL_ACK
                        if (rxChar == ACK)
                        {
                            // Adds the last block, so bytesSent equals totalBytes when EOT is
                            // sent.
                            bytesSent += curReadLen;

                            DoError = SendOutToDevice(new byte[] { EOT });

                            curStep = 5;
                        }
                        else if (rxChar == NAK)
                        {
                            DoError = SendOutToDevice(xmodem.GetCurPacket());
                        }
                        else
                        {
                            DoError = true;
                        }
                        break;
                    case 5: // WAIT_FINAL_EOT_ACK
                        if (rxChar == ACK)
                        {
                            CloseInputStream();

                            curState = State.Finished;
                            curStep = 0;
                        }
                        else if (rxChar == NAK)
                        {
                            // EOT is sent again for each NAK, with no limit on retries.
                            DoError = SendOutToDevice(new byte[] { EOT });
                        }
                        else
                        {
                            DoError = true;
                        }
                        break;
                    default:
                        DoError = true;
                        break;
                }
            }
            catch
            {
                // Exceptions, such as reading with no open stream, are handled like bad input.
                DoError = true;
            }

            // On unexpected or erroneous input received, bail out immediately
            if (DoError)
            {
                CloseInputStream();

                curState = State.Error;
                curStep = 0;
            }
        }
    }
}
