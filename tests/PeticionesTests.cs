/*
 * Tests EjecutarRequestPost against a real HttpListener on loopback that answers one request. The
 * request body and Authorization header that the listener received are kept in fields for the
 * assertions. Atender waits for the server task after the call returns, so those fields are filled
 * before they are checked.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Ophelia.Server.Domain.Transversales.Helper.Tests
{
    public class PeticionesTests
    {
        private string cuerpo;
        private string autorizacion;

        /// <summary>
        /// Atiende una sola petición en 127.0.0.1 con el estado y el texto dados mientras se ejecuta
        /// la llamada, y devuelve lo que esta retornó.
        /// </summary>
        private string Atender(int pEstado, string pTexto, Func<string, string> pLlamada)
        {
            // Binding to port 0 lets the system pick a free port, which is then released for
            // HttpListener to take.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            string url = "http://127.0.0.1:" + puerto + "/servicio/";
            using (HttpListener servidor = new HttpListener())
            {
                servidor.Prefixes.Add(url);
                servidor.Start();
                Task atencion = Task.Run(() =>
                {
                    // GetContext blocks until the call below sends its request, which is why the
                    // server runs on a separate task.
                    HttpListenerContext contexto = servidor.GetContext();
                    using (StreamReader lector = new StreamReader(contexto.Request.InputStream))
                        cuerpo = lector.ReadToEnd();
                    autorizacion = contexto.Request.Headers["Authorization"];
                    byte[] respuesta = Encoding.UTF8.GetBytes(pTexto);
                    contexto.Response.StatusCode = pEstado;
                    contexto.Response.OutputStream.Write(respuesta, 0, respuesta.Length);
                    contexto.Response.Close();
                });
                string resultado = pLlamada(url);
                // The wait makes the recorded fields ready for the assertions and limits a hung
                // server to ten seconds; the listener is disposed when the using block ends.
                atencion.Wait(TimeSpan.FromSeconds(10));
                return resultado;
            }
        }

        [Fact]
        public void EjecutarRequestPostEnviaJsonYDevuelveLaRespuesta()
        {
            // With no data, the body is an empty JSON object and no Authorization header is sent.
            Assert.Equal("listo", Atender(200, "listo", url => FuncionesEstaticas.EjecutarRequestPost(url)));
            Assert.Equal("{}", cuerpo);
            Assert.Null(autorizacion);
        }

        [Fact]
        public void EjecutarRequestPostConObjetoEnviaAutenticacionYDevuelveUnError()
        {
            // A 500 status still returns the response body rather than throwing. Passing data also
            // makes the call send basic authentication with the credentials the helper holds.
            Assert.Equal("falla", Atender(500, "falla", url => FuncionesEstaticas.EjecutarRequestPost(url, new { Id = 7 })));
            Assert.Equal("{\"Id\":7}", cuerpo);
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("<USUARIO>:<CONTRASENA>")), autorizacion);
        }

        [Fact]
        public void ObtenerDatosObjetoYActionResult()
        {
            // ObtenerDatosObjeto returns the text after the colon without the trailing semicolon,
            // or empty text when there is no colon. ObtenerActionResultServicio reads
            // RestAction.ActionResult from the JSON and gives empty text for empty input.
            Assert.Equal("x=12", FuncionesEstaticas.ObtenerDatosObjeto("A.B:x=12;"));
            Assert.Equal("", FuncionesEstaticas.ObtenerDatosObjeto("A.B"));
            Assert.Equal("Consultar", FuncionesEstaticas.ObtenerActionResultServicio("{\"RestAction\":{\"ActionResult\":\"Consultar\"}}"));
            Assert.Equal("", FuncionesEstaticas.ObtenerActionResultServicio(""));
        }
    }
}
