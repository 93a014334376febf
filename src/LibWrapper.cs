/*
 * Declares static P/Invoke entry points into one native library, grouped by the section markers.
 * Most calls return the native result as an ErrorCode and take an Int32 handle first. Struct
 * arguments travel as IntPtr values, which can come from MF.StructPointer. Buffers travel as
 * pinned arrays, most with a length passed beside them. Status callbacks are managed delegates
 * that native code calls through a function pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace DradaTix
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to the assembly; it holds only static
    /// extern methods and delegate types, with no instance state.
    /// </summary>
    class LibWrapper
    {
        /// <summary>
        /// DllImport needs a compile-time constant, so the library name is kept here once. The
        /// runtime loads the library by this name on the first call of any method below. If it
        /// cannot be found, that call throws DllNotFoundException; a missing export throws
        /// EntryPointNotFoundException.
        /// </summary>
        private const string m_strLibrary = "PLQStatusApi.dll";

        // *********** Begin PLQStatusApi.dll Common ***********                    
        [DllImport(m_strLibrary)]
        public static extern Int32 BiOpenMonPrinter(
            Int32 nType
            , String pName
            );

        /// <summary>
        /// Returning ErrorCode casts the native return value straight onto the enum with no check,
        /// so a code with no enum member arrives as its raw number.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiCloseMonPrinter(Int32 iHandle);

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiResetPrinter(Int32 iHandle);

        /// <summary>
        /// The out parameter reaches native code as a pointer to a 4-byte integer for the library
        /// to fill, so C# needs no initial value for it.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiGetStatus(
            Int32 iHandle
            , out Int32 asb
            );

        // Callback for BiSetStatusBackFunctionEx
        public delegate Int32 Callback(
            Int32 asb,
            String portName
            );

        /// <summary>
        /// The marshaler builds a native function pointer from the delegate, using the platform
        /// default calling convention because Callback carries no UnmanagedFunctionPointer
        /// attribute. That pointer is valid only while the delegate is alive, so keep the delegate
        /// in a field for as long as the library may call it. A delegate reachable only from this
        /// argument can be garbage-collected, and a later callback would then land in freed code.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSetStatusBackFunctionEx(
            Int32 iHandle, 
            [MarshalAs(UnmanagedType.FunctionPtr)] Callback callback
            );

        // Callback for BiSetMultiStatusBackFunction
        public delegate Int32 MultiCallback(
            UInt32 dwStatusType,
            UInt32 dwStatus,
            String lpcPortName
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiCancelStatusBack(Int32 iHandle);

        // *********** End PLQStatusApi.dll Common ***********                    

        // *********** Begin PLQStatusApi.dll BASE ***********                    
        [DllImport(m_strLibrary)]
        internal static extern ErrorCode BiSCNMICRFunction(
            Int32 iHandle
            , IntPtr ptr
            , UInt16 wFunction
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSCNMICRCancelFunction(
            Int32 iHandle
            , UInt16 wEjectType
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSCNSelectScanFace(
            Int32 iHandle
            , Byte bFace
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNEnable(
            Byte bStoreType
            );

        /// <summary>
        /// bThreshold is SByte and so covers -128 to 127, while the other three are unsigned bytes;
        /// BiSCNGetImageQuality returns the same four values in the same order and types.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSCNSetImageQuality(
            Int32 iHandle
            , Byte bColorDepth
            , SByte bThreshold
            , Byte bColor
            , Byte bExOption
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSCNSetImageFormat(
            Int32 iHandle
            , Byte bFormat
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNSetAutoSize(
            Int32 iHandle
            ,Byte bCapAutoSize
            );

        /// <summary>
        /// pBuffSize goes by address, so the native side can read it and overwrite it; as a Byte it
        /// can express at most 255. pBuff is a blittable array, so it is pinned for the call rather
        /// than copied, and bytes the library writes show up in the caller's array.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiGetPrnCapability(
            Int32 iHandle
            , Byte prnID
            , ref Byte pBuffSize
            , Byte[] pBuff
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSCNGetImageQuality(
            Int32 iHandle
            , out Byte pColorDepth
            , out SByte pThreshold
            , out Byte pColor
            , out Byte pExOption
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSCNGetImageFormat(
            Int32 iHandle
            , out Byte pFormat
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNGetDocumentSize(
            Int32 iHandle
            , out UInt16 pDocumentWidth
            , out UInt16 pDocumentHeight
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNSetDocumentSize(
            Int32 iHandle
            , UInt16 wDocumentWidth
            , UInt16 wDocumentHeight
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNGetAutoSize(
            Int32 iHandle
            , out Byte pCapAutoSize
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNGetRotate(
            Int32 iHandle
            , out Byte pCapRotate
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNSetRotate(
            Int32 iHandle
            , Byte bCapRotate
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNDefineCropArea(
            Int32 iHandle
            , Byte bCropAreaID
            , UInt16 wStartX
            , UInt16 wStartY
            , UInt16 wEndX
            , UInt16 wEndY
            );

        /// <summary>
        /// Both strings are marshaled as input-only ANSI copies, so any change the library makes to
        /// that memory never reaches the managed String; a null String is passed as a null pointer.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNStoreImage(
            Int32 iHandle
            , Int32 dwFileIndex
            , String pFileID
            , String pImageTagData
            , Byte bCropAreaID
            );

        /// <summary>
        /// The array's own length is not marshaled, so pImageSize, passed by address in both
        /// directions, is the only size the library receives for pImageData.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNRetrieveImage(
            Int32 iHandle
            , Int32 dwFileIndex
            , String pFileID
            , String pImageTagData
            , ref Int32 pImageSize //[in,out]
            , Byte[] pImageData
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNClearImage(
            Int32 iHandle
            , Byte bFlag
            , Int32 dwFileIndex
            , String pFileID
            , String pImageTagData
            );
        // *********** End PLQStatusApi.dll BASE ***********                    

        // *********** Begin PLQStatusApi.dll MICR ***********                    

        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiSCNMICRFunctionContinuously(
            Int32 iHandle
            , IntPtr lpvStruct
            , UInt16 wFunction
            );

        /// <summary>
        /// A pointer from MF.StructPointer holds a fresh copy of the managed struct. The managed
        /// fields change only when MF.Update copies the unmanaged block back after the call.
        /// </summary>
        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiSCNMICRFunctionPostPrint(
            Int32 iHandle
            , IntPtr lpvStruct
            , UInt16 wFunction
            );
        // Callback for BiSCNMICRSetStatusBackFunction
        public delegate Int32 StatusCallback(
            Int32 dwTransactionNumber,
            Int16 wMainStatus,
            Int16 wSubStatus,
            String lpcPortName
            );

        /// <summary>
        /// This registration has the same delegate lifetime rule as BiSetStatusBackFunctionEx.
        /// Statuses arrive as signed 16-bit values, so a native 0x8000 shows up here as -32768.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSCNMICRSetStatusBackFunction(
           Int32 iHandle
           , [MarshalAs(UnmanagedType.FunctionPtr)] StatusCallback callback
           );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSCNMICRCancelStatusBack(Int32 iHandle);

        /// <summary>
        /// Whatever the library places behind ptMicr stays in unmanaged memory until the caller
        /// reads it with Marshal.PtrToStructure, as MFBase.Update does.
        /// </summary>
        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiGetMicrText(
            Int32 iHandle
            , Int32 dwTransactionNumber
            , IntPtr ptMicr
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiGetScanImage(
            Int32 iHandle
            , Int32 dwTransactionNumber
            , IntPtr ptScan
            );

        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiGetTransactionNumber(
            Int32 iHandle
            , out Int32 lpdwTransactionNumber
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSetTransactionNumber(
            Int32 iHandle
            , Int32 dwTransactionNumber
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiGetPrintStation(
            Int32 iHandle
            , out UInt16 lpwStation
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSetPrintStation(
            Int32 iHandle
            , UInt16 wStation
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiGetPrintPosition(
            Int32 iHandle
            , out UInt16 lpwHorizontal
            ,  out UInt16 lpwVertical
            );

        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiSetPrintPosition(
            Int32 iHandle
            , UInt16 wHorizontal
            , UInt16 wVertical
            );

        /// <summary>
        /// These blittable arrays are pinned and passed as pointers at their actual length, with no
        /// count alongside them. SizeConst = 3 neither resizes nor checks them.
        /// </summary>
        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiUpdateEndorseText(
            Int32 iHandle
            , [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] Int32[] lpString
            , [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] Int32[] dwAttribute
            , [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] Int16[] wFont
            , [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] Int16[] wFontSize
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiBufferedPrint(
            Int32 iHandle
            , Int32 dwFunction
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSetBehaviorToScnResult(
            Int32 iHandle
            , Byte bEject
            , Byte bStamp
            , Byte bNextCheck
            );

        /// <summary>
        /// writeLen and readLen travel beside the arrays because array lengths are not marshaled,
        /// and readLen goes by address so the native side can overwrite it. The Boolean is
        /// marshaled as a 4-byte Win32 BOOL, the P/Invoke default.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiDeviceIO(
            Int32 iHandle
            , Int32 writeLen
            , Byte[] writeCmd 
            , ref Int32 readLen
            , Byte[] readBuff 
            , Int32 timeout
            , Boolean nullTerminate
            , Byte option
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiGetOcrABText(
            Int32 iHandle
            , UInt32 dwTransactionNumber
            , Byte bImageSource
            , String szFileName
            , IntPtr ptOcrAB
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiGetVersion(
            Int32 iDriverType
            , Int32 iType
            , IntPtr ptVersion
            );
        // *********** End PLQStatusApi.dll MICR ***********                    

        // *********** Begin PLQStatusApi.dll SCAN ***********                    

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNGetDeSkew(
            Int32 iHandle
            , out UInt16 lpwAngle
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiESCNSetDeSkew(
            Int32 iHandle
            , UInt16 wAngle
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSetNumberOfDocuments(
            Int32 iHandle
            , Byte bNumber
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiMICRClearSpaces(
            Int32 iHandle
            , Byte bRemoveSpace
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSetOcrABAreaOrigin(
            Int32 iHandle
            , Byte bOrigin
            );

        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiSetEndorseDirection(
            Int32 iHandle
            , Byte bDirection
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiGetBarcodeData(
            Int32 iHandle
            , UInt32 dwTransactionNumber
            , IntPtr ptBarcode
            );

        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiDecodeBarcode(
            Int32 iHandle
            , String szFileName
            , IntPtr ptBarcode
            );

        /// <summary>
        /// The array's length is not sent, so uiBufferSize is the only size the native side sees
        /// and must not exceed pbImageBuffer.Length.
        /// </summary>
        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiDecodeBarcodeMemory(
            Int32 iHandle
            , byte[] pbImageBuffer
            , UInt32 uiBufferSize
            , IntPtr ptBarcode
            );
        // *********** End PLQStatusApi.dll SCAN ***********                    

        // *********** Begin PLQStatusApi.dll STATUS ***********                    

        [DllImport(m_strLibrary)]
         public static extern ErrorCode BiGetMultiStatus(
            Int32 iHandle
            , UInt32 dwStatusLength
            , UInt32[] lpdwStatuses
            );

        /// <summary>
        /// MultiCallback receives its port name as a managed copy of an ANSI string. As with the
        /// other registrations, the delegate must stay referenced while it is registered.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiSetMultiStatusBackFunction(
            Int32 iHandle
            , [MarshalAs(UnmanagedType.FunctionPtr)] MultiCallback pMultiStatusCB
            );

        // *********** End PLQStatusApi.dll STATUS ***********                    


        // *********** Begin PLQStatusApi.dll MSR ***********                    

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiMSRWSetting(
            Int32 iHandle
            , IntPtr pSetting
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiMSRWReadStripeData(
            Int32 iHandle
            , UInt32 dwTimeout
            );

        /// <summary>
        /// pbRead is pinned and written in place, with dwReadLength carrying its capacity. Both out
        /// values are written through pointers to 4-byte unsigned ints.
        /// </summary>
        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiMSRWGetStripeData(
            Int32 iHandle
            , UInt32 dwBlockNumber
            , Byte[] pbRead
            , UInt32 dwReadLength
            , out UInt32 pdwReturnLength
            , out UInt32 pdwDetail
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiMSRWWriteStripeData(
            Int32 iHandle
            , UInt32 dwTimeout
            , Byte[] lpWrite
            , UInt32 dwLength
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiMSRWClearStripeData(
            Int32 iHandle
            , UInt32 dwTimeout
            );
        // *********** End PLQStatusApi.dll MSR ***********                    

        // *********** Begin PLQStatusApi.dll MF ***********                    

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiEjectPaper(
              Int32 iHandle
            , UInt16 wEjectType
            , UInt32 dwTimeout
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiLockPort(
              Int32 iHandle
            , UInt32 dwTimeout
            );

        [DllImport(m_strLibrary)]
        public static extern ErrorCode BiUnlockPort(Int32 iHandle);
        // *********** End PLQStatusApi.dll MF ***********                    
    }
}
