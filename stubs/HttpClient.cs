// Stand-in for EasyHttp's HttpClient, which the NuGet registry here does not serve: a small
// working replacement with only the members that FuncionesEstaticas.EjecutarRequestPost calls.
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace EasyHttp.Http
{
    /// <summary>
    /// Cliente HTTP que envía un POST real con los datos serializados como JSON.
    /// </summary>
    public class HttpClient
    {
        public HttpRequest Request { get; } = new HttpRequest();

        public HttpResponse Response { get; private set; }

        /// <summary>
        /// Envía los datos como JSON con el tipo de contenido dado y guarda la respuesta, también
        /// cuando su estado es de error.
        /// </summary>
        public HttpResponse Post(string pUrl, object pDatos, string pContentType)
        {
            Request.ContentType = pContentType;
            HttpWebRequest peticion = (HttpWebRequest)WebRequest.Create(pUrl);
            peticion.Method = "POST";
            peticion.Accept = Request.Accept;
            peticion.ContentType = Request.ContentType;
            peticion.Timeout = Request.Timeout;
            if (Request.Autorizacion != null)
                peticion.Headers[HttpRequestHeader.Authorization] = Request.Autorizacion;
            byte[] cuerpo = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(pDatos));
            using (Stream flujo = peticion.GetRequestStream())
                flujo.Write(cuerpo, 0, cuerpo.Length);
            WebResponse respuesta;
            try
            {
                respuesta = peticion.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                respuesta = ex.Response;
            }
            using (respuesta)
            using (StreamReader lector = new StreamReader(respuesta.GetResponseStream()))
                Response = new HttpResponse() { RawText = lector.ReadToEnd() };
            return Response;
        }
    }
}
