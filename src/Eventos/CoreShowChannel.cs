/*
 * Holds the fields of a "CoreShowChannel" message, filled by Newtonsoft.Json matching JSON keys to
 * these property names. Every field is a string, so numeric-looking values such as priority and
 * duration are kept as text and cannot fail conversion. A key absent from the payload leaves its
 * property null.
 */
using System;

namespace GalriTix.Eventos
{
    public class CoreShowChannel : EventArgs
    {
        public string channel { get; set; }
        public string uniqueid { get; set; }
        public string context { get; set; }
        public string extension { get; set; }
        public string priority { get; set; }
        public string channelstate { get; set; }
        public string channelstatedesc { get; set; }
        public string application { get; set; }
        public string applicationdata { get; set; }
        public string calleridnum { get; set; }
        public string calleridname { get; set; }
        public string connectedlinenum { get; set; }
        public string connectedlinename { get; set; }
        public string duration { get; set; }
        public string accountcode { get; set; }
        public string bridgedchannel { get; set; }
        public string bridgeduniqueid { get; set; }
    }
}
