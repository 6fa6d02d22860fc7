/*
 * Integration tests that drive a Cliente against the shared stub through real actions and check
 * the typed events that come back. They cover connecting and disconnecting, the error status on a
 * port with no server, queue membership, pausing, dialing, listing and hanging up channels, and
 * how raw lines injected by the stub are routed. The stub process is shared across the class, so
 * the tests use different extensions and queues, and Espera skips events that belong to other
 * traffic.
 */
using System.Collections.Generic;
using System.Linq;
using GalriTix.Acoes;
using GalriTix.Erros;
using GalriTix.Eventos;
using GalriTix.Objetos;
using Xunit;

namespace GalriTix.Tests
{
    public class WellaliaOnlineTestes : IClassFixture<ServidorStub>
    {
        readonly ServidorStub servidor;

        public WellaliaOnlineTestes(ServidorStub servidor)
        {
            this.servidor = servidor;
        }

        [Fact]
        public void ConectaEDesconecta()
        {
            // Not in a using block because the test disconnects by itself and then waits for
            // DESCONECTADO.
            Cliente cliente = Cliente.Conectado(servidor.Uri);
            cliente.Online.Desconectar();
            cliente.EsperaConexao(ConexaoEvento.DESCONECTADO);
        }

        [Fact]
        public void PortaSemServidorDaErro()
        {
            using (Cliente cliente = new Cliente())
            {
                // Nothing listens on a port from PortaLivre, so the client must report ERRO
                // instead of connecting.
                cliente.Online.Conectar("http://localhost:" + ServidorStub.PortaLivre());
                cliente.EsperaConexao(ConexaoEvento.ERRO);
            }
        }

        [Fact]
        public void AdicionaListaERemoveAgentes()
        {
            using (Cliente cliente = Cliente.Conectado(servidor.Uri))
            {
                cliente.Online.enviaAcao(new QueueAdd { queue = "vendas", location = "SIP/3001", membername = "Ana" });
                Agente ana = cliente.Espera<AgenteAdicionado>().agente;
                Assert.Equal(new[] { "Ana", "SIP/3001", "vendas" }, new[] { ana.nome, ana.ramal, ana.fila });
                Assert.Equal(Agente.DISPONIVEL, ana.status);
                // Built locally, not received: it checks that AddAgente and AddLigacao each add
                // exactly one entry.
                Fila montada = new Fila { nome = ana.fila };
                montada.AddAgente(ana);
                montada.AddLigacao(new Ligacao { uniqueid = "1" });
                Assert.Equal((ana, "1"), (Assert.Single(montada.agentes), Assert.Single(montada.ligacoes).uniqueid));

                cliente.Online.enviaAcao(new QueueAddMultiple { queue = new List<string> { "vendas", "suporte" }, location = "SIP/3002", paused = true });
                // One AgenteAdicionado comes per queue, in list order. With no membername the name
                // equals the location, and paused=true yields EM_PAUSA.
                Agente[] bruno = { cliente.Espera<AgenteAdicionado>().agente, cliente.Espera<AgenteAdicionado>().agente };
                Assert.Equal(new[] { "vendas", "suporte" }, bruno.Select(a => a.fila));
                Assert.All(bruno, a => Assert.Equal(("SIP/3002", Agente.EM_PAUSA), (a.nome, a.status)));

                // Filtering by queue gives exactly one Fila, whose agents appear in the order they
                // were added: 3001, then 3002.
                cliente.Online.enviaAcao(new QueueStatus { queue = "vendas" });
                Fila vendas = Assert.Single(cliente.Espera<FilasStatus>().Filas);
                Assert.Equal("vendas", vendas.nome);
                Assert.Equal(new[] { "SIP/3001", "SIP/3002" }, vendas.agentes.Select(a => a.ramal));

                cliente.Online.enviaAcao(new QueueRemove { queue = "vendas", location = "SIP/3001" });
                Agente removido = cliente.Espera<AgenteRemovido>().agente;
                Assert.Equal(("SIP/3001", "vendas"), (removido.ramal, removido.fila));
            }
        }

        [Fact]
        public void PausaEDespausaAgente()
        {
            using (Cliente cliente = Cliente.Conectado(servidor.Uri))
            {
                cliente.Online.enviaAcao(new QueueAdd { queue = "cobranca", location = "SIP/4001" });
                cliente.Espera<AgenteAdicionado>();

                // The pause is sent without a queue, and the event reports pausa 1 and the reason.
                // The unpause arrives as AgenteStatus, not AgentePausa, with DISPONIVEL and pausa
                // 0.
                cliente.Online.enviaAcao(new QueuePause { location = "SIP/4001", reason = "almoco" });
                Agente pausado = cliente.Espera<AgentePausa>().agente;
                Assert.Equal((Agente.EM_PAUSA, 1, "almoco"), (pausado.status, pausado.pausa, pausado.motivo));

                cliente.Online.enviaAcao(new QueueUnpause { location = "SIP/4001", queue = "cobranca" });
                Agente livre = cliente.Espera<AgenteStatus>().agente;
                Assert.Equal((Agente.DISPONIVEL, 0), (livre.status, livre.pausa));
            }
        }

