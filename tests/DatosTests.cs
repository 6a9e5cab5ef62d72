/*
 * Exercises the general data helpers of FuncionesEstaticas, with each test building its own input,
 * mostly in temporary files from Path.GetTempFileName. The checks cover round trips (serialize
 * then deserialize, encode then decode), the fallbacks each helper gives for missing files,
 * out-of-range or null input, and side effects such as closed streams or a cleared cache. The
 * cache test changes process-wide state, HttpRuntime.Cache and HttpContext.Current, and restores
 * the context in a finally block.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web;
using System.Web.Caching;
using Ophelia.Server.Domain.Model;
using Xunit;

namespace Ophelia.Server.Domain.Transversales.Helper.Tests
{
    public class DatosTests
    {
        [Fact]
        public void SerializarYDeserializarUnaListaTambienCodificada()
        {
            // The first temporary file gets the plain XML of the list and the second the text
            // FijarContenido makes from it, so Deserializar must accept both forms.
            string ruta = Path.GetTempFileName();
            string codificada = Path.GetTempFileName();
            FuncionesEstaticas.Serializar(ruta, new List<Menu>() { new Menu() { IdMenu = "1", Name = "Uno" }, new Menu() { IdMenu = "2" } });
            File.WriteAllText(codificada, FuncionesEstaticas.FijarContenido(ruta));

            List<Menu> leida = FuncionesEstaticas.Deserializar<List<Menu>>(ruta);
            List<Menu> decodificada = FuncionesEstaticas.Deserializar<List<Menu>>(codificada);

            Assert.Equal(2, leida.Count);
            Assert.Equal("Uno", leida[0].Name);
            Assert.Equal("2", decodificada[1].IdMenu);
            // A path that does not exist gives null rather than an exception.
            Assert.Null(FuncionesEstaticas.Deserializar<List<Menu>>(ruta + ".no"));
        }

        [Fact]
        public void EncriptarYDesEncriptar()
        {
            // The exact output is pinned together with its round trip, so Encriptar and
            // DesEncriptar must change together.
            Assert.Equal("YQBiAA==", FuncionesEstaticas.Encriptar("ab"));
            Assert.Equal("ab", FuncionesEstaticas.DesEncriptar("YQBiAA=="));
        }

        [Fact]
        public void ObtenerIPFueraDeUnaPeticionDaIPv4()
        {
            // Outside an HTTP request ObtenerIP must still return an IPv4 address; IPAddress.Parse
            // throws if the text is not an address at all.
            Assert.Equal(AddressFamily.InterNetwork, IPAddress.Parse(FuncionesEstaticas.ObtenerIP()).AddressFamily);
        }

        [Fact]
        public void CredencialesDelUsuario()
        {
            // Surrounding spaces are trimmed, and "user:password" is split at the colon when no
            // password is set; in the next case a password is already set, so the colon stays in
            // the user name.
            RequestMessage peticion = FuncionesEstaticas.ObtenerCredenciales(new RequestMessage() { Usuario = " ana : secreto " });
            Assert.Equal("ana", peticion.Usuario);
            Assert.Equal("secreto", peticion.Contrasena);

            peticion = FuncionesEstaticas.ObtenerCredenciales(new RequestMessage() { Usuario = "a:b", Contrasena = "c" });
            Assert.Equal("a:b", peticion.Usuario);
            // ObtenerAliasUsuario keeps only the part before the colon.
            Assert.Equal("ana", FuncionesEstaticas.ObtenerAliasUsuario(new RequestMessage() { Usuario = "ana:secreto" }));

            string ruta = Path.GetTempFileName();
            // Two empty Autenticacion elements give two entries, and a missing file gives an empty
            // list rather than null or an exception.
            File.WriteAllText(ruta, "<?xml version=\"1.0\"?><ArrayOfAutenticacion><Autenticacion /><Autenticacion /></ArrayOfAutenticacion>");
            Assert.Equal(2, FuncionesEstaticas.ObtenerListAutenticacion(ruta).Count);
            Assert.Empty(FuncionesEstaticas.ObtenerListAutenticacion(ruta + ".no"));
        }

        [Fact]
        public void LimpiarCacheSoloDentroDeUnaPeticion()
        {
            // The settings are read before any HttpContext exists; Mono turns to web configuration after.
            Assert.NotNull(FuncionesEstaticas.RUTA_XML_ERRORES);
            // HttpRuntime.Cache is shared by the whole process, so the counts asserted below
            // assume that only these two entries are in it.
            Cache cache = HttpRuntime.Cache;
            cache.Insert("uno", 1);
            cache.Insert("dos", 2);

            // Without a current HttpContext, LimpiarCache leaves the cache as it is.
            FuncionesEstaticas.LimpiarCache();
            Assert.Equal(2, cache.Count);

            // A minimal request makes HttpContext.Current non-null, and only then are the entries
            // removed; the finally block resets it so the context does not carry over into other
            // tests.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            try
            {
                FuncionesEstaticas.LimpiarCache();
            }
            finally
            {
                HttpContext.Current = null;
            }
            Assert.Equal(0, cache.Count);
        }

        [Fact]
        public void NombresDeTablasPorProducto()
        {
            // Table names depend on the product in any letter case ("BPM", "kactus"). An unknown
            // product, or one without that table such as Hosvital here, gives an empty string.
            Assert.Equal("OP_RUTIE", FuncionesEstaticas.ObtenerNombreTablaExtendida("bpm"));
            Assert.Equal("", FuncionesEstaticas.ObtenerNombreTablaExtendida("Hosvital"));
            Assert.Equal("GN_ITEMS", FuncionesEstaticas.ObtenerNombreTablaItem("Seven"));
            Assert.Equal("OP_ITEMS", FuncionesEstaticas.ObtenerNombreTablaItem("Kactus"));
            Assert.Equal("GN_TITEM", FuncionesEstaticas.ObtenerNombreTablaTitem("BPM"));
            Assert.Equal("OP_TITEM", FuncionesEstaticas.ObtenerNombreTablaTitem("kactus"));
            Assert.Equal("", FuncionesEstaticas.ObtenerNombreTablaTitem("Otro"));
        }

        [Fact]
        public void NombreDelMesYCopiaDeFlujos()
        {
            // Months are numbered from 1, and 13 is out of range, giving an empty string.
            Assert.Equal("Marzo", FuncionesEstaticas.ObtenerNombreMes(3));
            Assert.Equal("", FuncionesEstaticas.ObtenerNombreMes(13));

            byte[] datos = new byte[600];
            // A fixed seed makes the 600 bytes the same on every run.
            new System.Random(1).NextBytes(datos);
            MemoryStream origen = new MemoryStream(datos);
            MemoryStream destino = new MemoryStream();
            FuncionesEstaticas.ReadWriteStream(origen, destino);

            Assert.Equal(datos, destino.ToArray());
            // ReadWriteStream closes both streams when it is done; ToArray still works on a closed
            // MemoryStream, which lets the copy be compared after closing.
            Assert.False(origen.CanRead);
            Assert.False(destino.CanWrite);
        }

        [Fact]
        public void ObtenerMenuUnaEntradaPorFila()
        {
            DataTable tabla = new DataTable();
            tabla.Columns.Add("cod_menu");
            tabla.Columns.Add("cod_nodo");
            tabla.Columns.Add("nom_menu");
            // A null cod_nodo must become an empty IdPadre, not null.
            tabla.Rows.Add("1", null, "Inicio");
            tabla.Rows.Add("2", "1", "Nómina");
            DataSet datos = new DataSet();
            datos.Tables.Add(tabla);

            List<Menu> menus = MenuHelper.ObtenerMenu(datos);

            Assert.Equal(2, menus.Count);
            Assert.Equal("", menus[0].IdPadre);
            Assert.Equal("Nómina", menus[1].Name);
            Assert.Equal("1", menus[1].IdPadre);
            // A DataSet without tables gives an empty list rather than throwing.
            Assert.Empty(MenuHelper.ObtenerMenu(new DataSet()));
        }
    }
}
