/*
 * Event arguments carrying one settable string payload.
 */
using System;

namespace GalriTix.Erros
{
    public class EventoNaoTratado : EventArgs
    {
        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        public string Dados { get; set; }
    }
}
