/*
 * Strategy contract for starting a session, which maps a request and response pair to a resulting
 * response.
 */
using Ophelia.Server.Domain.Model;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyInicioSesion
    {
        ResponseMessage IniciarSesion(ResponseMessage responseMessage, RequestMessage requestMessage);
    }
}
