/*
 * Holds a single setting, RFID_IP, as a plain string without parsing.
 */
namespace Jalbeno.Core.Management.Options
{
    public class RFIDSettings
    {
        public string RFID_IP { get; set; }
    }
}
