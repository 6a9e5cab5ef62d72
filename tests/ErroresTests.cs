using Ophelia.Server.Domain.Model;
using Xunit;

namespace Ophelia.Server.Domain.Transversales.Helper.Tests
{
    public class ErroresTests
    {
        [Fact]
        public void GrabarErrorDaElMensajeDelCatalogo()
        {
            ResponseMessage respuesta = FuncionesEstaticas.GrabarError(new ResponseMessage() { Status = true }, 37, "Prueba");

            Assert.False(respuesta.Status);
            Assert.Equal(37, respuesta.Error.CodigoError);
            Assert.Equal("37 - No existe una conexión para el alias.", respuesta.Error.MensajeError);
        }
    }
}
