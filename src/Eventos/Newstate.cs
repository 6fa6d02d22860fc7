/*
 * Holds a channel state change parsed from a "Newstate" message. It parses channelstate into an
 * integer code and compares it with the numbered state constants. It offers extension helpers
 * shaped like those of Hangup. Each predicate calls getStatusCod again rather than caching its
 * result. So the answer always follows the current channelstate string, and any parse exception
 * surfaces from the predicate itself.
 */
using System;
using System.Linq;

namespace GalriTix.Eventos
{
    public class Newstate : EventArgs
    {
        public string channel { get; set; }
        public string channelstate { get; set; }
        public string channelstatedesc { get; set; }
        public string calleridnum { get; set; }
        public string calleridname { get; set; }
        public string connectedlinenum { get; set; }
        public string connectedlinename { get; set; }
        public string uniqueid { get; set; }

        /// <summary>
        /// For "SIP/1001-0000002a" the dash split leaves "SIP/1001" and the slash split picks
        /// "1001". A channel with no dash is returned as is. A null channel throws.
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
        /// Drops only the suffix after the first dash, so "SIP/1001-0000002a" becomes "SIP/1001".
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
        /// A non-numeric state maps to -1, which matches none of the constants, so every predicate
        /// below returns false. Null or out-of-range text throws instead, because only
        /// FormatException is handled.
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



        /// <summary>
        /// State codes 0 to 10 compared against the parsed channelstate. They are mutable static
        /// fields, so assigning one at run time changes what every predicate tests.
        /// </summary>
        public static int _Down = 0;
        public static int _Rsrvd = 1;
        public static int _OffHook = 2;
        public static int _Dialing = 3;
        public static int _Ring = 4;
        public static int _Ringing = 5;
        public static int _Up = 6;
        public static int _Busy = 7;
        public static int _Dialing_Offhook = 8;
        public static int _Pre_ring = 9;
        public static int _Unknown = 10;

        /// <summary>
        /// isRing and isChamando both test code 4. With channelstate "4" both return true, while
        /// "5" makes both false.
        /// </summary>
        public bool isRing()
        {
            if (getStatusCod() != _Ring) return false;
            return true;
        }

        public bool isChamando()
        {
            if (getStatusCod() != _Ring) return false;
            return true;
        }

        /// <summary>
        /// isRinging and isTocando both test code 5. With channelstate "5" both return true.
        /// </summary>
        public bool isRinging()
        {
            if (getStatusCod() != _Ringing) return false;
            return true;
        }

        public bool isTocando()
        {
            if (getStatusCod() != _Ringing) return false;
            return true;
        }

        /// <summary>
        /// True only for code 7.
        /// </summary>
        public bool isOcupado()
        {
            if (getStatusCod() != _Busy) return false;
            return true;
        }

        /// <summary>
        /// True only for code 6, an answered channel.
        /// </summary>
        public bool isAtiva()
        {
            if (getStatusCod() != _Up) return false;
            return true;
        }


    }
}
