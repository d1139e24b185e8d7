/*
 * Finds USB disk drives through WMI, then follows each drive to its partitions and each partition
 * to its logical disks. Only volumes that have avalon.ini in their root are kept. For each match
 * it builds a USBDEVINFO.USBDeviceInfo from the partition name, the drive's PNP device ID, the
 * drive letter, the volume serial, the physical media serial and the drive index. It returns an
 * empty list when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.IO;


namespace App.Helpers
{
    internal class UsbDeviceScanner
    {
        public UsbDeviceScanner()
        {
           
        }

        public static List<USBDEVINFO.USBDeviceInfo> GetUsbDrives()
        {
            List<USBDEVINFO.USBDeviceInfo> devices = new List<USBDEVINFO.USBDeviceInfo>();

            ManagementObjectCollection collection;
            using (var searcher = new ManagementObjectSearcher(@"Select * From Win32_DiskDrive where InterfaceType = 'USB'"))
                collection = searcher.Get();
            foreach (ManagementBaseObject item in collection)
            {
                // The drive's DeviceID is spliced into the WQL ASSOCIATORS query to walk the
                // drive-to-partition link.
                foreach (ManagementObject partition in new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + item["DeviceID"] + @"'} WHERE AssocClass = Win32_DiskDriveToDiskPartition").Get())
                {
                    foreach (ManagementObject disk in new ManagementObjectSearcher("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] + @"'} WHERE AssocClass =  Win32_LogicalDiskToPartition").Get())
                    {
                      

                        // A logical disk Name is a drive letter such as "E:", so the checked path
                        // becomes "E:\avalon.ini".
                        if (File.Exists(disk["Name"] + @"\avalon.ini"))
                        {
                            devices.Add(new USBDEVINFO.USBDeviceInfo(
                                (string)partition["Name"],
                                (string)item["PNPDeviceID"],
                                (string)disk["Name"],
                                (string)disk["VolumeSerialNumber"],
                                (string)new ManagementObject(@"Win32_PhysicalMedia.Tag='" + item["DeviceID"] + @"'")["SerialNumber"],Convert.ToString(item["Index"])));
                        }
                        
                    }
                   
                }
               
            }
            

            return devices;
        }
    }
}
