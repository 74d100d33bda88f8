/*
 * Finds the printers installed on the host and wraps each printer's name in a configuration
 * object. InitializeSystemPrinter chains two steps. First, GetSystemPrinter picks a discovery
 * method from the platform that GetOperatingSystem reports. Then GetDefaultPrinterConfiguration
 * builds a SystemPrinterConfiguration for each returned name. Windows reads the installed-printer
 * list from System.Drawing, while Linux and macOS run lpstat -e and take one name per output line.
 * Nothing is cached, so each call queries the system again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;


using System.Diagnostics;
using PrinterService.Interfaces;
using PrinterService.Models.DefaultConfigurations;
using PrinterService.Enums;

namespace PrinterService.Helpers.SystemPrinters
{
    public static class SystemPrinterOperating
    {
        /// <summary>
        /// On a platform none of the checks recognise, the exception from GetOperatingSystem passes
        /// through to the caller instead of producing an empty list.
        /// </summary>
        public static List<IDefaultPrinterConfiguration> InitializeSystemPrinter()
        {   
            List<string> SystemPrinter = GetSystemPrinter();
            return GetDefaultPrinterConfiguration(SystemPrinter);
             
        }

        public static RunPlatform GetOperatingSystem()
        {
            
            // macOS is tested first and Windows last. A platform matching none of the three checks
            // makes this throw rather than return a default value.
            if (RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
                return RunPlatform.OSX;
            else if (RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                // Within the Linux branch, a host that has /system/build.prop is reported as
                // Android instead of Linux.
                if (File.Exists("/system/build.prop"))
                    return RunPlatform.Android;
                return RunPlatform.Linux;
            }
            else if (RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                return RunPlatform.Windows;
            else
                throw new Exception("Cannot determine operating system!");
        }
        /// <summary>
        /// Keeps the input order and makes one configuration per name, duplicates included. An
        /// empty list gives an empty result.
        /// </summary>
        public static List<IDefaultPrinterConfiguration> GetDefaultPrinterConfiguration(List<string> SystemPrinter)
        {
            List<IDefaultPrinterConfiguration> SystemPrinterConfigurations = new List<IDefaultPrinterConfiguration>();
            
            foreach (var item in SystemPrinter)
            {
                SystemPrinterConfigurations.Add(new SystemPrinterConfiguration(item) as IDefaultPrinterConfiguration);
            }
            
            return SystemPrinterConfigurations;
        }
        /// <summary>
        /// here we will add new Configurations on Runtime
        /// </summary>
        /// <param name="name"></param>
        private static void EnumEditor(string name)
        {
            
            Type eType = typeof(SupportedPrintersEnum);
            FieldInfo fi = eType.GetField("NewValue");
            if (fi == null)
            {
                Array oldArray = Enum.GetValues(eType);
                Array newArray = Array.CreateInstance(eType, oldArray.Length + 1);
                oldArray.CopyTo(newArray, 0);

                // Create a new value.
                newArray.SetValue(Enum.ToObject(eType, name), oldArray.Length);
                FieldInfo valueField = eType.GetField("value__");
                valueField.SetValue(newArray.GetValue(oldArray.Length), "NewValue");
                valueField.SetValue(null, oldArray.Length);
            }


            Type toUpdate = typeof(SupportedPrintersEnum);
            var fieldList = toUpdate.GetFields(BindingFlags.Static | BindingFlags.Public); //get all fields

            Array.Resize(ref fieldList, fieldList.Length + 1); //Add new Configuration
            fieldList[fieldList.Length - 1] = toUpdate.GetField(name); //get the new added field as Config 

            toUpdate.GetField("value__").SetValue(toUpdate, fieldList.Length - 1);
            var example = (SupportedPrintersEnum)Enum.Parse(toUpdate, name);

            Console.WriteLine(example);
        }
        public static List<string> GetSystemPrinter()
        {
            // GetOperatingSystem is evaluated again for each comparison. Android falls through to
            // the last branch and gets an empty list, so no printers are reported there.
            if (SystemPrinterOperating.GetOperatingSystem() == RunPlatform.Windows)
            {
                return SystemPrinterOperating.GetWindowsPrinters();
            }
            else if (SystemPrinterOperating.GetOperatingSystem() == RunPlatform.Linux)
            {
                return SystemPrinterOperating.GetPrintersLinux();
            }
            else if (SystemPrinterOperating.GetOperatingSystem() == RunPlatform.OSX)
            {
                return SystemPrinterOperating.GetPrintersMac();
            }
            else
            {
                return new List<string>();
            }
        }
        public static List<string> GetWindowsPrinters()
        {
            var PrinterList = new List<string>();
            // InstalledPrinters yields printer names as strings, and they are copied in the order
            // the collection returns them.
            foreach (string item in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                PrinterList.Add(item);
            }
            return PrinterList;
        }
        public static List<string> GetPrintersMac()
        {

            var printers = new List<string>();


            try
            {
                // lpstat -e prints each destination name on its own line, and those lines are
                // added unchanged. If lpstat cannot be started or reading fails, the catch returns
                // whatever names were read so far, possibly none.
                var startInfo = new ProcessStartInfo();
                startInfo.UseShellExecute = false;
                startInfo.FileName = "lpstat";
                startInfo.Arguments = "-e";
                startInfo.RedirectStandardOutput = true;

                Process proc = Process.Start(startInfo);

                if (proc != null)
                {
                    string record;
                    while ((record = proc.StandardOutput.ReadLine()) != null)
                    {
                        printers.Add(record);
                    }
                    // Output is read to its end before waiting, so the child cannot stall on a
                    // full output pipe while this method waits for it to exit.
                    proc.WaitForExit();
                }
            }
            catch
            {
                return printers;
            }

            return printers;
        
    }
        public static List<string> GetPrintersLinux()
        {

            var printers = new List<string>();


            try
            {
                // Runs the same lpstat -e query as GetPrintersMac, with identical handling of
                // output lines and failures.
                var startInfo = new ProcessStartInfo();
                startInfo.UseShellExecute = false;
                startInfo.FileName = "lpstat";
                startInfo.Arguments = "-e";
                startInfo.RedirectStandardOutput = true;

                Process proc = Process.Start(startInfo);

                if (proc != null)
                {
                    string record;
                    while ((record = proc.StandardOutput.ReadLine()) != null)
                    {
                        printers.Add(record);
                    }
                    proc.WaitForExit();
                }
            }
            catch
            {
                return printers;
            }

            return printers;

        }
    }
}
