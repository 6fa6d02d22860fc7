/*
 * Connects a WellaliaOnline client to the URI in the first argument, or to a local default, and
 * prints every event it raises. Main waits for the connected status, then sends queue, dial and
 * channel-list commands. The dial-response handler closes the loop: when a reply carries the id
 * that Disca returned and reports Success, it hangs up that channel and takes SIP/2001 out of
 * "vendas". A ManualResetEventSlim carries the connected signal from the connection handler to
 * Main. idDisca is shared between Main and the dial-response handler. Pressing Enter disconnects.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GalriTix;
using GalriTix.Acoes;
using GalriTix.Eventos;

namespace GalriTix.Exemplo
{
    /// <summary>
    /// Connects to the back end, sends one of each command and prints every event until a line is entered.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // With no argument, a back end on port 3000 of this machine is assumed.
            String uri = args.Length > 0 ? args[0] : "http://localhost:3000";
            WellaliaOnline online = new WellaliaOnline();
            // Read by the dial-response handler and stays null until Disca returns, so only
            // replies compared after that point can match it.
            String idDisca = null;
            // Set by the connection handler and waited on by Main before any command is sent.
            ManualResetEventSlim conectado = new ManualResetEventSlim();

            online.Debug += (s, texto) => Console.WriteLine("Debug: " + texto);
            online.EventoConexao += (s, e) =>
            {
                Console.WriteLine("Conexao: status " + e.Status);
                // Only the CONECTADO status releases Main; other statuses are printed and nothing
                // else.
                if (e.Status == ConexaoEvento.CONECTADO) conectado.Set();
            };
            online.EventoFilasStatus += (s, e) =>
            {
                foreach (Objetos.Fila fila in e.Filas)
                {
                    Console.WriteLine("FilasStatus: " + fila.nome + " com " + fila.agentes.Count + " agentes, " + fila.aguardando + " aguardando");
                }
            };
            online.EventoAgentePausa += (s, e) => Console.WriteLine("AgentePausa: " + e.agente.nome + " em " + e.agente.fila + ", motivo " + e.agente.motivo);
            online.EventoAgenteStatus += (s, e) => Console.WriteLine("AgenteStatus: " + e.agente.nome + " em " + e.agente.fila + ", status " + e.agente.status);
            online.EventoAgenteAdicionado += (s, e) => Console.WriteLine("AgenteAdicionado: " + e.agente.nome + " (" + e.agente.ramal + ") em " + e.agente.fila);
            online.EventoAgenteRemovido += (s, e) => Console.WriteLine("AgenteRemovido: " + e.agente.nome + " de " + e.agente.fila);
            online.EventoCoreShowChannel += (s, e) => Console.WriteLine("CoreShowChannel: " + e.channel + " para " + e.extension + ", " + e.channelstatedesc);
            online.NaoTratadoEvento += (s, e) => Console.WriteLine("NaoTratado: " + e.Dados);
            online.EventoDesconhecido += (s, e) => Console.WriteLine("Desconhecido: " + e.Dados);
            online.ErroConversao += (s, e) => Console.WriteLine("ErroConversao: " + e.evento + ": " + e.msg);
            online.EventoParkedCall += (s, e) => Console.WriteLine("ParkedCall: " + e.channel + " na vaga " + e.exten);
            online.EventoUnParkedCall += (s, e) => Console.WriteLine("UnParkedCall: " + e.channel + " da vaga " + e.exten);
            online.EventoParkedCallGiveUp += (s, e) => Console.WriteLine("ParkedCallGiveUp: " + e.channel + " da vaga " + e.exten);
            online.EventoTentando += (s, e) => Console.WriteLine("Tentando: " + e.channel);
            online.EventoNewstate += (s, e) => Console.WriteLine("Newstate: ramal " + e.getRamal() + " " + e.channelstatedesc);
            online.EventoNewchannel += (s, e) => Console.WriteLine("Newchannel: ramal " + e.getRamal() + " para " + e.exten);
            online.EventoHangup += (s, e) => Console.WriteLine("Hangup: ramal " + e.getRamal() + ", " + e.cause_txt);
            online.EventoDiscaResposta += (s, e) =>
            {
                Console.WriteLine("DiscaResposta: " + e.actionid + " " + e.response + " " + e.channel);
                // Both checks together keep the follow-up commands to the answer for this
                // program's own dial when it succeeded; Failure replies and replies to other ids
                // are only printed.
                if (e.actionid == idDisca && e.response == "Success")
                {
                    // Hangs up the channel named in the successful reply, then undoes the QueueAdd
                    // for SIP/2001 that Main sent before dialing.
                    online.Desliga(new Desliga { canal = e.channel });
                    online.enviaAcao(new QueueRemove { queue = "vendas", location = "SIP/2001" });
                }
            };

            online.Conectar(uri);
            Console.WriteLine("Conectando a " + uri + "; tecle Enter para sair.");
            // Sent from this thread: a send made inside the connect handler stalls the client's transport upgrade.
            conectado.Wait();
            online.enviaAcao(new QueueAdd { queue = "vendas", location = "SIP/2001", membername = "Ana" });
            online.enviaAcao(new QueueAddMultiple { queue = new List<string> { "vendas", "suporte" }, location = "SIP/2002", membername = "Bruno" });
            online.enviaAcao(new QueuePause { location = "SIP/2001", queue = "vendas", reason = "almoco" });
            online.enviaAcao(new QueueUnpause { location = "SIP/2001", queue = "vendas" });
            online.enviaAcao(new QueueStatus());
            // Disca returns the action id that its reply will carry, and that id is stored for the
            // handler above to match.
            idDisca = online.Disca(new Disca { origem = "SIP/2001", destino = "3000", contexto = "interno", timeout = 30000 });
            online.enviaAcao(new ShowChannels());
            // Blocks Main while the handlers keep printing events.
            Console.ReadLine();
            online.Desconectar();
        }
    }
}
