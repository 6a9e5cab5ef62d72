/*
 * Strategy contract for getting the companies linked to a user from a request, with the result
 * returned as a response.
 */
using Ophelia.Server.Domain.Model;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyEmpXUsuario
    {
        ResponseMessage ObtenerEmpresasXUsuario(ResponseMessage responseMessage, RequestMessage requestMessage);
    }
}
