/*
 * Test helpers. ServidorStub starts a Node script as the back end on a free loopback port and
 * takes the script's first line of output as the sign that it is ready. Cliente wraps a
 * WellaliaOnline and sends connection statuses and message events into two blocking queues, which
 * tests read with 20-second timeouts. As an xUnit class fixture, one stub process serves a whole
 * test class, while each test builds its own Cliente. Lines written through EnviaLinha reach the
 * connected clients as events.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GalriTix.Eventos;

namespace GalriTix.Tests
{
    /// <summary>
    /// Runs stubs/servidor.js, the stand-in back end, on a free port for one test class.
    /// </summary>
    public class ServidorStub : IDisposable
    {
        /// <summary>
        /// Owned by the fixture and killed in Dispose.
        /// </summary>
        readonly Process processo;
        public string Uri { get; }

        public ServidorStub()
        {
            string pasta = AppContext.BaseDirectory;
            // Walks up from the test output folder to the first ancestor that holds
            // stubs/servidor.js. If no ancestor holds it, GetDirectoryName returns null at the
            // root and Path.Combine throws.
            while (!File.Exists(Path.Combine(pasta, "stubs", "servidor.js")))
            {
                pasta = Path.GetDirectoryName(pasta);
            }
            // The port reaches the script through the PORT environment variable.
            int porta = PortaLivre();
            // Input is redirected for EnviaLinha and output for the readiness check; redirection
            // requires UseShellExecute to be false.
            ProcessStartInfo info = new ProcessStartInfo("node", Path.Combine(pasta, "stubs", "servidor.js"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            info.Environment["PORT"] = porta.ToString();
            processo = Process.Start(info);
            // The content of the first line is not inspected. A null result means output closed
            // before any line came, and in that case the process is killed and startup fails, as
            // it also does after 30 seconds.
            Task<string> pronto = processo.StandardOutput.ReadLineAsync();
            if (!pronto.Wait(TimeSpan.FromSeconds(30)) || pronto.Result == null)
            {
                processo.Kill();
                throw new InvalidOperationException("the stand-in did not start");
            }
            Uri = "http://localhost:" + porta;
        }

        public static int PortaLivre()
        {
            // Port 0 lets the operating system choose. The listener is stopped before returning,
            // so the port is free but not held. Tests also use it as a port with nothing
            // listening.
            TcpListener ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            int porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }

        /// <summary>
        /// A line on the stand-in's input goes to every client, as an event of the exchange would.
        /// </summary>
        public void EnviaLinha(string linha)
        {
            processo.StandardInput.WriteLine(linha);
            // Flushing pushes the line to the script at once instead of leaving it buffered.
            processo.StandardInput.Flush();
        }

        public void Dispose()
        {
            processo.Kill();
            processo.Dispose();
        }
    }

    /// <summary>
    /// A WellaliaOnline with every event subscribed, as a caller would, queued in the order they arrive.
    /// </summary>
    public class Cliente : IDisposable
    {
        public readonly WellaliaOnline Online = new WellaliaOnline();
        /// <summary>
        /// Connection statuses get their own queue so that waiting for a status never consumes
        /// message events, and the reverse.
        /// </summary>
        readonly BlockingCollection<ConexaoEvento> conexoes = new BlockingCollection<ConexaoEvento>();
        /// <summary>
        /// Typed as object because each event arrives as its own type.
        /// </summary>
        readonly BlockingCollection<object> recebidos = new BlockingCollection<object>();

        public Cliente()
        {
            Online.EventoConexao += (s, e) => conexoes.Add(e);
            Online.EventoFilasStatus += (s, e) => recebidos.Add(e);
            Online.EventoAgentePausa += (s, e) => recebidos.Add(e);
            Online.EventoAgenteStatus += (s, e) => recebidos.Add(e);
            Online.EventoAgenteAdicionado += (s, e) => recebidos.Add(e);
            Online.EventoAgenteRemovido += (s, e) => recebidos.Add(e);
            Online.EventoCoreShowChannel += (s, e) => recebidos.Add(e);
            Online.NaoTratadoEvento += (s, e) => recebidos.Add(e);
            Online.EventoDesconhecido += (s, e) => recebidos.Add(e);
            Online.ErroConversao += (s, e) => recebidos.Add(e);
            Online.EventoParkedCall += (s, e) => recebidos.Add(e);
            Online.EventoUnParkedCall += (s, e) => recebidos.Add(e);
            Online.EventoParkedCallGiveUp += (s, e) => recebidos.Add(e);
            Online.EventoNewstate += (s, e) => recebidos.Add(e);
            Online.EventoNewchannel += (s, e) => recebidos.Add(e);
            Online.EventoHangup += (s, e) => recebidos.Add(e);
            Online.EventoDiscaResposta += (s, e) => recebidos.Add(e);
        }

        /// <summary>
        /// Returns only after CONECTADO arrives; otherwise EsperaConexao throws TimeoutException.
        /// </summary>
        public static Cliente Conectado(string uri)
        {
            Cliente cliente = new Cliente();
            cliente.Online.Conectar(uri);
            cliente.EsperaConexao(ConexaoEvento.CONECTADO);
            return cliente;
        }

        public void EsperaConexao(int status)
        {
            ConexaoEvento evento;
            do
            {
                // Statuses other than the awaited one are discarded. The 20-second limit applies
                // to each take, so the total wait can be longer.
                if (!conexoes.TryTake(out evento, TimeSpan.FromSeconds(20))) throw new TimeoutException("status " + status);
            } while (evento.Status != status);
        }

        /// <summary>
        /// The next message event, whatever its type.
        /// </summary>
        public object Proximo()
        {
            if (!recebidos.TryTake(out object evento, TimeSpan.FromSeconds(20))) throw new TimeoutException();
            return evento;
        }

        /// <summary>
        /// Passes over other events until one of type T (that fits the filter) arrives.
        /// </summary>
        public T Espera<T>(Func<T, bool> filtro = null)
        {
            while (true)
            {
                // Events that do not match are discarded, not put back, so a later call cannot see
                // them. A type pattern also never matches null.
                if (Proximo() is T evento && (filtro == null || filtro(evento))) return evento;
            }
        }

        public void Dispose()
        {
            // Disconnects without waiting for the DESCONECTADO status.
            Online.Desconectar();
        }
    }
}