        [Fact]
        public void DiscaDevolveOActionidDaResposta()
        {
            using (Cliente cliente = Cliente.Conectado(servidor.Uri))
            {
                string id = cliente.Online.Disca(new Disca { origem = "SIP/2001", destino = "3000", contexto = "interno" });
                // An active Newstate comes before the DiscaResposta.
                Assert.True(cliente.Espera<Newstate>().isAtiva());
                DiscaResposta resposta = cliente.Espera<DiscaResposta>();
                // The reply carries the id that Disca returned, and the channel name starts with
                // the origin followed by a dash.
                Assert.Equal((id, "Success", "3000"), (resposta.actionid, resposta.response, resposta.exten));
                Assert.StartsWith("SIP/2001-", resposta.channel);

                // A caller-supplied actionid is returned unchanged, and an empty destination
                // yields Failure.
                string meu = cliente.Online.Disca(new Disca { actionid = "meu-id", origem = "SIP/2001", destino = "" });
                resposta = cliente.Espera<DiscaResposta>();
                Assert.Equal(("meu-id", "meu-id", "Failure"), (meu, resposta.actionid, resposta.response));
            }
        }

        [Fact]
        public void ListaCanaisEDesliga()
        {
            using (Cliente cliente = Cliente.Conectado(servidor.Uri))
            {
                cliente.Online.Disca(new Disca { origem = "SIP/2002", destino = "3001" });
                string canal = cliente.Espera<DiscaResposta>().channel;

                cliente.Online.enviaAcao(new ShowChannels());
                // The filter picks out the channel dialed here, since other channels may be
                // listed. The listing ends with a CoreShowChannelsComplete that arrives as
                // EventoNaoTratado.
                Assert.Equal("3001", cliente.Espera<CoreShowChannel>(c => c.channel == canal).extension);
                cliente.Espera<EventoNaoTratado>(e => e.Dados.Contains("CoreShowChannelsComplete"));

                cliente.Online.Desliga(new Desliga { canal = canal });
                Hangup desligado = cliente.Espera<Hangup>();
                // Cause "16" is reported for this hangup, and getRamal reduces "SIP/2002-…" to
                // "2002".
                Assert.Equal((canal, "2002", "16"), (desligado.channel, desligado.getRamal(), desligado.cause));
            }
        }

        [Fact]
        public void EventosDaCentralChegamTipados()
        {
            using (Cliente cliente = Cliente.Conectado(servidor.Uri))
            {
                // Read back in order, these lines show the routing. Known names arrive typed,
                // PeerStatus arrives as unhandled, non-JSON arrives as EventoDesconhecido with the
                // raw text, and a string where a list is expected becomes a conversion error
                // naming the event. The object with no event field queues nothing, since the next
                // item read is the 703 ParkedCall, which shows that later events still arrive
                // after an error.
                servidor.EnviaLinha("{\"event\":\"ParkedCall\",\"exten\":\"701\",\"channel\":\"SIP/2001-00000001\"}");
                servidor.EnviaLinha("{\"event\":\"UnParkedCall\",\"exten\":\"701\"}");
                servidor.EnviaLinha("{\"event\":\"ParkedCallGiveUp\",\"exten\":\"702\"}");
                servidor.EnviaLinha("{\"event\":\"PeerStatus\"}");
                servidor.EnviaLinha("event: nao e JSON");
                servidor.EnviaLinha("{\"event\":\"FilasStatus\",\"Filas\":\"nenhuma\"}");
                servidor.EnviaLinha("{\"tipo\":\"sem nome\"}");
                servidor.EnviaLinha("{\"event\":\"ParkedCall\",\"exten\":\"703\"}");

                Assert.Equal("SIP/2001-00000001", Assert.IsType<ParkedCall>(cliente.Proximo()).channel);
                Assert.Equal("701", Assert.IsType<UnParkedCall>(cliente.Proximo()).exten);
                Assert.Equal("702", Assert.IsType<ParkedCallGiveUp>(cliente.Proximo()).exten);
                Assert.Contains("PeerStatus", Assert.IsType<EventoNaoTratado>(cliente.Proximo()).Dados);
                Assert.Equal("event: nao e JSON", Assert.IsType<EventoDesconhecido>(cliente.Proximo()).Dados);
                Assert.Equal("FilasStatus", Assert.IsType<EventoErroConversao>(cliente.Proximo()).evento);
                Assert.Equal("703", Assert.IsType<ParkedCall>(cliente.Proximo()).exten);
            }
        }
    }
}
