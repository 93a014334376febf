using System;
using DradaTix;

namespace Example
{
    /// <summary>
    /// Opens the printer named on the command line, runs one document through an MF block and
    /// prints each step's result, as the rest of the program would.
    /// </summary>
    class Program
    {
        static Int32 Main(String[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: Example <printer name>");
                return 1;
            }
            Int32 handle = LibWrapper.BiOpenMonPrinter((Int32)OpenType.TYPE_PRINTER, args[0]);
            if (handle <= 0)
            {
                Console.WriteLine("BiOpenMonPrinter: " + (ErrorCode)handle);
                return 1;
            }
            Console.WriteLine("BiOpenMonPrinter: handle " + handle);

            // Held in a local until the callback is cancelled, so that it is not collected.
            LibWrapper.Callback callback = (asb, portName) =>
            {
                Console.WriteLine("status of " + portName + ": 0x" + asb.ToString("X4"));
                return 0;
            };
            Console.WriteLine("BiSetStatusBackFunctionEx: " + LibWrapper.BiSetStatusBackFunctionEx(handle, callback));

            MFBase block = new MFBase();
            block.Timeout = 5000;
            block.ErrorEject = MfEjectType.MF_EJECT_HOLD;
            block.SuccessEject = MfEjectType.MF_EJECT_OUT;
            Console.WriteLine("BiSCNMICRFunction: " + LibWrapper.BiSCNMICRFunction(handle, block.StructPointer, 0));
            block.Update();
            LibWrapper.BiGetTransactionNumber(handle, out Int32 transaction);
            Console.WriteLine("Ret " + block.Ret + ", PortName " + block.PortName + ", transaction " + transaction);

            Console.WriteLine("BiEjectPaper: " + LibWrapper.BiEjectPaper(handle, (UInt16)block.SuccessEject, 5000));
            LibWrapper.BiGetStatus(handle, out Int32 status);
            Console.WriteLine("BiGetStatus: 0x" + status.ToString("X4"));

            LibWrapper.BiCancelStatusBack(handle);
            GC.KeepAlive(callback);
            Console.WriteLine("BiCloseMonPrinter: " + LibWrapper.BiCloseMonPrinter(handle));
            Console.WriteLine("BiGetStatus on the closed handle: " + LibWrapper.BiGetStatus(handle, out status));
            return 0;
        }
    }
}
