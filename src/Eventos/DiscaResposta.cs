using System;

namespace GalriTix.Eventos
{
    /// <summary>
    /// Holds the reply to a dial request and is raised for "OriginateResponse" messages. The
    /// actionid matches the value returned by WellaliaOnline.Disca, so a caller can pair the reply
    /// with its request.
    /// </summary>
    public class DiscaResposta : EventArgs
    {
        public string actionid { get; set; }
        public string response { get; set; }
        public string channel { get; set; }
        public string context { get; set; }
        public string exten { get; set; }
        public string application { get; set; }
        public string data { get; set; }
        public string reason { get; set; }
        public string uniqueid { get; set; }
        public string calleridnum { get; set; }
        public string calleridname { get; set; }


        
    }
}
