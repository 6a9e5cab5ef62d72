using Ophelia.Server.Domain.Model;
using Xunit;

namespace Ophelia.Server.Domain.Transversales.Helper.Tests
{
    public class ConexionesTests
    {
        private static RequestMessage Peticion(string pProducto)
        {
            return new RequestMessage() { Producto = pProducto, Usuario = "nadie" };
        }

        [Fact]
        public void ObtenerCadenaConexionPorProducto()
        {
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage() { Error = new ErrorHandler() }, Peticion("seven"));
            Assert.True(respuesta.Status);
            Assert.Null(respuesta.Error);
            Assert.Equal("data source = servidor; initial catalog = base; user id = usuario; password = clave;", respuesta.CadenaConexion);

            respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage() { CadenaConexion = "x" }, Peticion("Otro"));
            Assert.True(respuesta.Status);
            Assert.Equal("", respuesta.CadenaConexion);

            respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage() { CadenaConexion = "propia" }, Peticion("Kactus"));
            Assert.True(respuesta.Status);
            Assert.Equal("propia", respuesta.CadenaConexion);
        }

        [Fact]
        public void ObtenerCadenaConexionSinAliasOSinArchivo()
        {
            Assert.Equal(37, FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage(), Peticion("Hosvital")).Error.CodigoError);

            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage(), Peticion("Kactus"));
            Assert.False(respuesta.Status);
            Assert.Equal(34, respuesta.Error.CodigoError);
        }

        [Fact]
        public void ObtenerCadenaConexionPorDefectoConservaSoloElError800()
        {
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexionPorDefecto(new ResponseMessage() { Error = new ErrorHandler() { CodigoError = 800 } }, Peticion("Seven"));
            Assert.True(respuesta.Status);
            Assert.Equal(800, respuesta.Error.CodigoError);

            respuesta = FuncionesEstaticas.ObtenerCadenaConexionPorDefecto(new ResponseMessage() { Error = new ErrorHandler() { CodigoError = 37 } }, Peticion("Seven"));
            Assert.Null(respuesta.Error);
        }

        [Fact]
        public void ObtenerCadenaConexionExtendidaDaLaCadenaYElJson()
        {
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexionExtendida(new ResponseMessage(), Peticion("Seven"));
            Assert.True(respuesta.Status);
            Assert.Equal("Data Source = oracle; User Id = orausuario; Password = oraclave;", respuesta.CadenaConexion);
            Assert.Equal("{\"motor\":\"Oracle.ManagedDataAccess.Client\",\"refMotor\":\"ORA\",\"server\":\"oracle\",\"dataBase\":\"orabase\",\"usuario\":\"orausuario\",\"password\":\"oraclave\"}", respuesta.Conexion);

            Assert.Equal(36, FuncionesEstaticas.ObtenerCadenaConexionExtendida(new ResponseMessage(), Peticion("Hosvital")).Error.CodigoError);
        }

        [Fact]
        public void ProveedoresPorProducto()
        {
            Assert.Equal("System.Data.SqlClient", FuncionesEstaticas.ObtenerProvider(new ResponseMessage(), Peticion("Seven")).Provider);
            Assert.Equal(37, FuncionesEstaticas.ObtenerProvider(new ResponseMessage(), Peticion("Hosvital")).Error.CodigoError);
            Assert.Equal("Oracle.ManagedDataAccess.Client", FuncionesEstaticas.ObtenerProviderExtendido(new ResponseMessage(), Peticion("Seven")).Provider);
            Assert.Equal(36, FuncionesEstaticas.ObtenerProviderExtendido(new ResponseMessage(), Peticion("Hosvital")).Error.CodigoError);

            ResponseMessage respuesta = FuncionesEstaticas.ObtenerProviderPorDefecto(new ResponseMessage() { Provider = "previo" }, Peticion("Seven"));
            Assert.True(respuesta.Status);
            Assert.Equal("previo", respuesta.Provider);
            Assert.Equal(34, FuncionesEstaticas.ObtenerProviderPorDefecto(new ResponseMessage(), Peticion("Kactus")).Error.CodigoError);
            Assert.Null(FuncionesEstaticas.ObtenerNombreMotorKactus());
        }

        [Fact]
        public void ObtenerRutaArchivoConexionesCompartePorBpm()
        {
            Assert.Equal("Datos/ConexionesSeven.xml", FuncionesEstaticas.ObtenerRutaArchivoConexiones(Peticion("Seven")));
            Assert.Equal("Datos/ConexionesSeven.xml", FuncionesEstaticas.ObtenerRutaArchivoConexiones(Peticion("bpm")));
            Assert.Equal("Datos/ConexionesHosvital.xml", FuncionesEstaticas.ObtenerRutaArchivoConexiones(Peticion("Hosvital")));
            Assert.Equal("", FuncionesEstaticas.ObtenerRutaArchivoConexiones(Peticion("Otro")));
        }
    }
}
