/*
 * Holds a registration's channel type, user name, domain and status as strings.
 */
namespace GalriTix.Objetos
{
    public class Registro
    {
        public string channeltype { get; set; }
        public string username { get; set; }
        public string domain { get; set; }
        public string status { get; set; }
    }
}
