// Part of the stand-in for EasyHttp (see HttpClient.cs): the answer of the last request.
namespace EasyHttp.Http
{
    /// <summary>
    /// Respuesta de la petición.
    /// </summary>
    public class HttpResponse
    {
        /// <summary>
        /// Cuerpo de la respuesta, sea cual sea su estado.
        /// </summary>
        public string RawText { get; set; }
    }
}
