/*
 * Strategy contract for content configuration changes, such as the birthday window setting and the
 * ordering of companies.
 */
using Ophelia.Server.Domain.Model;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyContentConfiguracion
    {
        ResponseMessage CambiarVentanaCumpleanos(ResponseMessage responseMessage, RequestMessage requestMessage);
        /// <summary>
        /// Follows the same response-in, response-out signature as the birthday-window member.
        /// </summary>
        ResponseMessage CambiarOrdenamientoEmpresas(ResponseMessage pResponseMessage, RequestMessage pRequestMessage);
    }
}
