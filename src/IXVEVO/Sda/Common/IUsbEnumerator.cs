/*
 * Contract for a cancellable background printer watcher that raises PrinterChange with queue and
 * port names.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace IXVEVO.Sda.Common
{
    public interface IUsbEnumerator
    {
        event EventHandler<UsbPrinterEventArgs> PrinterChange;
        Task Task { get; set; }

        void StartNow(CancellationTokenSource cancellationTokenSource);

        void StopNow();
    }
}
