/*
 * Carries the raw text of a message that failed outside any per-event conversion.
 */
using System;

namespace GalriTix.Erros
{
    public class EventoDesconhecido : EventArgs
    {
        public string Dados { get; set; }
    }
}
