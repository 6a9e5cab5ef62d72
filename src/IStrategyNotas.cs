/*
 * Strategy contract for notes, covering reading, creating, updating and deleting them. Each call
 * receives the response and request messages and returns the resulting response.
 */
using Ophelia.Server.Domain.Model;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyNotas
    {
        ResponseMessage ObtenerNotas(ResponseMessage responseMessage, RequestMessage requestMessage);

        /// <summary>
        /// The create, update and delete members use p-prefixed parameter names, but their
        /// signature is the same as the read member's.
        /// </summary>
        ResponseMessage CrearNota(ResponseMessage pResponseMessage, RequestMessage pRequestMessage);

        ResponseMessage ActualizarNota(ResponseMessage pResponseMessage, RequestMessage pRequestMessage);

        ResponseMessage BorrarNota(ResponseMessage pResponseMessage, RequestMessage pRequestMessage);
    }
}
