using System;
using System.Text;

namespace FENVERIA
{
    /// <summary>
    /// Thread safe byte FIFO between the serial receive thread and the readers. Text lines and
    /// binary reads share the one buffer.
    /// </summary>
    public class RingBuffer
    {
        private readonly byte[] data;
        private int head;   // next byte to read
        private int count;  // bytes stored
        private readonly object sync = new object();

        public RingBuffer(int capacity)
        {
            data = new byte[capacity];
        }

        /// <summary>
        /// Number of free bytes.
        /// </summary>
        public int Free
        {
            get { lock (sync) { return data.Length - count; } }
        }

        /// <summary>
        /// Appends one byte; returns false when the buffer is full.
        /// </summary>
        public bool Write(byte b)
        {
            lock (sync)
            {
                if (count >= data.Length)
                {
                    return false;
                }
                data[(head + count) % data.Length] = b;
                ++count;
                return true;
            }
        }

        /// <summary>
        /// Copies up to count bytes and returns how many were copied.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            lock (sync)
            {
                int n = Math.Min(count, this.count);
                for (int i = 0; i < n; ++i)
                {
                    buffer[offset + i] = data[(head + i) % data.Length];
                }
                head = (head + n) % data.Length;
                this.count -= n;
                return n;
            }
        }

        /// <summary>
        /// Returns the next complete line without its '\n', or null, consuming nothing, when no
        /// complete line is buffered.
        /// </summary>
        public string ReadLine()
        {
            lock (sync)
            {
                for (int i = 0; i < count; ++i)
                {
                    if (data[(head + i) % data.Length] == (byte)'\n')
                    {
                        byte[] line = new byte[i];
                        Read(line, 0, i);
                        head = (head + 1) % data.Length;
                        --count;
                        return Encoding.GetEncoding(28591).GetString(line);
                    }
                }
                return null;
            }
        }
    }
}
