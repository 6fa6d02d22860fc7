/*
 * Carries the Agente parsed from an "AgentePausa" socket message.
 */
using System;

namespace GalriTix.Eventos
{
    public class AgentePausa : EventArgs
    {
        public Objetos.Agente agente { get; set; }
    }
}
