/*
 * Holds the identifying strings of one USB device, all set once in the constructor and readable
 * afterwards.
 */
using System.Windows.Forms;
using System.Management;
using Versions;





namespace USBDEVINFO
{
    public class USBDeviceInfo
    {
        private string deviceId;
        private string pnpDeviceId;
        private string driveLetter;
        private string volSerial;
        private string serial;
        private string indexXp;

        /// <summary>
        /// Arguments are stored as given, without checks, so null or empty values pass straight
        /// through to the getters.
        /// </summary>
        public USBDeviceInfo(string deviceID, string pnpDeviceID, string driveletter,string volserial, string serial, string indexxp)
        {
            this.DeviceID = deviceID;
            this.PnpDeviceID = pnpDeviceID;
            this.Driveletter = driveletter;
            this.VolSerial = volserial;
            this.Serial = serial;
            this.IndexXP = indexxp;
        }

        /// <summary>
        /// Each property pairs a public getter with a private setter, so only code inside this
        /// class, here just the constructor, assigns the backing fields.
        /// </summary>
        public string DeviceID
        {
            get { return deviceId; }
            private set { deviceId = value; }
        }

        public string PnpDeviceID
        {
            get { return pnpDeviceId; }
            private set { pnpDeviceId = value; }
        }

        public string Driveletter
        {
            get { return driveLetter; }
            private set { driveLetter = value; }
        }

        public string VolSerial
        {
            get { return volSerial; }
            private set { volSerial = value; }
        }

        public string Serial
        {
            get { return serial; }
            private set { serial = value; }
        }

        public string IndexXP
        {
            get { return indexXp; }
            private set { indexXp = value; }
        }

    }
}
