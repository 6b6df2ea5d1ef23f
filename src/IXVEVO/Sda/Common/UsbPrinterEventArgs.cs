/*
 * Event data naming a printer's queue and its port.
 */
using System;


namespace IXVEVO.Sda.Common
{
    public class UsbPrinterEventArgs : EventArgs
    {
        public string QueueName { get; set; }
        public string PortName { get; set; }
    }
}
