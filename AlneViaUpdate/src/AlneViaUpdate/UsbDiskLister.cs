/*
 * Enumerates USB disk drives through WMI, walks each drive's partitions and then the logical disks
 * on each partition, so one drive with several volumes yields several entries. Only drives whose
 * PNP device ID carries a token beginning with "AX" are kept, and each match becomes a
 * USBDeviceInfo holding partition, volume, serial and disk index values.
 */
using System;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using USBDEVINFO;

namespace AlneViaUpdate
{
    class UsbDiskLister
    {
        /// <summary>
        /// Returns an empty list when no USB drive, partition or volume matches.
        /// </summary>
        public static System.Collections.Generic.List<USBDeviceInfo> ListUsbDrives()
        {
            System.Collections.Generic.List<USBDeviceInfo> usbDrives = new System.Collections.Generic.List<USBDeviceInfo>();
            ManagementObjectCollection diskDrives;
            using (ManagementObjectSearcher diskDriveSearcher = new ManagementObjectSearcher("Select * From Win32_DiskDrive where InterfaceType = 'USB'"))
            {
                diskDrives = diskDriveSearcher.Get();
            }

            foreach (ManagementBaseObject diskDrive in diskDrives)
            {
                string partitionQuery = @"ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + diskDrive["DeviceID"] +
                                                     "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition";
                ManagementObjectSearcher partitionSearcher = new ManagementObjectSearcher(partitionQuery);

                foreach (ManagementObject partition in partitionSearcher.Get())
                {
                    string logicalDiskQuery = @"ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] +
                                                         @"'} WHERE AssocClass =  Win32_LogicalDiskToPartition";
                    ManagementObjectSearcher logicalDiskSearcher = new ManagementObjectSearcher(logicalDiskQuery);

                    foreach (ManagementObject logicalDisk in logicalDiskSearcher.Get())
                    {
                        // For example, "USBSTOR\DISK&VEN_A\AX12&0" splits into three parts, part 2
                        // "AX12&0" splits on & into "AX12" and "0", and the second-to-last piece
                        // "AX12" is the one tested.
                        string[] split = ((string)diskDrive["PNPDeviceID"]).Split(@"\".ToCharArray());
                        string deviceIdPart = split[2];
                        string[] split2 = deviceIdPart.Split("&".ToCharArray());
                        // If part 2 has no &, the token is empty and the drive is skipped.
                        string serialPart = split2.Count() > 1 ? split2[split2.Count() - 2] : "";
                        // Upper-casing first makes the "AX" test case-insensitive.
                        if (serialPart.ToUpper().StartsWith("AX", StringComparison.Ordinal))
                        {
                            usbDrives.Add(new USBDeviceInfo((string)partition["Name"],
                                                            (string)diskDrive["PNPDeviceID"],
                                                            (string)logicalDisk["Name"],
                                                             (string)logicalDisk["VolumeSerialNumber"],
                                                            (string)new ManagementObject(@"Win32_PhysicalMedia.Tag='" + diskDrive["DeviceID"] + "'")["SerialNumber"],
                                                            Convert.ToString(diskDrive["Index"])));

                        }
                    }
                }
            }
            return usbDrives;
        }
    }
}
