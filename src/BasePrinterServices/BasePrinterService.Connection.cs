/*
 * Opens and closes the communicator and reports each step through StartedTask with the tag Open or
 * Close. Connect opens the link, then reports the endpoint for the connection type; a failure is
 * logged, reported as false and rethrown as CommunicationException with OpenFailure. Disconnect
 * reports the close, waits on WaitEndAllTask, then closes, writing any exception to Debug output
 * instead of raising it.
 */
using Common.Enums;
using Common.Exceptions;
using Common.Helpers;
using Common.Interfaces;
using Common.Resources;
using PrinterService.Enums;
using PrinterService.Helpers;
using PrinterService.Models;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using static Common.Helpers.TimeoutHelper;

namespace PrinterService.BasePrinterServices
{
    /// <summary>
    /// Cash register command generator
    /// </summary>
    internal abstract partial class BasePrinterService : PlatformSpecificPrinterService
    {
        /// <summary>
        /// Close communication with printer
        /// </summary>
        public virtual void Disconnect()
        {
            try
            {
                StartedTask<bool>(comment: "Close", parameters: true, communication: TypeCommunicationEnum.Asynchronously);

                // Close is called only after WaitEndAllTask returns, and an exception from any of
                // these steps is written to Debug output rather than raised.
                WaitEndAllTask();

                communicator.Close();
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Connect to printer
        /// </summary>
        protected virtual void Connect()
        {
            try
            {
                communicator.Open();

                // COM and Bluetooth report portName and Network reports the remote endpoint text;
                // any other connection type is opened but not reported.
                switch (communicator.ConnectionType)
                {
                    case SupportedCommunicationEnum.COM:
                        StartedTask<string>(comment: "Open", communication: TypeCommunicationEnum.Asynchronously, parameters: communicator.portName);
                        break;
                    case SupportedCommunicationEnum.Network:
                        StartedTask<string>(comment: "Open", communication: TypeCommunicationEnum.Asynchronously, parameters: communicator.remote.ToString());
                        break;
                    case SupportedCommunicationEnum.Bluetooth:
                        StartedTask<string>(comment: "Open", communication: TypeCommunicationEnum.Asynchronously, parameters: communicator.portName);
                        break;
                }
            }
            catch (Exception e)
            {
                // A failed open is reported as false before a CommunicationException with
                // OpenFailure, given the caught exception, is thrown to the caller.
                StartedTask<bool>(comment: "Open", communication: TypeCommunicationEnum.Asynchronously, parameters: false);

                Debug.WriteLine(e.Message);
                throw new CommunicationException(CommunicationStatusEnum.OpenFailure, e);
            }
        }

    }
}
