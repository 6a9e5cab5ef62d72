/*
 * Checks that each logging call of FuncionesEstaticas lands in the right daily file written by
 * Logging. Every message is tagged with a fresh GUID and then searched for in the files that
 * Registro reads back. Because the files keep growing across runs and tests, the assertions look
 * for the tagged text with Contains or Matches instead of comparing whole files.
 */
using System;
using Xunit;

namespace Ophelia.Server.Domain.Transversales.Helper.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void CadaRegistroQuedaEnSuArchivo()
        {
            string marca = Guid.NewGuid().ToString();

            // LoggingInFile and LoggingQuery keep the " | " layout of Logging, with the extra
            // values after the message in order. GuardarQuery goes to the Query file, and
            // GuardarInfo and GuardarInfoExtra both go to the Info file.
            FuncionesEstaticas.LoggingInFile("error " + marca, "pc", "ip", "extra");
            FuncionesEstaticas.LoggingQuery("query " + marca, "pc", "ip", "extra");
            FuncionesEstaticas.GuardarQuery("guardada " + marca, "pc", "ip", "extra");
            FuncionesEstaticas.GuardarInfo("info " + marca);
            FuncionesEstaticas.GuardarInfoExtra("extra " + marca);
            // The 1.5 s span must appear as 1500 milliseconds in a JSON record in the Servicio
            // file, with or without a decimal part.
            FuncionesEstaticas.GuardarTiempoEjecucionServicio(TimeSpan.FromSeconds(1.5), DateTime.Now, "pc", "ip", "servicio " + marca, true);

            Assert.Contains("error " + marca + " | pc | ip | extra", Registro.Leer("Error"));
            Assert.Contains("query " + marca + " | pc | ip | extra", Registro.Leer("Query"));
            Assert.Contains("guardada " + marca, Registro.Leer("Query"));
            Assert.Contains("info " + marca, Registro.Leer("Info"));
            Assert.Contains("extra " + marca, Registro.Leer("Info"));
            Assert.Matches("\"Milisegundos\":1500(\\.0)?,\"Servicio\":\"servicio " + marca + "\"", Registro.Leer("Servicio"));
        }

        [Fact]
        public void GuardarRespServiciosRegistraLaRespuesta()
        {
            string marca = Guid.NewGuid().ToString();

            // GuardarRespServicios writes to the Error file: an array lists each element with its
            // index, an empty one gives a fixed no-result text followed by the machine name, and
            // any other value is written as text. Every call also logs the service name.
            FuncionesEstaticas.GuardarRespServicios(new object[] { "a", 2 }, "lista " + marca);
            FuncionesEstaticas.GuardarRespServicios(new object[0], "vacio " + marca);
            FuncionesEstaticas.GuardarRespServicios("texto", "texto " + marca);

            string log = Registro.Leer("Error");
            Assert.Contains(" Parametros Respuesta 0: a Parametros Respuesta 1: 2 | ", log);
            Assert.Contains("El servicio no trajo resultado | " + Environment.MachineName, log);
            Assert.Contains("Respuesta servicio: texto | ", log);
            Assert.Contains("Ejecutando servicio lista " + marca, log);
            Assert.Contains("Ejecutando servicio vacio " + marca, log);
            Assert.Contains("Ejecutando servicio texto " + marca, log);
        }
    }
}
