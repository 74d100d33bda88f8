/*
 * Moves raw bytes between the service and the communicator. WriteCommand reports the bytes through
 * StartedTask and then writes them. Read and ReadByte run the communicator call inside TimeoutFunc
 * with CommunicationTimeout and a recovery action that disconnects and reconnects, and a read
 * exception becomes null or -1. When TimeoutFunc reports failure, ThrowCommunicationException,
 * true in BasePrinterService, chooses between a TimeoutFailure exception and a logged null or -1.
 */
using System;
using System.Diagnostics;
using Common.Enums;
using Common.Exceptions;
using Common.Helpers;
using Common.Interfaces;
using Common.Resources;
using PrinterService.Interfaces;
using PrinterService.Models.Exceptions;
using static Common.Helpers.TimeoutHelper;
using static Common.Helpers.IOTimeout;
using PrinterService.Helpers;

namespace PrinterService.BasePrinterServices
{
    /// <summary>
    /// Cash register command generator
    /// </summary>
    internal abstract partial class BasePrinterService : PlatformSpecificPrinterService
    {
        /// <summary>
        /// Sends bytes to the printing device.
        /// </summary>
        /// <param name="command"> Bytes are sent to the printing device.</param>
        public void WriteCommand(byte[] command)
        {
            // The bytes are reported before Write runs, so a write that then fails has already
            // been reported.
            StartedTask<byte[]>(comment: "Write", communication: TypeCommunicationEnum.Asynchronously, parameters: command);

            communicator.Write(command);
        }

        /// <summary>
        /// Read from device as strings by communicator.Read().
        /// </summary>
        /// <returns>Read from device.</returns>
        protected virtual byte[] Read()
        {
            if (!TimeoutFunc<byte[]>(() =>
            {
                try
                {
                    byte[] data = communicator.Read();
                    return data;
                }
                catch (Exception e)
                {
                    for (Exception ex = e; ex.InnerException != null; ex = ex.InnerException) ;
                    // An exception from communicator.Read becomes a null result instead of
                    // propagating out of the timed call.
                    return null;
                }
            }, CommunicationTimeout, out byte[] result, () =>
            {
                try
                {
                    // Try to reconnect.
                    Disconnect();
                    // Recovery passed to TimeoutFunc: Disconnect, then Connect. Disconnect
                    // swallows its own errors, so a failed Connect is what turns into
                    // CommunicationException OpenFailure with code 9.
                    Connect();
                }
                catch
                {
                    throw new CommunicationException(CommunicationStatusEnum.OpenFailure,9);
                }
            } ))
            {
                // ThrowCommunicationException is true in this class, so a timeout raises
                // TimeoutFailure with code 10; the null return applies only where a derived class
                // overrides it to false.
                if (ThrowCommunicationException)
                {
                    throw new CommunicationException(CommunicationStatusEnum.TimeoutFailure, 10);
                }

                Debug.WriteLine("TimeOut ReadByte");
                return null;
            }

            return result;
        }



        /// <summary>
        /// Read from device one bytes by communicator.ReadByte().
        /// </summary>
        /// <returns>Read from device as one byte.</returns>
        protected virtual int ReadByte()
        {
            if (!TimeoutFunc<int>(() =>
            {
                try
                {
                    return communicator.ReadByte();
                }
                catch (Exception e)
                {
                    Debug.WriteLine($"ReadByte Exception - {e.Message}");
                    for (Exception ex = e; ex.InnerException != null; ex = ex.InnerException)
                    {
                        Debug.WriteLine($"ReadByte Exception - {ex.Message}");
                    }
                    // -1 is returned both on a read exception and after a timeout, so callers
                    // cannot tell the two apart from the value.
                    return -1;
                }
            }, CommunicationTimeout, out int result, () =>
            {
                try
                {                    
                    // Try to reconnect.
                    Disconnect();
                    Connect();
                }
                catch
                {
                    throw new CommunicationException(CommunicationStatusEnum.OpenFailure,9);
                }
            } ))
            {
                // Same timeout handling as Read, with -1 in place of null.
                if (ThrowCommunicationException)
                {
                    throw new CommunicationException(CommunicationStatusEnum.TimeoutFailure, 10);
                }

                Debug.WriteLine("TimeOut ReadByte");
                return -1;
            }

            return result;
        }
    }
}
