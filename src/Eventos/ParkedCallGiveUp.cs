using System;
using System.Linq;

namespace GalriTix.Eventos
{
    /// <summary>
    /// A parked call that ended while parked; the same fields as ParkedCall but no timeout.
    /// </summary>
    public class ParkedCallGiveUp : EventArgs
    {
        public string exten { get; set; }
        public string channel { get; set; }
        public string parkinglot { get; set; }
        public string from { get; set; }
        public string calleridnum { get; set; }
        public string calleridname { get; set; }
        public string connectedlinenum { get; set; }
        public string connectedlinename { get; set; }
        public string uniqueid { get; set; }
    }
}
