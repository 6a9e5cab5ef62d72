/*
 * Strategy contract for changing a password, which takes the response and request messages and
 * returns a response.
 */
using Ophelia.Server.Domain.Model;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyCambioPwd
    {
        ResponseMessage CambioPassword(ResponseMessage responseMessage, RequestMessage requestMessage);
    }
}
