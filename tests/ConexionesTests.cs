/*
 * Checks how FuncionesEstaticas chooses a connection string, a provider and a connection-file path
 * for each product. Every call gets a fresh ResponseMessage and a RequestMessage built by
 * Peticion. The expectations link product names to XML files under Datos and fix the error codes
 * for a product whose file lacks the alias and for a product with no file. They also fix which
 * fields the plain, extended and default variants fill, or keep from the incoming response. No
 * test shares state with another.
 */
using Ophelia.Server.Domain.Model;
using Xunit;

namespace Ophelia.Server.Domain.Transversales.Helper.Tests
{
    public class ConexionesTests
    {
        /// <summary>
        /// With the fixed user "nadie", a Kactus request gets the same string as
        /// ObtenerCadenaConexionPorDefecto, unlike user "ANA" in the Kactus test.
        /// </summary>
        private static RequestMessage Peticion(string pProducto)
        {
            return new RequestMessage() { Producto = pProducto, Usuario = "nadie" };
        }

        [Fact]
        public void ObtenerCadenaConexionPorProducto()
        {
            // The lower-case "seven" still resolves, and a successful lookup sets Error to null
            // even though the caller passed one in.
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage() { Error = new ErrorHandler() }, Peticion("seven"));
            Assert.True(respuesta.Status);
            Assert.Null(respuesta.Error);
            Assert.Equal("data source = servidor; initial catalog = base; user id = usuario; password = clave;", respuesta.CadenaConexion);

            // A product with no connection file still reports success here, and the preset "x" is
            // replaced by an empty string; the extended variant fails with 34 for the same
            // product.
            respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage() { CadenaConexion = "x" }, Peticion("Otro"));
            Assert.True(respuesta.Status);
            Assert.Equal("", respuesta.CadenaConexion);

