/*
 * Strategy contract for query-by-example. It covers fetching the schema, running the query,
 * counting the query's results, and getting master-detail data.
 */
using Ophelia.Server.Domain.Model;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyQBE
    {
        ResponseMessage ObtenerQBEEsquema(ResponseMessage responseMessage, RequestMessage requestMessage);
        ResponseMessage ObtenerQBEConsulta(ResponseMessage responseMessage, RequestMessage requestMessage);
        /// <summary>
        /// This is declared separately from the query member, so a caller can get a result count
        /// apart from the rows.
        /// </summary>
        ResponseMessage ObtenerQBECountConsulta(ResponseMessage responseMessage, RequestMessage requestMessage);
        ResponseMessage ObtenerMaestroDetalle(ResponseMessage responseMessage, RequestMessage requestMessage);
    }
}
