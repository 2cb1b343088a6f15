using System;

namespace FENVERIA
{
    /// <summary>
    /// u-blox UBX framing: B5 62 | class | id | length (LE u16) | payload | CK_A CK_B, where the
    /// checksum is the 8-bit Fletcher sum over class .. payload.
    /// </summary>
    public static class UBX
    {
        /// <summary>
        /// Builds a packet from count payload bytes starting at offset.
        /// </summary>
        public static byte[] CreatePacket(byte msgClass, byte msgId, byte[] payload, int offset, int count)
        {
            byte[] packet = new byte[count + 8];
            packet[0] = 0xB5;
            packet[1] = 0x62;
            packet[2] = msgClass;
            packet[3] = msgId;
            packet[4] = (byte)(count & 0xFF);
            packet[5] = (byte)(count >> 8);
            if (count > 0)
            {
                Array.Copy(payload, offset, packet, 6, count);
            }
            byte ckA, ckB;
            Checksum(packet, 2, count + 4, out ckA, out ckB);
            packet[count + 6] = ckA;
            packet[count + 7] = ckB;
            return packet;
        }

        /// <summary>
        /// Checks sync bytes, length and checksum of a whole packet.
        /// </summary>
        public static bool IsValidPacket(byte[] packet)
        {
            if (packet.Length < 8 || packet[0] != 0xB5 || packet[1] != 0x62)
            {
                return false;
            }
            int len = packet[4] | (packet[5] << 8);
            if (packet.Length != len + 8)
            {
                return false;
            }
            byte ckA, ckB;
            Checksum(packet, 2, len + 4, out ckA, out ckB);
            return packet[len + 6] == ckA && packet[len + 7] == ckB;
        }

        private static void Checksum(byte[] buf, int offset, int count, out byte ckA, out byte ckB)
        {
            ckA = 0;
            ckB = 0;
            for (int i = offset; i < offset + count; ++i)
            {
                ckA += buf[i];
                ckB += ckA;
            }
        }
    }
}
