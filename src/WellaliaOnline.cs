/*
 * Connects to a Socket.IO server and turns its text messages into typed .NET events. It also sends
 * serialized request objects back through the same socket. Conectar builds the socket and attaches
 * every handler. Each incoming message is first parsed as Evento to read its name, then parsed
 * again as the matching event class and raised through the event of the same kind. Conversion
 * failures go to ErroConversao, names with no branch go to NaoTratadoEvento, and failures before
 * dispatch go to EventoDesconhecido. Conectar must run before Desconectar or any send method,
 * since they all use the _socket field it sets.
 */
using System;

namespace GalriTix
{
    using Quobject.SocketIoClientDotNet.Client;
    using GalriTix.Acoes;
    using GalriTix.Eventos;
    using Newtonsoft.Json;
    using GalriTix.Objetos;
    using GalriTix.Erros;
    public class WellaliaOnline
    {
        /// <summary>
        /// Stays null until Conectar runs, so Desconectar, enviaAcao, Disca and Desliga throw
        /// NullReferenceException if called first.
        /// </summary>
        Socket _socket;
        String user_agent = "WellaliaSDK";
        /// <summary>
        /// Each event starts with an empty delegate, so raising it never needs a null check, even
        /// when nothing has subscribed.
        /// </summary>
        public event EventHandler<string> Debug = delegate (object sender, string texto) { };
        public event EventHandler<ConexaoEvento> EventoConexao = delegate (object sender, ConexaoEvento evento) { };
        public event EventHandler<FilasStatus> EventoFilasStatus = delegate (object sender, FilasStatus evento) { };
        public event EventHandler<AgentePausa> EventoAgentePausa = delegate (object sender, AgentePausa evento) { };
        public event EventHandler<AgenteStatus> EventoAgenteStatus = delegate (object sender, AgenteStatus evento) { };
        public event EventHandler<AgenteAdicionado> EventoAgenteAdicionado = delegate (object sender, AgenteAdicionado evento) { };
        public event EventHandler<AgenteRemovido> EventoAgenteRemovido = delegate (object sender, AgenteRemovido evento) { };
        public event EventHandler<CoreShowChannel> EventoCoreShowChannel = delegate (object sender, CoreShowChannel evento) { };
        public event EventHandler<EventoNaoTratado> NaoTratadoEvento = delegate (object sender, EventoNaoTratado evento) { };
        public event EventHandler<EventoDesconhecido> EventoDesconhecido = delegate (object sender, EventoDesconhecido evento) { };
        public event EventHandler<EventoErroConversao> ErroConversao = delegate (object sender, EventoErroConversao evento) { };
        public event EventHandler<ParkedCall> EventoParkedCall = delegate (object sender, ParkedCall evento) { };
        public event EventHandler<UnParkedCall> EventoUnParkedCall = delegate (object sender, UnParkedCall evento) { };
        public event EventHandler<ParkedCallGiveUp> EventoParkedCallGiveUp = delegate (object sender, ParkedCallGiveUp evento) { };
        public event EventHandler<Newchannel> EventoTentando = delegate (object sender, Newchannel evento) { };
        public event EventHandler<Newstate> EventoNewstate = delegate (object sender, Newstate evento) { };
        public event EventHandler<Newchannel> EventoNewchannel = delegate (object sender, Newchannel evento) { };
        public event EventHandler<Hangup> EventoHangup = delegate (object sender, Hangup evento) { };
        public event EventHandler<DiscaResposta> EventoDiscaResposta = delegate (object sender, DiscaResposta evento) { };
        /// <summary>
        /// Each call creates a new socket and overwrites _socket; handlers stay attached to
        /// whichever socket they were registered on.
        /// </summary>
        public void Conectar(String uri)
        {


            _socket = IO.Socket(uri);

            // Each of the eight lifecycle callbacks raises EventoConexao with a fresh
            // ConexaoEvento carrying one fixed code. A connect, drop and reconnect, for example,
            // yields 1, 2, 6, then 5.
            _socket.On(Socket.EVENT_CONNECT, () =>
            {
                EventoConexao(this, new ConexaoEvento { Status = ConexaoEvento.CONECTADO });
            });

            _socket.On(Socket.EVENT_CONNECT_ERROR, () =>
            {
                EventoConexao(this, new ConexaoEvento { Status = ConexaoEvento.ERRO });
            });

            _socket.On(Socket.EVENT_CONNECT_TIMEOUT, () =>
            {
                EventoConexao(this, new ConexaoEvento { Status = ConexaoEvento.TIMEOUT });
            });

            _socket.On(Socket.EVENT_DISCONNECT, () =>
            {
                EventoConexao(this, new ConexaoEvento { Status = ConexaoEvento.DESCONECTADO });
            });

            _socket.On(Socket.EVENT_RECONNECT, () =>
            {
                EventoConexao(this, new ConexaoEvento { Status = ConexaoEvento.RECONECTOU });
            });

            _socket.On(Socket.EVENT_RECONNECTING, () =>
            {
                EventoConexao(this, new ConexaoEvento { Status = ConexaoEvento.RECONECTANDO });
            });

            _socket.On(Socket.EVENT_RECONNECT_ERROR, () =>
            {
                EventoConexao(this, new ConexaoEvento { Status = ConexaoEvento.RECONECTANDO_ERRO });
            });

            _socket.On(Socket.EVENT_RECONNECT_FAILED, () =>
            {
                EventoConexao(this, new ConexaoEvento { Status = ConexaoEvento.RECONECTANDO_FALHA });
            });



            // Handlers run on the socket library's callback thread, so subscribers to these events
            // are called from that thread.
            _socket.On(Socket.EVENT_MESSAGE, (data) =>
            {
                try
                {
                    // A null payload is dropped without raising any event.
                    if (data == null) return;
                    // This is a plain, case-sensitive substring test on the whole text. A payload
                    // such as {"Event":"Hangup"} is dropped silently because it never contains
                    // lowercase "event". Any payload that has the word anywhere, even inside a
                    // value, goes on to parsing.
                    if (!data.ToString().Contains("event")) return;
                    // The string cast throws if the payload is not a string, and the outer catch
                    // then reports it as EventoDesconhecido.
                    Evento evt = JsonConvert.DeserializeObject<Evento>((string)data);
                    // Debug fires before dispatch, so subscribers see every payload that parsed as
                    // Evento, including ones that later fail.
                    Debug(this, (string)data);
                    // A payload lacking an Event value leaves evt.Event null, so this Equals
                    // throws and the message ends up in EventoDesconhecido. Names are matched
                    // exactly and case-sensitively.
                    if (evt.Event.Equals("FilasStatus"))
                    {
                        // Each branch has its own try. It catches both deserialization errors and
                        // exceptions thrown by the subscribers of the raised event, and reports
                        // either kind as ErroConversao with the branch's event name.
                        try
                        {
                            // Newtonsoft ignores JSON keys that match no property and leaves
                            // missing ones at their defaults. So a payload with few fields still
                            // converts, with nulls or zeros.
                            FilasStatus em = JsonConvert.DeserializeObject<FilasStatus>((string)data);
                            EventoFilasStatus(this, em);
                        }
                        catch (Exception e)
                        {

                            // Only the exception message is passed on; the stack trace and the
                            // payload text are not kept.
                            ErroConversao(this, new EventoErroConversao { evento = "FilasStatus", msg = e.Message });
                        }
                    }

                    else if (evt.Event.Equals("AgentePausa"))
                    {
                        try
                        {
                            // Agente data arrives nested under an "agente" key in the payload.
                            AgentePausa em = JsonConvert.DeserializeObject<AgentePausa>((string)data);
                            EventoAgentePausa(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "AgentePausa", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("AgenteStatus"))
                    {
                        try
                        {
                            AgenteStatus em = JsonConvert.DeserializeObject<AgenteStatus>((string)data);
                            EventoAgenteStatus(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "AgenteStatus", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("AgenteAdicionado"))
                    {
                        try
                        {
                            AgenteAdicionado em = JsonConvert.DeserializeObject<AgenteAdicionado>((string)data);
                            EventoAgenteAdicionado(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "AgenteAdicionado", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("AgenteRemovido"))
                    {
                        try
                        {
                            AgenteRemovido em = JsonConvert.DeserializeObject<AgenteRemovido>((string)data);
                            EventoAgenteRemovido(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "AgenteRemovido", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("CoreShowChannel"))
                    {
                        try
                        {
                            // Parsing cannot fail on field types here, because every property of
                            // CoreShowChannel is a string.
                            CoreShowChannel em = JsonConvert.DeserializeObject<CoreShowChannel>((string)data);
                            EventoCoreShowChannel(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "CoreShowChannel", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("ParkedCall"))
                    {
                        try
                        {
                            ParkedCall em = JsonConvert.DeserializeObject<ParkedCall>((string)data);
                            EventoParkedCall(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "ParkedCall", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("UnParkedCall"))
                    {
                        try
                        {
                            UnParkedCall em = JsonConvert.DeserializeObject<UnParkedCall>((string)data);
                            EventoUnParkedCall(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "UnParkedCall", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("ParkedCallGiveUp"))
                    {
                        try
                        {
                            ParkedCallGiveUp em = JsonConvert.DeserializeObject<ParkedCallGiveUp>((string)data);
                            EventoParkedCallGiveUp(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "ParkedCallGiveUp", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("Newchannel"))
                    {
                        try
                        {
                            Newchannel em = JsonConvert.DeserializeObject<Newchannel>((string)data);
                            EventoNewchannel(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "Newchannel", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("Newstate"))
                    {
                        try
                        {
                            Newstate em = JsonConvert.DeserializeObject<Newstate>((string)data);
                            // channelstate is kept as text here and parsed only when the Newstate
                            // helpers are called, so a bad state does not cause ErroConversao.
                            EventoNewstate(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "Newstate", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("OriginateResponse"))
                    {
                        // The server name "OriginateResponse" is raised as EventoDiscaResposta,
                        // the only branch whose event name differs from its class name.
                        try
                        {
                            // Writes the raw payload to standard output as well as to Debug.
                            Console.WriteLine((string)data);

                            DiscaResposta em = JsonConvert.DeserializeObject<DiscaResposta>((string)data);
                            EventoDiscaResposta(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "OriginateResponse", msg = e.Message });
                        }
                    }
                    else if (evt.Event.Equals("Hangup"))
                    {
                        try
                        {
                            Hangup em = JsonConvert.DeserializeObject<Hangup>((string)data);
                            // Hangup is converted without parsing channel, so the extension
                            // helpers can still throw later in a subscriber.
                            EventoHangup(this, em);
                        }
                        catch (Exception e)
                        {

                            ErroConversao(this, new EventoErroConversao { evento = "Hangup", msg = e.Message });
                        }
                    }



                    else
                    {
                        // Reached when the payload parsed as Evento with a name that no branch
                        // above lists.
                        NaoTratadoEvento(this, new EventoNaoTratado { Dados = (string)data });
                    }

                }
                catch (Exception)
                {
                    // data is not null here because of the early return, so ToString is safe to
                    // call. A subscriber that throws inside this handler is not caught.
                    EventoDesconhecido(this, new EventoDesconhecido { Dados = data.ToString() });
                }

            });



        }

        public void Desconectar()
        {
            // Conectar must have run first, since _socket is null until then.
            _socket.Disconnect();
        }




        // Envia um objeto generico para o servidor.
        public void enviaAcao(Acao ob)
        {
            // Every request goes out as JSON text under the single socket event name "message".
            // The server tells requests apart only by their serialized contents.
            String txt = JsonConvert.SerializeObject(ob);
            _socket.Emit("message", txt);
        }


        public String Disca(Disca ob)
        {
            // A caller-supplied actionid is kept. A null one is replaced by a new GUID string, so
            // every request carries an id.
            ob.actionid = ob.actionid==null? Guid.NewGuid().ToString():ob.actionid;
            String txt = JsonConvert.SerializeObject(ob);
            _socket.Emit("message", txt);
            // Returns the id used, so the caller can match it with the actionid in a later
            // EventoDiscaResposta.
            return ob.actionid;
        }

        public void Desliga(Desliga ob)
        {

            // Unlike Disca, no id is added, and the object is sent exactly as it serializes.
            String txt = JsonConvert.SerializeObject(ob);
            _socket.Emit("message", txt);
        }

        public void SetUserAgent(String ua)
        {
            // Replaces the value held in user_agent, which starts as "WellaliaSDK".
            user_agent = ua;
        }





    }
}
