using System;
using System.Runtime.InteropServices;
using Xunit;

namespace DradaTix.Tests
{
    /// <summary>
    /// The MF parameter block as native code meets it in the memory behind StructPointer.
    /// </summary>
    public class MFBaseTests
    {
        // Offsets in MF_Base, Pack 1, 64-bit: three Int32, dwNotifyType, dwTimeout, two IntPtr,
        // wErrorEject, two 3-byte buzzer arrays, bUseNVMemory, cPortName[256], wSuccessEject.
        private const Int32 OFFSET_RET = 8;
        private const Int32 OFFSET_NOTIFY_TYPE = 12;
        private const Int32 OFFSET_TIMEOUT = 16;
        private const Int32 OFFSET_ERROR_EJECT = 36;
        private const Int32 OFFSET_PORT_NAME = 45;
        private const Int32 OFFSET_SUCCESS_EJECT = 301;

        [Fact]
        public void BlockCarriesSettingsOutAndResultsBack()
        {
            MFBase block = new MFBase();
            block.Timeout = 5000;
            block.ErrorEject = MfEjectType.MF_EJECT_HOLD;
            block.SuccessEject = MfEjectType.MF_EJECT_RELEASE;

            IntPtr ptr = block.StructPointer;
            Assert.Equal(303, Marshal.ReadInt32(ptr, 0));
            Assert.Equal(0x0101, Marshal.ReadInt32(ptr, 4));
            Assert.Equal(1, Marshal.ReadInt32(ptr, OFFSET_NOTIFY_TYPE));
            Assert.Equal(5000, Marshal.ReadInt32(ptr, OFFSET_TIMEOUT));
            Assert.Equal(1, Marshal.ReadInt16(ptr, OFFSET_ERROR_EJECT));
            Assert.Equal(2, Marshal.ReadInt16(ptr, OFFSET_SUCCESS_EJECT));

            // What the native library writes back, read only after Update.
            Marshal.WriteInt32(ptr, OFFSET_RET, (Int32)ErrorCode.ERR_NO_PAPER);
            Byte[] name = { (Byte)'C', (Byte)'O', (Byte)'M', (Byte)'1', 0 };
            Marshal.Copy(name, 0, ptr + OFFSET_PORT_NAME, name.Length);
            Marshal.WriteInt32(ptr, OFFSET_NOTIFY_TYPE, 0);
            Assert.Equal(ErrorCode.SUCCESS, block.Ret);
            block.Timeout = 100;
            block.Update();

            Assert.Equal(ErrorCode.ERR_NO_PAPER, block.Ret);
            Assert.Equal("COM1", block.PortName);
            Assert.Equal(5000, block.Timeout);
            Assert.Equal(MfEjectType.MF_EJECT_RELEASE, block.SuccessEject);
            Assert.Equal(1, Marshal.ReadInt32(block.StructPointer, OFFSET_NOTIFY_TYPE));
        }
    }
}
