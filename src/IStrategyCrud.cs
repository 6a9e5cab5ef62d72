/*
 * Strategy contract for updating, inserting and deleting an entity. Each operation receives the
 * current response and the request and returns a ResponseMessage.
 */
using Ophelia.Server.Domain.Model;
namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyCrud
    {
        ResponseMessage ActualizarEntidad(ResponseMessage responseMessage, RequestMessage requestMessage);
        
        ResponseMessage InsertarEntidad(ResponseMessage responseMessage, RequestMessage requestMessage);
        
        ResponseMessage EliminarEntidad(ResponseMessage responseMessage, RequestMessage requestMessage);
    }
}
