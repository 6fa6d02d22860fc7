/*
 * Holds a hangup notice for a channel, with helpers that cut the extension out of the channel
 * name. The channel name is taken to be a technology prefix, a slash, the extension, a dash, then
 * a suffix. Both helpers throw when channel is null.
 */
using System;
using System.Linq;

namespace GalriTix.Eventos
{
    public class Hangup : EventArgs
    {
        public string channel { get; set; }
        public string uniqueid { get; set; }
        public string calleridnum { get; set; }
        public string calleridname { get; set; }
        public string connectedlinenum { get; set; }
        public string connectedlinename { get; set; }
        public string accountcode { get; set; }
        public string cause { get; set; }
        public string cause_txt { get; set; }

        /// <summary>
        /// Keeps the text before the first dash, then the text after its first slash.
        /// "SIP/1001-0000002a" gives "1001". A name with no dash is returned whole, prefix
        /// included.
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
        /// Keeps the prefix and extension but drops the dash suffix. "SIP/1001-0000002a" gives
        /// "SIP/1001", and a name with no dash comes back unchanged.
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

    }
}
