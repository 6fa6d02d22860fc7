// Stand-in for the call-centre back end that commands the telephone exchange (Asterisk), which
// can't be had here. It is not that server: it keeps queues, members and channels in memory and
// answers the actions that WellaliaOnline sends with the events that the library reads.
// Every line typed on its standard input is sent as it stands to every client, in place of the
// exchange's own events.
'use strict';

const http = require('http');
const readline = require('readline');

const porta = Number(process.env.PORT || 3000);
const servidor = http.createServer();
const io = require('socket.io')(servidor);

const filas = new Map();   // nome da fila -> Map(location -> agente)
const canais = new Map();  // nome do canal -> canal aberto por Disca
let numeroCanal = 0;

function envia(socket, evento)
{
    socket.emit('message', JSON.stringify(evento));
}

function erro(socket, acao, mensagem)
{
    envia(socket, { event: 'Response', response: 'Error', message: mensagem, actionid: acao.actionid });
}

function listaFilas(queue)
{
    return Array.isArray(queue) ? queue : [queue];
}

// The queue that the action names, or every queue held when it names none.
function nomesDe(acao)
{
    return acao.queue ? [acao.queue] : Array.from(filas.keys());
}

// The member in each of those queues that holds it.
function agentesDe(acao)
{
    return nomesDe(acao).map(nome => filas.get(nome)).filter(fila => fila && fila.has(acao.location))
        .map(fila => fila.get(acao.location));
}

// Sets the values on each agent that the action names and sends the event for each one.
function mudaAgentes(socket, acao, valores, evento)
{
    const agentes = agentesDe(acao);
    if (agentes.length === 0) return erro(socket, acao, 'Interface not found');
    for (const agente of agentes)
    {
        Object.assign(agente, valores);
        envia(socket, { event: evento, agente: agente });
    }
}

const acoes = {
    QueueAdd(socket, acao)
    {
        for (const nome of listaFilas(acao.queue))
        {
            const agente = {
                nome: acao.membername || acao.location, ramal: acao.location, fila: nome,
                status: acao.paused ? 10 : 1, pausa: acao.paused ? 1 : 0
            };
            if (!filas.has(nome)) filas.set(nome, new Map());
            filas.get(nome).set(acao.location, agente);
            envia(socket, { event: 'AgenteAdicionado', agente: agente });
        }
    },

    QueueRemove(socket, acao)
    {
        for (const nome of listaFilas(acao.queue))
        {
            const fila = filas.get(nome);
            if (!fila || !fila.has(acao.location))
            {
                erro(socket, acao, 'Unable to remove interface: Not there');
                continue;
            }
            const agente = fila.get(acao.location);
            fila.delete(acao.location);
            envia(socket, { event: 'AgenteRemovido', agente: agente });
        }
    },

    QueuePause(socket, acao)
    {
        mudaAgentes(socket, acao, { status: 10, pausa: 1, motivo: acao.reason }, 'AgentePausa');
    },

    QueueUnpause(socket, acao)
    {
        mudaAgentes(socket, acao, { status: 1, pausa: 0 }, 'AgenteStatus');
    },

    QueueStatus(socket, acao)
    {
        if (acao.queue && !filas.has(acao.queue)) return erro(socket, acao, 'No such queue');
        const lista = nomesDe(acao).map(nome => ({
            nome: nome, agentes: Array.from(filas.get(nome).values()), ligacoes: [],
            aguardando: 0, atendidas: 0, abandonadas: 0, efetuadas: 0, tme: 0, tma: 0, tmab: 0,
            total_espera: 0, total_falando: 0, total_abandono: 0
        }));
        envia(socket, { event: 'FilasStatus', Filas: lista });
    },

    Disca(socket, acao)
    {
        if (!acao.origem || !acao.destino)
        {
            return envia(socket, { event: 'OriginateResponse', actionid: acao.actionid, response: 'Failure' });
        }
        numeroCanal++;
        const canal = {
            channel: acao.origem + '-' + numeroCanal.toString(16).padStart(8, '0'),
            uniqueid: Math.floor(Date.now() / 1000) + '.' + numeroCanal,
            context: acao.contexto, exten: acao.destino, inicio: Date.now()
        };
        canais.set(canal.channel, canal);
        envia(socket, {
            event: 'Newchannel', channel: canal.channel, channelstate: '0', channelstatedesc: 'Down',
            exten: canal.exten, context: canal.context, uniqueid: canal.uniqueid
        });
        envia(socket, {
            event: 'Newstate', channel: canal.channel, channelstate: '6', channelstatedesc: 'Up',
            connectedlinenum: canal.exten, uniqueid: canal.uniqueid
        });
        envia(socket, {
            event: 'OriginateResponse', actionid: acao.actionid, response: 'Success', channel: canal.channel,
            context: canal.context, exten: canal.exten, uniqueid: canal.uniqueid
        });
    },

    ShowChannels(socket, acao)
    {
        for (const canal of canais.values())
        {
            envia(socket, {
                event: 'CoreShowChannel', actionid: acao.actionid, channel: canal.channel, uniqueid: canal.uniqueid,
                context: canal.context, extension: canal.exten, channelstate: '6', channelstatedesc: 'Up',
                duration: String(Math.floor((Date.now() - canal.inicio) / 1000))
            });
        }
        envia(socket, { event: 'CoreShowChannelsComplete', actionid: acao.actionid, listitems: canais.size });
    },

    Desliga(socket, acao)
    {
        const canal = canais.get(acao.canal);
        if (!canal) return erro(socket, acao, 'No such channel');
        canais.delete(acao.canal);
        envia(socket, {
            event: 'Hangup', channel: canal.channel, uniqueid: canal.uniqueid, cause: '16', cause_txt: 'Normal Clearing'
        });
    }
};

io.on('connection', socket =>
{
    socket.on('message', texto =>
    {
        let acao;
        try
        {
            acao = JSON.parse(texto);
        }
        catch (e)
        {
            return erro(socket, {}, 'Invalid JSON');
        }
        const trata = acoes[acao.action];
        if (!trata) return erro(socket, acao, 'Invalid/unknown command');
        trata(socket, acao);
    });
});

readline.createInterface({ input: process.stdin }).on('line', linha => io.emit('message', linha));

servidor.listen(porta, () => console.log('servidor stand-in ouvindo na porta ' + porta));
