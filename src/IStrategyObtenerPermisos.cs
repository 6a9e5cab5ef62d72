/*
 * Strategy contract for getting permissions, which maps the request and response messages to a
 * resulting response.
 */
using Ophelia.Server.Domain.Model;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyObtenerPermisos
    {
        ResponseMessage ObtenerPermisos(ResponseMessage responseMessage, RequestMessage requestMessage);
    }
}
