using System;
using System.Collections.Generic;
using Xunit;

namespace FENVERIA.Tests
{
  public class CoreTests
  {
    [Fact]
    public void RingBufferKeepsPartialLineUntilComplete()
    {
      RingBuffer rb = new RingBuffer(16);
      foreach (byte b in System.Text.Encoding.ASCII.GetBytes("AB\r\nC"))
        rb.Write(b);
      Assert.Equal("AB\r", rb.ReadLine());
      Assert.Null(rb.ReadLine());
      rb.Write((byte)'\n');
      Assert.Equal("C", rb.ReadLine());
    }
  }
}
