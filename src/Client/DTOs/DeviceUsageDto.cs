/*
 * Data usage for one device (ICCID), measured in the unit that UsageUnit names.
 */
namespace ValdeBex.Shared.DTOs.Devices.Hotspots
{
    public class DeviceUsageDto
    {
        public string ICCID { get; set; }
        public decimal TotalDataUsage { get; set; }
        public string UsageUnit { get; set; }
    }
}
