/*
 * Holds a new-channel notice parsed from a "Newchannel" message. It has the same extension helpers
 * as Hangup and a numeric view of channelstate. Every field arrives as a string, so the state is
 * parsed only when getStatusCod is called. A null channel makes both extension helpers throw.
 */
using System;
using System.Linq;

namespace GalriTix.Eventos
{
    public class Newchannel : EventArgs
    {
        public string channel { get; set; }
        public string channelstate { get; set; }
        public string channelstatedesc { get; set; }
        public string calleridnum { get; set; }
        public string calleridname { get; set; }
        public string accountcode { get; set; }
        public string exten { get; set; }
        public string context { get; set; }
        public string uniqueid { get; set; }

        /// <summary>
        /// "SIP/1001-0000002a" splits on the dash to "SIP/1001", and the part after the slash gives
        /// "1001". A name with no dash is returned unchanged.
        /// </summary>
        public string getRamal()
        {
            if (channel.Contains('-'))
            {
                string[] partes = channel.Split('-');
                if (partes[0].Contains('/'))
                {

                    return partes[0].Split('/')[1];
                }
                else
                {
                    return partes[0];
                }



            }
            else
            {
                return channel;
            }
        }

        /// <summary>
        /// Returns "SIP/1001" for "SIP/1001-0000002a", keeping the technology prefix.
        /// </summary>
        public string getRamalFull()
        {
            if (channel.Contains('-'))
            {
                string[] partes = channel.Split('-');
                return partes[0];
            }
            else
            {
                return channel;
            }
        }

        /// <summary>
        /// Returns -1 when channelstate is not an integer, for example "Ring". Only FormatException
        /// is caught: a null value raises ArgumentNullException, and a value beyond Int32 raises
        /// OverflowException, both to the caller.
        /// </summary>
        public int getStatusCod()
        {
            try
            {
                return Int32.Parse(channelstate);
            }
            catch (FormatException)
            {
                return -1;
            }
        }



    }
}
