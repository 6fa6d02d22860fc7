/*
 * Reports a change in socket connection state as one integer code in Status.
 * WellaliaOnline.Conectar maps each socket lifecycle callback to exactly one of the eight codes
 * below.
 */
using System;

namespace GalriTix.Eventos
{
    public class ConexaoEvento : EventArgs
    {
        public static int CONECTADO = 1;
        public static int DESCONECTADO = 2;
        public static int ERRO = 3;
        public static int TIMEOUT = 4;
        public static int RECONECTOU = 5;
        public static int RECONECTANDO = 6;
        public static int RECONECTANDO_ERRO = 7;
        public static int RECONECTANDO_FALHA = 8;

        /// <summary>
        /// Holds one of the codes 1 to 8 above; the socket handlers never set any other value.
        /// </summary>
        public int Status { get; set; }

    }
}
