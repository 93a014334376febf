/*
 * Drives LibWrapper's native calls through whole printer sessions and pins the answer each call is
 * expected to give. Three helpers do the shared work: Open asserts a usable handle, RunDocument
 * passes a fresh MFBase block to BiSCNMICRFunction, and Status reads the raw status word. Each
 * test opens its own port name, checks every return as an ErrorCode and closes each handle it
 * opened, since reopening a name that is still open is expected to give ERR_ALREADY_OPEN.
 * Delegates handed to native code are kept alive with GC.KeepAlive until after their cancel and
 * close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace DradaTix.Tests
{
    /// <summary>
    /// Each test opens a printer through LibWrapper, makes its calls and closes it,
    /// against the stand-in for PLQStatusApi.dll. The tests of one class run one at a time, as the
    /// stand-in needs.
    /// </summary>
    public class LibWrapperTests
    {
        /// <summary>
        /// BiOpenMonPrinter returns failures in the same Int32 as a handle, so a zero or negative
        /// value fails the test here instead of being used later as a handle.
        /// </summary>
        private static Int32 Open(String name)
        {
            Int32 handle = LibWrapper.BiOpenMonPrinter((Int32)OpenType.TYPE_PRINTER, name);
            Assert.True(handle > 0);
            return handle;
        }

        /// <summary>
        /// The fresh block keeps its default settings and is never Updated, so only the call's
        /// return code is checked.
        /// </summary>
        private static void RunDocument(Int32 handle)
        {
            MFBase block = new MFBase();
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNMICRFunction(handle, block.StructPointer, 0));
        }

        /// <summary>
        /// Tests only compare these status words for equality and never decode their bits.
        /// </summary>
        private static Int32 Status(Int32 handle)
        {
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetStatus(handle, out Int32 asb));
            return asb;
        }

        [Fact]
        public void PrinterSessionOpensResetsAndCloses()
        {
            Int32 handle = Open("Session");
            // The idle status is recorded first so that both the change after the run and the
            // return after the reset can be checked against it.
            Int32 waiting = Status(handle);
            RunDocument(handle);
            Assert.NotEqual(waiting, Status(handle));

            // The reset is expected to restore the exact idle word, not just some other value.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiResetPrinter(handle));
            Assert.Equal(waiting, Status(handle));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
        }

        [Fact]
        public void SessionErrorsArriveAsErrorCodes()
        {
            // An unaccepted open type is reported through the returned Int32, so it is compared
            // with the enum cast to Int32 rather than as an ErrorCode.
            Assert.Equal((Int32)ErrorCode.ERR_TYPE, LibWrapper.BiOpenMonPrinter(1, "WrongType"));
            Int32 handle = Open("Twice");
            // A second open of a name that is already open must fail instead of handing out a
            // second handle.
            Assert.Equal((Int32)ErrorCode.ERR_ALREADY_OPEN,
                LibWrapper.BiOpenMonPrinter((Int32)OpenType.TYPE_PRINTER, "Twice"));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));

            // Once closed, the old handle number is refused by every call, a second close
            // included, and handle 0 gets the same ERR_HANDLE.
            Assert.Equal(ErrorCode.ERR_HANDLE, LibWrapper.BiGetStatus(handle, out _));
            Assert.Equal(ErrorCode.ERR_HANDLE, LibWrapper.BiCloseMonPrinter(handle));
            Assert.Equal(ErrorCode.ERR_HANDLE, LibWrapper.BiEjectPaper(0, 0, 0));
        }

        [Fact]
        public void StatusCallbacksReportEachChangeUntilCancelled()
        {
            Int32 handle = Open("Notify");
            // Each list records its callback's arguments in arrival order, so reports can be
            // matched against direct status reads.
            var statuses = new List<(Int32 Status, String Name)>();
            var multi = new List<(UInt32 Type, UInt32 Status, String Name)>();
            var runs = new List<(Int32 Transaction, Int16 Main, String Name)>();
            LibWrapper.Callback callback = (asb, portName) =>
            {
                statuses.Add((asb, portName));
                return 0;
            };
            LibWrapper.MultiCallback multiCallback = (type, status, portName) =>
            {
                multi.Add((type, status, portName));
                return 0;
            };
            LibWrapper.StatusCallback statusCallback = (transaction, main, sub, portName) =>
            {
                runs.Add((transaction, main, portName));
                return 0;
            };

            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSetStatusBackFunctionEx(handle, callback));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSetMultiStatusBackFunction(handle, multiCallback));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNMICRSetStatusBackFunction(handle, statusCallback));
            // Registering is expected to produce exactly one immediate report of the current
            // status and port name before any document runs.
            Assert.Equal(new[] { (Status(handle), "Notify") }, statuses);
            RunDocument(handle);

            // After the run, each callback's last report must match this read: as Int32 for the
            // plain callback, as UInt32 with type 0 for the multi callback, and truncated to Int16
            // beside the current transaction number for the MICR callback, which must have fired
            // exactly once.
            Int32 inside = Status(handle);
            Assert.Equal((inside, "Notify"), statuses.Last());
            Assert.Equal(((UInt32)0, (UInt32)inside, "Notify"), multi.Last());
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetTransactionNumber(handle, out Int32 transaction));
            Assert.Equal(new[] { (transaction, (Int16)inside, "Notify") }, runs);
            // BiGetMultiStatus fills a caller-owned array of the given count, and only the first
            // slot is checked against the current status.
            UInt32[] kept = new UInt32[2];
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetMultiStatus(handle, 2, kept));
            Assert.Equal((UInt32)inside, kept[0]);

            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCancelStatusBack(handle));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNMICRCancelStatusBack(handle));
            // The total is taken after both cancels, and a later eject and a further run must add
            // nothing to any of the three lists.
            Int32 counted = statuses.Count + multi.Count + runs.Count;
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiEjectPaper(handle, 0, 0));
            RunDocument(handle);
            Assert.Equal(counted, statuses.Count + multi.Count + runs.Count);
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
            // KeepAlive comes after the close, so no delegate can be collected while native code
            // may still call it.
            GC.KeepAlive(callback);
            GC.KeepAlive(multiCallback);
            GC.KeepAlive(statusCallback);
        }

        [Fact]
        public void DocumentRunsThroughTheMFBlock()
        {
            Int32 handle = Open("Run");
            MFBase block = new MFBase();
            // Settings go into the block before its pointer is passed. Update then runs after the
            // call, so Ret and PortName show what native code wrote, and the port name should
            // equal the name used to open.
            block.Timeout = 3000;
            block.ErrorEject = MfEjectType.MF_EJECT_HOLD;
            block.SuccessEject = MfEjectType.MF_EJECT_OUT;
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNMICRFunction(handle, block.StructPointer, 0));
            block.Update();
            Assert.Equal(ErrorCode.SUCCESS, block.Ret);
            Assert.Equal("Run", block.PortName);
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiEjectPaper(handle, (UInt16)MfEjectType.MF_EJECT_OUT, 0));
            // Once the document has gone out, a second eject is expected to find no paper.
            Assert.Equal(ErrorCode.ERR_NO_PAPER, LibWrapper.BiEjectPaper(handle, 0, 0));

            // Setting 100 and then making one PostPrint run gives 101, so a run advances the
            // number by one from the value set.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSetTransactionNumber(handle, 100));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNMICRFunctionPostPrint(handle, block.StructPointer, 0));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetTransactionNumber(handle, out Int32 transaction));
            Assert.Equal(101, transaction);
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiEjectPaper(handle, 0, 0));
            // Read after the eject, this is the idle reference that the continuous run is checked
            // against.
            Int32 waiting = Status(handle);

            // The continuous run goes on after its document is ejected, until it is cancelled.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNMICRFunctionContinuously(handle, block.StructPointer, 0));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiEjectPaper(handle, 0, 0));
            Assert.NotEqual(waiting, Status(handle));
            // Only the cancel, which takes an eject type, brings the status back to idle.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNMICRCancelFunction(handle, (UInt16)MfEjectType.MF_EJECT_OUT));
            Assert.Equal(waiting, Status(handle));

            Int32 other = Open("RunOther");
            // The port lock follows the handle. While one handle holds it, another handle's
            // attempt gets ERR_LOCKED, and after the unlock the other handle can take it.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiLockPort(handle, 0));
            Assert.Equal(ErrorCode.ERR_LOCKED, LibWrapper.BiLockPort(other, 0));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiUnlockPort(handle));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiLockPort(other, 0));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiUnlockPort(other));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(other));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
        }

        [Fact]
        public void DocumentRunRefusesABadBlockOrEjectType()
        {
            Int32 handle = Open("BadRun");
            MFBase block = new MFBase();
            IntPtr ptr = block.StructPointer;
            // A fresh block holds 303 in its first Int32, which is the packed size (wSuccessEject
            // at offset 301 plus its two bytes), so writing 298 there is expected to be refused.
            Marshal.WriteInt32(ptr, 0, 298);
            Assert.Equal(ErrorCode.ERR_PARAM, LibWrapper.BiSCNMICRFunction(handle, ptr, 0));

            // Eject type 7 is expected to be refused both inside a block and as a direct eject
            // argument.
            block.SuccessEject = (MfEjectType)7;
            Assert.Equal(ErrorCode.ERR_PARAM, LibWrapper.BiSCNMICRFunction(handle, block.StructPointer, 0));
            Assert.Equal(ErrorCode.ERR_PARAM, LibWrapper.BiEjectPaper(handle, 7, 0));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
        }

        [Fact]
        public void ScannerSettingsComeBackAsSet()
        {
            Int32 handle = Open("Scanner");
            // Every setting is written first and then read back. The threshold travels as SByte so
            // that -5 survives, and the document size travels as UInt16 so that 2100 by 990 fits.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNSelectScanFace(handle, (Byte)ScanSide.MF_SCAN_FACE_BACK));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNSetImageQuality(handle, 8, -5, 2, 1));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNSetImageFormat(handle, 3));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNSetAutoSize(handle, 1));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNSetDocumentSize(handle, 2100, 990));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNSetRotate(handle, (Byte)Rotate.CROP_ROTATE_LEFT));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNSetDeSkew(handle, 45));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSetNumberOfDocuments(handle, 10));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiMICRClearSpaces(handle, (Byte)RemoveSpace.CLEAR_SPACE_ENABLE));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSetOcrABAreaOrigin(handle, (Byte)OcrOrigin.OCR_ORIGIN_BOTTOM_RIGHT));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSetEndorseDirection(handle, 1));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSetBehaviorToScnResult(handle, 1, 0, 1));

            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNGetImageQuality(handle, out Byte depth, out SByte threshold, out Byte color, out Byte option));
            Assert.Equal(((Byte)8, (SByte)(-5), (Byte)2, (Byte)1), (depth, threshold, color, option));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSCNGetImageFormat(handle, out Byte format));
            Assert.Equal(3, format);
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNGetAutoSize(handle, out Byte autoSize));
            Assert.Equal(1, autoSize);
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNGetDocumentSize(handle, out UInt16 width, out UInt16 height));
            Assert.Equal(((UInt16)2100, (UInt16)990), (width, height));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNGetRotate(handle, out Byte rotate));
            Assert.Equal((Byte)Rotate.CROP_ROTATE_LEFT, rotate);
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNGetDeSkew(handle, out UInt16 angle));
            Assert.Equal(45, angle);

            // Scan face 2 is expected to be refused.
            Assert.Equal(ErrorCode.ERR_PARAM, LibWrapper.BiSCNSelectScanFace(handle, 2));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
        }

        [Fact]
        public void ImageStoreKeepsCroppedImagesByKey()
        {
            Int32 handle = Open("Images");
            // BiESCNEnable takes no handle, and memory storage has to be on before any image can
            // be stored.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNEnable((Byte)Storage.CROP_STORE_MEMORY));
            // Storing before any crop area is defined is expected to fail. Once area 2 has been
            // defined with 10, 10, 30, 15, the same store call with 2 as its last argument
            // succeeds.
            Assert.Equal(ErrorCode.ERR_NOT_FOUND, LibWrapper.BiESCNStoreImage(handle, 1, "ID", "TAG", 2));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNDefineCropArea(handle, 2, 10, 10, 30, 15));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNStoreImage(handle, 1, "ID", "TAG", 2));

            // size carries the buffer capacity in and the needed byte count out. A capacity of 10
            // is refused and size comes back as 100, so the retry with 100 succeeds and fills all
            // 100 bytes with 0xFF.
            Int32 size = 10;
            Byte[] image = new Byte[100];
            Assert.Equal(ErrorCode.ERR_BUFFER_SHORT, LibWrapper.BiESCNRetrieveImage(handle, 1, "ID", "TAG", ref size, image));
            Assert.Equal(100, size);
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNRetrieveImage(handle, 1, "ID", "TAG", ref size, image));
            Assert.All(image, pixel => Assert.Equal(0xFF, pixel));
            // A different tag under the same ID is expected to miss.
            Assert.Equal(ErrorCode.ERR_NOT_FOUND, LibWrapper.BiESCNRetrieveImage(handle, 1, "ID", "OTHER", ref size, image));

            // Flag 1 clears the images that match all three keys.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiESCNClearImage(handle, 1, 1, "ID", "TAG"));
            Assert.Equal(ErrorCode.ERR_NOT_FOUND, LibWrapper.BiESCNRetrieveImage(handle, 1, "ID", "TAG", ref size, image));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
        }

        [Fact]
        public void PrintSettingsAndBufferedPrint()
        {
            Int32 handle = Open("Printing");
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSetPrintStation(handle, (UInt16)PrintingStation.MF_ST_E_ENDORSEMENT_FRONT));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetPrintStation(handle, out UInt16 station));
            Assert.Equal((UInt16)PrintingStation.MF_ST_E_ENDORSEMENT_FRONT, station);
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiSetPrintPosition(handle, 120, 35));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetPrintPosition(handle, out UInt16 horizontal, out UInt16 vertical));
            Assert.Equal(((UInt16)120, (UInt16)35), (horizontal, vertical));
            // The four arrays run in parallel with three entries each, and only the colour and the
            // 10s are set.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiUpdateEndorseText(handle, new Int32[3],
                new[] { (Int32)PrintColor.MF_PRINT_BLACK, 0, 0 }, new Int16[3], new Int16[] { 10, 10, 10 }));

            // EXEC is refused before BUFFERING has started and accepted after it.
            Assert.Equal(ErrorCode.ERR_PARAM, LibWrapper.BiBufferedPrint(handle, (Int32)PrintBuffer.MF_PRT_EXEC));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiBufferedPrint(handle, (Int32)PrintBuffer.MF_PRT_BUFFERING));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiBufferedPrint(handle, (Int32)PrintBuffer.MF_PRT_EXEC));

            // length carries the 5-byte capacity in and the count of bytes written out, and only
            // that many bytes are decoded.
            Byte length = 5;
            Byte[] capability = new Byte[length];
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetPrnCapability(handle, 1, ref length, capability));
            Assert.Equal("Print", Encoding.ASCII.GetString(capability, 0, length));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
        }

        [Fact]
        public void DeviceIOEchoesTheCommand()
        {
            Int32 handle = Open("DeviceIO");
            Byte[] command = { 0x1B, 0x76 };
            Byte[] read = { 9, 9, 9, 9 };
            Int32 readLength = read.Length;
            // readLength goes in as capacity 4 and comes back as 2. The echoed bytes fill the
            // first two slots, the third is zeroed and the fourth keeps its 9.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiDeviceIO(handle, 2, command, ref readLength, read, 1000, true, 0));
            Assert.Equal(2, readLength);
            Assert.Equal(new Byte[] { 0x1B, 0x76, 0, 9 }, read);

            // A capacity equal to the command length is expected to be refused as too short.
            readLength = 2;
            Assert.Equal(ErrorCode.ERR_BUFFER_SHORT, LibWrapper.BiDeviceIO(handle, 2, command, ref readLength, read, 1000, true, 0));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
        }

        [Fact]
        public void MagneticStripeReadsBackWhatWasWritten()
        {
            Int32 handle = Open("Stripe");
            // The MSRW setting takes an MFBase pointer just like the document calls do.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiMSRWSetting(handle, new MFBase().StructPointer));
            Byte[] written = Encoding.ASCII.GetBytes("1234567890");
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiMSRWWriteStripeData(handle, 1000, written, (UInt32)written.Length));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiMSRWReadStripeData(handle, 1000));

            Byte[] read = new Byte[32];
            // After a write and a read, track 0 returns the same 10 bytes and reports their count
            // in length, while track 1 is refused.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiMSRWGetStripeData(handle, 0, read, 32, out UInt32 length, out _));
            Assert.Equal(written, read.Take((Int32)length));
            Assert.Equal(ErrorCode.ERR_PARAM, LibWrapper.BiMSRWGetStripeData(handle, 1, read, 32, out _, out _));

            // After a clear and a fresh read, track 0 reports a length of 0.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiMSRWClearStripeData(handle, 1000));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiMSRWReadStripeData(handle, 1000));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiMSRWGetStripeData(handle, 0, read, 32, out length, out _));
            Assert.Equal(0u, length);
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
        }

        [Fact]
        public void RecognitionResultsAnswerThroughTheBlockHeader()
        {
            Int32 handle = Open("Results");
            RunDocument(handle);
            // The result calls look up the run by the transaction number it was given and write
            // into a separate result block.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetTransactionNumber(handle, out Int32 transaction));
            MFBase result = new MFBase();

            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetMicrText(handle, transaction, result.StructPointer));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetScanImage(handle, transaction, result.StructPointer));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetOcrABText(handle, (UInt32)transaction,
                (Byte)OcrImageSource.OCR_SOURCE_TRANSACTION_NUMBER, null, result.StructPointer));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetBarcodeData(handle, (UInt32)transaction, result.StructPointer));
            // The test assembly's own path serves as a file that surely exists, and a missing path
            // gives ERR_NOT_FOUND.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiDecodeBarcode(handle, typeof(MFBase).Assembly.Location, result.StructPointer));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiDecodeBarcodeMemory(handle, new Byte[] { 1 }, 1, result.StructPointer));
            // The version query takes 0 where the other calls take a handle.
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiGetVersion(0, (Int32)VersionType.VERSION_TYPE_DRIVER, result.StructPointer));

            // An unknown transaction fails both as the return value and in the block's Ret, which
            // becomes visible only after Update.
            Assert.Equal(ErrorCode.ERR_NOT_FOUND, LibWrapper.BiGetMicrText(handle, transaction + 1, result.StructPointer));
            result.Update();
            Assert.Equal(ErrorCode.ERR_NOT_FOUND, result.Ret);
            Assert.Equal(ErrorCode.ERR_NOT_FOUND, LibWrapper.BiDecodeBarcode(handle, "no such file", result.StructPointer));
            // Version type 2 is expected to be refused.
            Assert.Equal(ErrorCode.ERR_PARAM, LibWrapper.BiGetVersion(0, 2, result.StructPointer));
            Assert.Equal(ErrorCode.SUCCESS, LibWrapper.BiCloseMonPrinter(handle));
        }
    }
}