            // For Kactus a preset connection string is kept as given instead of being looked up;
            // with nothing preset, the next test gets either the per-user string or the default
            // one.
            respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage() { CadenaConexion = "propia" }, Peticion("Kactus"));
            Assert.True(respuesta.Status);
            Assert.Equal("propia", respuesta.CadenaConexion);
        }

        [Fact]
        public void KactusPrefiereElAliasDelUsuario()
        {
            // The upper-case user shows up lower-cased in the resulting string, and both the
            // string and the provider come from that user's Oracle entry rather than the product
            // default.
            RequestMessage peticion = new RequestMessage() { Producto = "Kactus", Usuario = "ANA" };
            Assert.Equal("Data Source = oracle; User Id = ana; Password = claveana;", FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage(), peticion).CadenaConexion);
            Assert.Equal("Oracle.ManagedDataAccess.Client", FuncionesEstaticas.ObtenerProvider(new ResponseMessage(), peticion).Provider);

            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage(), Peticion("Kactus"));
            Assert.True(respuesta.Status);
            Assert.Equal("data source = servidor; initial catalog = nomina; user id = usuario; password = clave;", respuesta.CadenaConexion);
            // Without a matching user alias, the Kactus string equals what the default variant
            // returns for the same request.
            Assert.Equal(respuesta.CadenaConexion, FuncionesEstaticas.ObtenerCadenaConexionPorDefecto(new ResponseMessage(), Peticion("Kactus")).CadenaConexion);
        }

        [Fact]
        public void ObtenerCadenaConexionSinAliasOSinArchivo()
        {
            // Hosvital has a connection file (its path is asserted below) but not the alias asked
            // for, which gives 37 here; the extended lookup for the same product gives 36.
            Assert.Equal(37, FuncionesEstaticas.ObtenerCadenaConexion(new ResponseMessage(), Peticion("Hosvital")).Error.CodigoError);

            // Only the extended variant treats a product without a connection file as an error:
            // Status turns false with code 34.
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexionExtendida(new ResponseMessage(), Peticion("Otro"));
            Assert.False(respuesta.Status);
            Assert.Equal(34, respuesta.Error.CodigoError);
        }

        [Fact]
        public void ObtenerCadenaConexionPorDefectoConservaSoloElError800()
        {
            // The default variant keeps an incoming Error only when its code is 800 and still
            // reports success; another code, such as 37 next, is cleared to null.
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexionPorDefecto(new ResponseMessage() { Error = new ErrorHandler() { CodigoError = 800 } }, Peticion("Seven"));
            Assert.True(respuesta.Status);
            Assert.Equal(800, respuesta.Error.CodigoError);

            respuesta = FuncionesEstaticas.ObtenerCadenaConexionPorDefecto(new ResponseMessage() { Error = new ErrorHandler() { CodigoError = 37 } }, Peticion("Seven"));
            Assert.Null(respuesta.Error);
        }

        [Fact]
        public void ObtenerCadenaConexionExtendidaDaLaCadenaYElJson()
        {
            // For Seven the extended variant returns a different, Oracle-style string than the
            // plain call. It also fills Conexion with JSON holding motor, refMotor, server,
            // dataBase, usuario and password, in that order.
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerCadenaConexionExtendida(new ResponseMessage(), Peticion("Seven"));
            Assert.True(respuesta.Status);
            Assert.Equal("Data Source = oracle; User Id = orausuario; Password = oraclave;", respuesta.CadenaConexion);
            Assert.Equal("{\"motor\":\"Oracle.ManagedDataAccess.Client\",\"refMotor\":\"ORA\",\"server\":\"oracle\",\"dataBase\":\"orabase\",\"usuario\":\"orausuario\",\"password\":\"oraclave\"}", respuesta.Conexion);

            Assert.Equal(36, FuncionesEstaticas.ObtenerCadenaConexionExtendida(new ResponseMessage(), Peticion("Hosvital")).Error.CodigoError);
        }

        [Fact]
        public void ProveedoresPorProducto()
        {
            // Seven gets the SQL client from the plain call but the Oracle client from the
            // extended one, and Hosvital fails with 37 or 36 just as the connection-string calls
            // do.
            Assert.Equal("System.Data.SqlClient", FuncionesEstaticas.ObtenerProvider(new ResponseMessage(), Peticion("Seven")).Provider);
            Assert.Equal(37, FuncionesEstaticas.ObtenerProvider(new ResponseMessage(), Peticion("Hosvital")).Error.CodigoError);
            Assert.Equal("Oracle.ManagedDataAccess.Client", FuncionesEstaticas.ObtenerProviderExtendido(new ResponseMessage(), Peticion("Seven")).Provider);
            Assert.Equal(36, FuncionesEstaticas.ObtenerProviderExtendido(new ResponseMessage(), Peticion("Hosvital")).Error.CodigoError);

            // ObtenerProviderPorDefecto leaves a preset Provider untouched and reports success;
            // for Kactus with nothing preset it gives the Oracle client.
            ResponseMessage respuesta = FuncionesEstaticas.ObtenerProviderPorDefecto(new ResponseMessage() { Provider = "previo" }, Peticion("Seven"));
            Assert.True(respuesta.Status);
            Assert.Equal("previo", respuesta.Provider);
            Assert.Equal("Oracle.ManagedDataAccess.Client", FuncionesEstaticas.ObtenerProviderPorDefecto(new ResponseMessage(), Peticion("Kactus")).Provider);
            Assert.Equal("ORA", FuncionesEstaticas.ObtenerNombreMotorKactus());
            // The extended Kactus provider is OleDb, not the Oracle client that the default call
            // gives.
            Assert.Equal("System.Data.OleDb", FuncionesEstaticas.ObtenerProviderExtendido(new ResponseMessage(), Peticion("Kactus")).Provider);
            Assert.Equal(34, FuncionesEstaticas.ObtenerProviderExtendido(new ResponseMessage(), Peticion("Otro")).Error.CodigoError);
        }

        [Fact]
        public void ObtenerRutaArchivoConexionesCompartePorBpm()
        {
            // bpm reuses the Seven file, and an unknown product yields an empty path.
            Assert.Equal("Datos/ConexionesSeven.xml", FuncionesEstaticas.ObtenerRutaArchivoConexiones(Peticion("Seven")));
            Assert.Equal("Datos/ConexionesSeven.xml", FuncionesEstaticas.ObtenerRutaArchivoConexiones(Peticion("bpm")));
            Assert.Equal("Datos/ConexionesHosvital.xml", FuncionesEstaticas.ObtenerRutaArchivoConexiones(Peticion("Hosvital")));
            Assert.Equal("Datos/ConexionesKactus.xml", FuncionesEstaticas.ObtenerRutaArchivoConexiones(Peticion("Kactus")));
            Assert.Equal("", FuncionesEstaticas.ObtenerRutaArchivoConexiones(Peticion("Otro")));
        }
    }
}
