/*
 * Holds four settable string properties, with no checks or behaviour of its own.
 */
namespace digiCardHotel
{
    public class ServerConnection
    {
        public string AccountID { get; set; }
        public string Key { get; set; }
        public string Hostname { get; set; }
        public string Description { get; set; }
    }
}
