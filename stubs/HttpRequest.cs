// Part of the stand-in for EasyHttp (see HttpClient.cs): the settings of the next request.
using System;
using System.Text;

namespace EasyHttp.Http
{
    /// <summary>
    /// Encabezados y tiempo de espera de la petición.
    /// </summary>
    public class HttpRequest
    {
        public string Accept { get; set; }

        public string ContentType { get; set; }

        /// <summary>
        /// Tiempo de espera en milisegundos.
        /// </summary>
        public int Timeout { get; set; } = 100000;

        /// <summary>
        /// Valor del encabezado Authorization, null mientras no se fije.
        /// </summary>
        public string Autorizacion { get; private set; }

        /// <summary>
        /// Fija la autenticación básica: usuario y contraseña en Base64, como pide HTTP.
        /// </summary>
        public void SetBasicAuthentication(string pUsuario, string pContrasena)
        {
            Autorizacion = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(pUsuario + ":" + pContrasena));
        }
    }
}
