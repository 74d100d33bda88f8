using Common.Enums;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;

namespace Common.Service
{
    /// <summary>
    /// The device log: entries of one service's exchanges, written to a file on demand.
    /// </summary>
    public class CommonServiceMonitor
    {
        readonly ConcurrentQueue<(int number, string line)> entries = new ConcurrentQueue<(int, string)>();

        public static string LogDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "PrinterServiceDeviceLog");

        public void DeviceLogCommunication<T>(string methodName, int number, T message, TypeCommunicationEnum? typeCommunication)
        {
            string text = message is byte[] bytes ? BitConverter.ToString(bytes) : Convert.ToString(message);
            entries.Enqueue((number, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} #{number} {typeCommunication} {methodName}: {text}"));
        }

        /// <summary>
        /// Appends the entries gathered so far, in their order, to the day's log file.
        /// </summary>
        public void CreateFile(out string message, out string[] information)
        {
            var taken = new System.Collections.Generic.List<(int number, string line)>();
            while (entries.TryDequeue(out var entry)) taken.Add(entry);
            information = taken.OrderBy(e => e.number).Select(e => e.line).ToArray();
            Directory.CreateDirectory(LogDirectory);
            string file = Path.Combine(LogDirectory, $"device_{DateTime.Now:yyyyMMdd}.log");
            File.AppendAllLines(file, information);
            message = file;
        }
    }
}
