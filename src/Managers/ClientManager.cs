using System.Net.WebSockets;

namespace ButtonBoxWeb.Managers
{
    /// <summary>
    /// The connected panels' sockets by id; ServerRequest guards it with its lock.
    /// </summary>
    public class ClientManager
    {
        private readonly Dictionary<Guid, WebSocket> clients = [];

        public Guid AddClient(WebSocket socket)
        {
            Guid id = Guid.NewGuid();
            clients[id] = socket;
            return id;
        }

        public void RemoveClient(Guid id) => clients.Remove(id);

        public List<WebSocket> GetClients() => [.. clients.Values];
    }
}
