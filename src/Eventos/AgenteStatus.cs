/*
 * Carries the Agente parsed from an "AgenteStatus" socket message.
 */
using System;

namespace GalriTix.Eventos
{
    public class AgenteStatus : EventArgs
    {
        public Objetos.Agente agente { get; set; }
    }
}
