/*
 * Immutable record of the identity strings a device reports, with two ways of joining them into
 * one string. The first is a descriptive id, the second is a vendor-and-model name.
 */
namespace CYNOTECManagedDevices.Onvif
{
    public class DeviceInformation
    {
        public DeviceInformation(string manufacturer, string model, string firmwareVersion, string serialNumber, string hardwareId)
        {
            Manufacturer = manufacturer;
            Model = model;
            FirmwareVersion = firmwareVersion;
            SerialNumber = serialNumber;
            HardwareId = hardwareId;
        }

        public string FirmwareVersion { get; }
        public string HardwareId { get; }
        public string Manufacturer { get; }
        public string Model { get; }
        public string SerialNumber { get; }

        public string GetId()
        {
            // Joins the parts with single spaces, and a null part adds nothing but keeps its
            // separators. The serial number is left out.
            return Manufacturer + " " + Model + " " + FirmwareVersion + " " + HardwareId;
        }

        public string GetModelName()
        {
            // Trims each part and puts a backslash between them, so "Vendor " and " M1" give
            // "Vendor\M1". A null part leaves its side of the backslash empty.
            return Manufacturer?.Trim() + @"\" + Model?.Trim();
        }
    }
}
