/*
 * Contract for enumerating printers, reporting them through PrinterChange and stopping through the
 * settable token source.
 */
using System;
using System.Threading;


namespace IXVEVO.Sda.Common
{
    public interface IWmiPrinterList
    {
        event EventHandler<UsbPrinterEventArgs> PrinterChange;
        CancellationTokenSource CancellationTokenSource { get; set; }

        void EnumeratePrinters();
    }
}
