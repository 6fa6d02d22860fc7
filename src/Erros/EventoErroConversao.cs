/*
 * Reports the event name and exception message of a failed payload conversion.
 */
using System;

namespace GalriTix.Erros
{
    public class EventoErroConversao : EventArgs
    {
        public string evento { get; set; }
        public string msg { get; set; }
    }
}
