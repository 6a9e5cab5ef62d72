/*
 * Checks how FuncionesEstaticas turns error codes and exceptions into the ErrorHandler of a
 * ResponseMessage. Catalog messages come back as "code - message", unknown codes fall back to
 * generic codes, and ObtenerError also writes the Error log, which Registro reads back.
 */
using System;
using Ophelia.Server.Domain.Model;
using Xunit;

namespace Ophelia.Server.Domain.Transversales.Helper.Tests
{
    public class ErroresTests
    {
        [Fact]
        public void GrabarErrorDaElMensajeDelCatalogoOElGenerico()
        {
            // A code found in the catalog keeps its number and is put in front of the catalog
            // message, and Status becomes false even though it was true.
            ResponseMessage respuesta = FuncionesEstaticas.GrabarError(new ResponseMessage() { Status = true }, 37, "Prueba");

            Assert.False(respuesta.Status);
            Assert.Equal(37, respuesta.Error.CodigoError);
            Assert.Equal("37 - No existe una conexión para el alias.", respuesta.Error.MensajeError);

            // An unknown code is replaced by 100 with a generic message; the overload that takes
            // an exception maps an unknown code to 999 instead.
            respuesta = FuncionesEstaticas.GrabarError(new ResponseMessage() { Status = true }, 555, "Prueba");
            Assert.False(respuesta.Status);
            Assert.Equal(100, respuesta.Error.CodigoError);
            Assert.StartsWith("100 - ", respuesta.Error.MensajeError);
        }

        [Fact]
        public void GrabarErrorConTipoSoloDaEstadoVerdaderoParaInformacion()
        {
            // In the overload with an explicit type, "I" gives Status true and "E" gives false;
            // the message is returned as given, with no code in front.
            ResponseMessage informacion = FuncionesEstaticas.GrabarError(5, "Aviso", "Prueba", "I");
            ResponseMessage error = FuncionesEstaticas.GrabarError(6, "Falla", "Prueba", "E");

            Assert.True(informacion.Status);
            Assert.Equal(5, informacion.Error.CodigoError);
            Assert.Equal("Aviso", informacion.Error.MensajeError);
            Assert.Equal("I", informacion.Error.TipoError);
            Assert.False(error.Status);
        }

        [Fact]
        public void UnaExcepcionDaElCodigo4YUnCodigoDesconocidoEl999()
        {
            // An exception becomes code 4, type "E" and a fixed message, not the exception's own
            // text.
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerTipoDeError(new ResponseMessage() { Status = true }, new RequestMessage(), new Exception("falla"));

            Assert.False(respuesta.Status);
            Assert.Equal(4, respuesta.Error.CodigoError);
            Assert.Equal("E", respuesta.Error.TipoError);
            Assert.Equal("4 - Ocurrió una excepción al procesar la solicitud.", respuesta.Error.MensajeError);

            respuesta = FuncionesEstaticas.GrabarError(new ResponseMessage(), 555, new Exception("falla"));
            Assert.Equal(999, respuesta.Error.CodigoError);
        }

        [Fact]
        public void ObtenerErrorLlenaElErrorYLoRegistra()
        {
            // A fresh GUID makes the message unique, so finding it in the Error log shows that
            // this call wrote it.
            string marca = Guid.NewGuid().ToString();

            ErrorHandler simple = FuncionesEstaticas.ObtenerError(marca, "pc", "ip", "extra");
            ErrorHandler completo = FuncionesEstaticas.ObtenerError(8, "Falla", "E", "pc", "ip", "extra");

            Assert.Equal(marca, simple.MensajeError);
            Assert.Equal(8, completo.CodigoError);
            Assert.Equal("E", completo.TipoError);
            Assert.Equal("Falla", completo.MensajeError);
            Assert.Contains(marca, Registro.Leer("Error"));
        }
    }
}
