/*
 * Strategy contract for password reminders, taking the request and response messages and returning
 * a response.
 */
using Ophelia.Server.Domain.Model;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    public interface IStrategyRecordarPwd
    {
        ResponseMessage RecordarPassword(ResponseMessage responseMessage, RequestMessage requestMessage);
    }
}
