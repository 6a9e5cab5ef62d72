/*
 * Strategy contract for the menu screen: entry logging, restarting and ending processes, the
 * recursive menu, recent and most-used items, birthday data and mail, and program properties.
 * Every member returns a ResponseMessage built from the messages it is given.
 */
using Ophelia.Server.Domain.Model;
namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyMenu
    {
        ResponseMessage GenerarLogEntrada(ResponseMessage responseMessage, RequestMessage requestMessage);

        ResponseMessage MenuProcesoReiniciar(ResponseMessage responseMessage, RequestMessage requestMessage);

        ResponseMessage MenuProcesoTerminar(ResponseMessage responseMessage, RequestMessage requestMessage);
        
        ResponseMessage ObtenerMenuRecursivo(ResponseMessage responseMessage, RequestMessage requestMessage);

        ResponseMessage ObtenerRecientes(ResponseMessage responseMessage, RequestMessage requestMessage);

        ResponseMessage ObtenerMasUsados(ResponseMessage responseMessage, RequestMessage requestMessage);

        ResponseMessage ObtenerListaMP(ResponseMessage responseMessage, RequestMessage requestMessage);

        ResponseMessage ObtenerInformacionCumpleanos(ResponseMessage responseMessage, RequestMessage requestMessage);

        ResponseMessage EnviarCorreoCumpleanos(ResponseMessage responseMessage, RequestMessage requestMessage);

        /// <summary>
        /// This is the only member here with no request parameter, so it can work only from the
        /// response it is passed.
        /// </summary>
        ResponseMessage ObtenerPropiedadesPrograma(ResponseMessage pResponseMessage);

    }
}
