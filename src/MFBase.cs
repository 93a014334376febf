using System;
using System.Runtime.InteropServices;

namespace DradaTix
{
    /// <summary>
    /// Parameter block shared by device operations; the native library reads and writes it through
    /// StructPointer.
    /// </summary>
    public class MFBase : MF
    {
        private const Int32 MF_BASE_VERSION01 = 257;
        private const Int32 MF_BUZZER_TYPE_MAX = 3;
        private const UInt32 MF_BASE_MESSAGE_NO_MESSAGE = 1;

        private MF_Base m_Struct;

        public Int32 Version
        {
            get { return m_Struct.iVersion; }
        }

        public ErrorCode Ret
        {
            get { return (ErrorCode)m_Struct.iRet; }
        }

        public Int32 Timeout
        {
            get { return m_Struct.dwTimeout; }
            set { m_Struct.dwTimeout = value; }
        }

        public MfEjectType ErrorEject
        {
            get { return (MfEjectType)m_Struct.wErrorEject; }
            set { m_Struct.wErrorEject = (UInt16)value; }
        }

        public String PortName
        {
            get { return new String(m_Struct.cPortName).TrimEnd('\0'); }
        }

        public MfEjectType SuccessEject
        {
            get { return (MfEjectType)m_Struct.wSuccessEject; }
            set { m_Struct.wSuccessEject = (UInt16)value; }
        }

        /// <summary>
        /// The size is computed from the struct type, so allocating before the fields are set still
        /// gives the right size.
        /// </summary>
        public MFBase()
        {
            m_ptrToStruct = Marshal.AllocCoTaskMem(Marshal.SizeOf(m_Struct));
            m_Struct = new MF_Base();
            // Records the marshalled size, 295 bytes on 32-bit and 303 on 64-bit with Pack 1, so
            // the library can check which layout it was given.
            m_Struct.iSize = Marshal.SizeOf(m_Struct);
            m_Struct.iVersion = MF_BASE_VERSION01;
            m_Struct.iRet = (Int32)ErrorCode.SUCCESS;
            m_Struct.wErrorEject = (UInt16)MfEjectType.MF_EJECT_OUT;
            m_Struct.dwNotifyType = MF_BASE_MESSAGE_NO_MESSAGE;
            m_Struct.dwTimeout = 0;
            m_Struct.bUseNVMemory = 0;
            m_Struct.wSuccessEject = (UInt16)MfEjectType.MF_EJECT_OUT;
            // The round trip copies the initial fields into unmanaged memory and back, so the
            // managed copy matches what native code will read.
            CreatePtrToStruct();
            Update();
        }

        internal override void Update()
        {
            // Replaces the managed copy completely, so values set since the last CreatePtrToStruct
            // are lost unless StructPointer was read first.
            m_Struct = (MF_Base)Marshal.PtrToStructure(m_ptrToStruct, typeof(MF_Base));
        }

        internal override void CreatePtrToStruct()
        {
            // The notify type is forced to no-message on every copy, so any other value set
            // beforehand never reaches native code.
            m_Struct.dwNotifyType = MF_BASE_MESSAGE_NO_MESSAGE;
            Marshal.StructureToPtr(m_Struct, m_ptrToStruct, false);
        }

        /// <summary>
        /// Pack 1 removes all padding; the field order and sizes must match the native layout
        /// exactly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct MF_Base
        {
            internal Int32 iSize;             // size of this structure
            internal Int32 iVersion;          // MF_BASE_VERSION
            internal Int32 iRet;              // return code

            internal UInt32 dwNotifyType;      // notify type
            internal Int32 dwTimeout;         // timeout

            internal IntPtr lphNotifyEvent;   // handle of notice event
            internal IntPtr hProgressWnd;     // handle of progress message
            internal UInt16 wErrorEject;      // Eject command when generate an error

            /// <summary>
            /// The buzzer arrays are never assigned, so they marshal as zeroed bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MF_BUZZER_TYPE_MAX)]
            internal Byte[] bBuzzerHz;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MF_BUZZER_TYPE_MAX)]
            internal Byte[] bBuzzerCount;

            internal Byte bUseNVMemory;       // TRUE/FALSE = use NV Memory data/ unused NV Memory Data
            /// <summary>
            /// ByValArray of char marshals 256 single-byte characters in the ANSI character set,
            /// read back by PortName with trailing nulls trimmed.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal char[] cPortName;        // Destination Port for Cash Handling Unit(Cash Stacker)
            internal UInt16 wSuccessEject;    // Eject command when succeed

        }
    }
}
