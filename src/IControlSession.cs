/*
 * Declares the session-control operations. Each takes the current response and request messages
 * and returns a ResponseMessage, except the two mail members, which return void.
 */
using Ophelia.Server.Domain.Model;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IControlSession
    {
        ResponseMessage ActualizarSession(ResponseMessage pResponse, RequestMessage pRequest);
        ResponseMessage CerrarSession(ResponseMessage pResponse, RequestMessage pRequest);
        ResponseMessage LimpiarSessions(ResponseMessage pResponse, RequestMessage pRequest);
        ResponseMessage ObtenerDatosSession(ResponseMessage pResponse, RequestMessage pRequest);
        ResponseMessage RegistrarSession(ResponseMessage pResponse, RequestMessage pRequest);
        ResponseMessage ActualizarSessionPrograma(ResponseMessage pResponse, RequestMessage pRequest);
        ResponseMessage ObtenerInfoCuenta(ResponseMessage pResponse, RequestMessage pRequest);
        ResponseMessage ObtenerCantidadEmpresas(ResponseMessage pResponse, RequestMessage pRequest);
        /// <summary>
        /// Besides the two messages, this takes a string array. Because it returns nothing, any
        /// outcome has to come through the passed objects or through side effects.
        /// </summary>
        void CrearEnvioCorreo(string[] info,ResponseMessage pResponseMessage, RequestMessage pRequestMessage);
        void ModificarEnvioCorreo(ResponseMessage pResponseMessage, RequestMessage pRequestMessage);
    }
}
