/*
 * Builds XModem-CRC packets for a fixed block size. Each EncodePacket call copies the data into
 * one shared buffer, pads it with 0xFF, prefixes SOH and a sequence number with its complement,
 * and appends a big-endian CRC-16. Numbering restarts at 1 with the first packet after
 * construction or Reset.
 */
using System;

namespace FENVERIA
{
  /// <summary>
  /// Unified format: [SOH][SEQNO][~SEQNO]{Block}[CRC][CRC]
  ///   all one byte unless declared bigger;
  /// SOH: XModem signature, 0x01
  /// </summary>
  class XModem
  {
    private byte curSeqNo;
    private byte[] curPacket;
    private int packetLength;
    private bool inTransmission;

    public XModem(int bufferLength)
    {
      // Five framing bytes surround the data, so 128 data bytes give a 133-byte packet.
      packetLength = bufferLength + 5;
      curPacket = new byte[packetLength];
      inTransmission = false;
    }

    private static UInt16 CalcCRC(byte[] buffer, int start,int length)
    {
      // CRC-16 with polynomial 0x1021 and start value 0, shifting most significant bit first, as
      // XModem-CRC uses.
      const UInt16 cPoly = 0x1021;
      UInt16 acumulator = 0;

      for (int indx = start; indx < start + length; indx++) {
        acumulator = (UInt16)(acumulator ^ (UInt16)(buffer[indx] << 8));

        for (int cnt = 0; cnt < 8; cnt++) {
          if ((acumulator & 0x8000) > 0)
            acumulator = (UInt16)((acumulator << 1) ^ cPoly);
          else
            acumulator <<= 1;
        }
      }
      return acumulator;
    }

    private bool Encode(byte[] buf, int bufferLength, byte seqno)
    {
      if (bufferLength > packetLength - 5) return false;

      curPacket[0] = 0x01;        // Xmodem header (SOH)
      curPacket[1] = seqno;       // packet sequence number
      curPacket[2] = (byte)~seqno;
      int indx;
      for (indx = 0; indx < bufferLength; indx++)
        curPacket[3 + indx] = buf[indx];
      for (indx = 3 + bufferLength; indx < curPacket.Length - 2; indx++)
        curPacket[indx] = (byte)0xFF;

      // The CRC covers the whole data block including padding, but not the three header bytes.
      UInt16 xCRC = CalcCRC(curPacket, 3, packetLength - 5);
      curPacket[curPacket.Length - 2] = (byte)(xCRC >> 8);
      curPacket[curPacket.Length - 1] = (byte)(xCRC & 0x000000FF);
      return true;
    }

    public void Reset()
    {
      inTransmission = false;
    }

    public byte[] EncodePacket(byte[] buffer, int bufferLength)
    {
      if ((buffer == null) || (bufferLength > packetLength - 5))
        return null;

      if (!inTransmission)
      {
        curSeqNo = 0;
        inTransmission = true;
      }
      // Pre-increment makes the first packet number 1; the byte wraps from 255 to 0.
      if (!Encode(buffer, bufferLength, ++curSeqNo))
      {
        inTransmission = false;
        return null;
      }
      // The same array is returned every time, so its content changes with the next call.
      return curPacket;
    }

    public byte[] GetCurPacket()
    {
      if (!inTransmission) return null;

      return curPacket;
    }
  }
}
