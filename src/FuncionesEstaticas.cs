/*
 * Holds process-wide settings read once from appSettings, plus helpers that turn them into
 * connection strings, error responses, log entries and HTTP calls. The connection helpers pick a
 * per-product XML catalog by the KACTUS, SEVEN or HOSVITAL key and load it through Deserializar.
 * They then find an entry by alias and write either the result or a catalog error onto the
 * ResponseMessage they receive, and return that same message. Deserializar reads through
 * ObtenerContenido, which accepts plain XML or Base64 text, and it shares one Mutex with
 * Serializar. Error paths go through GrabarError, which looks codes up in the XML at
 * RUTA_XML_ERRORES and, depending on IS_PERSISTE_ERROR and ACTIVARlOG, logs through Logging with
 * an address from ObtenerIP. ENCRIPTA, MOTOR, IS_ORA, TIPO_USUARIO and IpOphelia are writable
 * statics shared by every caller in the process.
 */
using Ophelia.Kactus;
using Ophelia.Server.Domain.Logging;
using Ophelia.Server.Domain.Model;
using EasyHttp.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

namespace Ophelia.Server.Domain.Transversales.Helper
{
    /// <summary>
    /// Static fields initialize in textual order the first time any member is touched. A malformed
    /// setting, such as a non-numeric minutosExpiracionToken or a non-boolean isVerQuery, therefore
    /// fails that first use with a TypeInitializationException, and the class stays unusable for
    /// the rest of the process.
    /// </summary>
    public static class FuncionesEstaticas
    {
        /// <summary>
        /// Obtiene el tiempo de duración de la cache
        /// </summary>
        public static readonly string TIEMPO_DURACION_CACHE = ConfigurationManager.AppSettings["tiempoCache"] != null ? ConfigurationManager.AppSettings["tiempoCache"] : "";

        /// <summary>
        /// Obtiene los minutos de expiración de token.
        /// </summary>
        public static readonly Int32 MINUTOS_EXPIRACION_TOKEN = ConfigurationManager.AppSettings["minutosExpiracionToken"] != null ? Int32.Parse(ConfigurationManager.AppSettings["minutosExpiracionToken"]) : 0;

        /// <summary>
        /// Obtiene la IP de Ophelia Core para enviar al proveedor
        /// </summary>
        public static string IpOphelia { get; set; }

        /// <summary>
        /// The settings below share one pattern: a missing appSettings key yields an empty string
        /// rather than null, or false for most flags. Callers therefore see "" for an unconfigured
        /// path or alias, and a lookup against it simply finds nothing.
        /// </summary>
        public static readonly string RUTA_ARCHIVO_LICENCIA = ConfigurationManager.AppSettings["rutaArchivoLicencia"] != null ? ConfigurationManager.AppSettings["rutaArchivoLicencia"] : "";

        public static readonly string NOMBRE_CONEXION_KACTUS = ConfigurationManager.AppSettings["connectionStringKactus"] != null ? ConfigurationManager.AppSettings["connectionStringKactus"] : "";
        public static readonly string NOMBRE_CONEXION_SEVEN = ConfigurationManager.AppSettings["connectionStringSeven"] != null ? ConfigurationManager.AppSettings["connectionStringSeven"] : "";
        public static readonly string NOMBRE_CONEXION_HOSVITAL = ConfigurationManager.AppSettings["connectionStringHosvital"] != null ? ConfigurationManager.AppSettings["connectionStringHosvital"] : "";

        public static readonly string URL_OPHELIA_KACTUS = ConfigurationManager.AppSettings["urlOpheliaKactus"] != null ? ConfigurationManager.AppSettings["urlOpheliaKactus"] : "";
        public static readonly string URL_FTP_KACTUS = ConfigurationManager.AppSettings["rutaOrigenExeKactus"] != null ? ConfigurationManager.AppSettings["rutaOrigenExeKactus"] : "";
        /// <summary>
        /// While this initializer runs, URL_SERVICIOS_KACTUS is still null, and string
        /// concatenation treats null as empty. The value stored is therefore exactly the configured
        /// urlBaseServiciosKactus text, or "" when the key is absent.
        /// </summary>
        public static readonly string URL_SERVICIOS_KACTUS = ConfigurationManager.AppSettings["urlBaseServiciosKactus"] != null ? URL_SERVICIOS_KACTUS + ConfigurationManager.AppSettings["urlBaseServiciosKactus"] : "";
        #region Rutas Hosvital

        /// <summary>
        /// As with the Kactus base, the self-reference reads null during initialization, so this
        /// holds just the configured base URL. It must stay above the Hosvital service URLs: they
        /// read it while initializing, and if it were declared after them they would see null and
        /// get no prefix.
        /// </summary>
        private static readonly string URL_SERVICIOS_HOSVITAL = ConfigurationManager.AppSettings["urlBaseServiciosHosvital"] != null ? URL_SERVICIOS_HOSVITAL + ConfigurationManager.AppSettings["urlBaseServiciosHosvital"] : "";

        /// <summary>
        /// Each Hosvital service URL is the base followed directly by its own setting, with no
        /// separator added. One of the two values must therefore carry the slash; a missing service
        /// key gives "" even when the base is configured.
        /// </summary>
        public static readonly string URL_SERVICIO_MENU_HOSVITAL = ConfigurationManager.AppSettings["urlServicioMenuHosvital"] != null ? URL_SERVICIOS_HOSVITAL + ConfigurationManager.AppSettings["urlServicioMenuHosvital"] : "";
        public static readonly string URL_SERVICIO_LOGIN_HOSVITAL = ConfigurationManager.AppSettings["urlServicioLoginHosvital"] != null ? URL_SERVICIOS_HOSVITAL + ConfigurationManager.AppSettings["urlServicioLoginHosvital"] : "";
        public static readonly string URL_SERVICIO_RECIENTES_HOSVITAL = ConfigurationManager.AppSettings["urlServicioRecientesHosvital"] != null ? URL_SERVICIOS_HOSVITAL + ConfigurationManager.AppSettings["urlServicioRecientesHosvital"] : "";
        public static readonly string URL_SERVICIO_QBE_HOSVITAL = ConfigurationManager.AppSettings["urlServicioQBEHosvital"] != null ? URL_SERVICIOS_HOSVITAL + ConfigurationManager.AppSettings["urlServicioQBEHosvital"] : "";
        public static readonly string URL_SERVICIO_QBEC_HOSVITAL = ConfigurationManager.AppSettings["urlServicioQBECHosvital"] != null ? URL_SERVICIOS_HOSVITAL + ConfigurationManager.AppSettings["urlServicioQBECHosvital"] : "";
        public static readonly string URL_SERVICIO_INFO_EMPRESA_HOSVITAL = ConfigurationManager.AppSettings["urlServicioEmpresasXUsuarioHosvital"] != null ? URL_SERVICIOS_HOSVITAL + ConfigurationManager.AppSettings["urlServicioEmpresasXUsuarioHosvital"] : "";
        public static readonly string URL_SERVICIO_CRUD_HOSVITAL = ConfigurationManager.AppSettings["urlServicioCrudHosvital"] != null ? URL_SERVICIOS_HOSVITAL + ConfigurationManager.AppSettings["urlServicioCrudHosvital"] : "";
        #endregion
        public static readonly string DIR_ODKLS_OPHELIA = ConfigurationManager.AppSettings["dirOdklOphelia"] != null ? ConfigurationManager.AppSettings["dirOdklOphelia"] : "";
        public static readonly string RUTA_XML_AUTENTICACION = ConfigurationManager.AppSettings["rutaXmlAutenticacion"] != null ? ConfigurationManager.AppSettings["rutaXmlAutenticacion"] : "";

        /// <summary>
        /// Convert.ToBoolean accepts "true" or "false" in any letter case. Any other text, such as
        /// "S" or "1", throws during type initialization.
        /// </summary>
        public static readonly bool IS_VER_QUERY = ConfigurationManager.AppSettings["isVerQuery"] != null ? Convert.ToBoolean(ConfigurationManager.AppSettings["isVerQuery"]) : false;
        public static readonly bool IS_PERSISTE_EN_XML = false;
        public static readonly string RUTA_XML_CONEXIONES_KACTUS = ConfigurationManager.AppSettings["rutaXmlConexionesKactus"] != null ? ConfigurationManager.AppSettings["rutaXmlConexionesKactus"] : "";
        public static readonly string RUTA_XML_CONEXIONES_SEVEN = ConfigurationManager.AppSettings["rutaXmlConexionesSeven"] != null ? ConfigurationManager.AppSettings["rutaXmlConexionesSeven"] : "";
        public static readonly string RUTA_XML_CONEXIONES_HOSVITAL = ConfigurationManager.AppSettings["rutaXmlConexionesHosvital"] != null ? ConfigurationManager.AppSettings["rutaXmlConexionesHosvital"] : "";
        public static readonly string ALIAS_POR_DEFECTO_KACTUS = ConfigurationManager.AppSettings["aliasPorDefectoKactus"] != null ? ConfigurationManager.AppSettings["aliasPorDefectoKactus"] : "";
        public static readonly string ALIAS_POR_DEFECTO_SEVEN = ConfigurationManager.AppSettings["aliasPorDefectoSeven"] != null ? ConfigurationManager.AppSettings["aliasPorDefectoSeven"] : "";
        public static readonly string ALIAS_POR_DEFECTO_HOSVITAL = ConfigurationManager.AppSettings["aliasPorDefectoHosvital"] != null ? ConfigurationManager.AppSettings["aliasPorDefectoHosvital"] : "";
        public static readonly string ALIAS_EXTENDIDO = ConfigurationManager.AppSettings["aliasConexionExtendido"] != null ? ConfigurationManager.AppSettings["aliasConexionExtendido"] : "";
        public static readonly string ALIAS_CONEXION_PARAMETROS_INICIAL = ConfigurationManager.AppSettings["aliasConexionParametrosInicialesKactus"] != null ? ConfigurationManager.AppSettings["aliasConexionParametrosInicialesKactus"] : "";
        /// <summary>
        /// Holds the semicolon-separated setting split into entries, so "varchar;char" gives two
        /// elements. Unlike the string settings, a missing key leaves this null rather than empty,
        /// so readers must check for null before iterating.
        /// </summary>
        public static readonly string[] DATOS_CON_COMILLAS = ConfigurationManager.AppSettings["tiposDeDatosConComillaSimple"] != null ? ConfigurationManager.AppSettings["tiposDeDatosConComillaSimple"].Split(';') : null;
        public static readonly string RUTA_XML_ERRORES = ConfigurationManager.AppSettings["rutaXmlErrores"] != null ? ConfigurationManager.AppSettings["rutaXmlErrores"] : "";
        public static readonly string NOMBRE_SQL_PROVIDER = ConfigurationManager.AppSettings["nombreSqlProvider"] != null ? ConfigurationManager.AppSettings["nombreSqlProvider"] : "";
        public static readonly string NOMBRE_ORACLE_PROVIDER = ConfigurationManager.AppSettings["nombreOracleProvider"] != null ? ConfigurationManager.AppSettings["nombreOracleProvider"] : "";
        public static readonly string RUTA_XML_CONFIGURACION_INICIAL = ConfigurationManager.AppSettings["rutaXmlConfiguracionInicial"] != null ? ConfigurationManager.AppSettings["rutaXmlConfiguracionInicial"] : "";
        public static readonly string CONFIGURACION_AYUDAS = ConfigurationManager.AppSettings["configuracionAyudas"] != null ? ConfigurationManager.AppSettings["configuracionAyudas"] : "";
        public static readonly string EXECUTION_BAT = ConfigurationManager.AppSettings["executionBat"] != null ? ConfigurationManager.AppSettings["executionBat"] : "";
        public static readonly string PRODUCTO = ConfigurationManager.AppSettings["producto"] != null ? ConfigurationManager.AppSettings["producto"] : "";
        public static readonly string LDAP_DOMINIO = ConfigurationManager.AppSettings["dominio"] != null ? ConfigurationManager.AppSettings["dominio"] : "";
        public static readonly string LDAP_USUARIO = ConfigurationManager.AppSettings["usuario"] != null ? ConfigurationManager.AppSettings["usuario"] : "";
        public static readonly string LDAP_CONTRASENA = ConfigurationManager.AppSettings["contrasena"] != null ? ConfigurationManager.AppSettings["contrasena"] : "";
        public static readonly string LDAP_MODO_WINDOW = ConfigurationManager.AppSettings["modoWindow"] != null ? ConfigurationManager.AppSettings["modoWindow"] : "";
        public static readonly string LDAP_MODO_WINDOW_LDAP = ConfigurationManager.AppSettings["modoWindLDAP"] != null ? ConfigurationManager.AppSettings["modoWindLDAP"] : "";
        public static readonly string SEND_CORREO = ConfigurationManager.AppSettings["xencorr"] != null ? ConfigurationManager.AppSettings["xencorr"] : "";
        public static readonly string AZURE_YES = ConfigurationManager.AppSettings["AzureAuthentication"] != null ? ConfigurationManager.AppSettings["AzureAuthentication"] : "";
        public static readonly string AZURE_END_POINT = ConfigurationManager.AppSettings["AzureEndPoint"] != null ? ConfigurationManager.AppSettings["AzureEndPoint"] : "";
        public static readonly string AZURE_CLIENT_ID = ConfigurationManager.AppSettings["AzureClientId"] != null ? ConfigurationManager.AppSettings["AzureClientId"] : "";
        public static readonly string AZURE_SECRET = ConfigurationManager.AppSettings["AzureSecret"] != null ? ConfigurationManager.AppSettings["AzureSecret"] : "";        
        public static readonly string AZURE_DOMIN = ConfigurationManager.AppSettings["AzureDomain"] != null ? ConfigurationManager.AppSettings["AzureDomain"] : "";
        /// <summary>
        /// Gates the file logging done by the first GrabarError overload, the exception overload,
        /// ObtenerError and both GuardarRespServicios overloads; with false those paths still build
        /// their results but write nothing.
        /// </summary>
        public static readonly bool IS_PERSISTE_ERROR = ConfigurationManager.AppSettings["isPersisteError"] != null ? Convert.ToBoolean(ConfigurationManager.AppSettings["isPersisteError"]) : false;
        /// <summary>
        /// Unlike the other flags, this one defaults to true when the key is missing.
        /// </summary>
        public static readonly bool COMPATIBLE126_KACTUS = ConfigurationManager.AppSettings["compatible126Kactus"] != null ? Convert.ToBoolean(ConfigurationManager.AppSettings["compatible126Kactus"]) : true;
        /// <summary>
        /// Compared with "S" exactly and case-sensitively, so "s" or "Si" leave logging off in
        /// GrabarError's exception overload and GuardarInfoExtra.
        /// </summary>
        public static readonly string ACTIVARlOG = ConfigurationManager.AppSettings["activarLog"] != null ? ConfigurationManager.AppSettings["activarLog"] : "";

        /// <summary>
        /// The {0} placeholder is meant for string.Format with a table name, which lands inside the
        /// quotes. For example, formatting with OP_X yields a filter of MU.TAB_NAME = 'OP_X' and
        /// returns one row per attribute of that table from OP_FORMU.
        /// </summary>
        public static readonly string CONSULTA_ESTRUCTURA_QBE = " select MU.TAB_NAME Tabla, MU.TAB_ATRI Atributo, MU.TAB_ETIQ Etiqueta, MU.TAB_REQU Requerido, MU.TAB_DATO TipoDato, MU.TAB_LONG Longitud, MU.TAB_PRIM EsPrimaria, MU.TAB_FORN EsForanea from OP_FORMU MU WHERE MU.TAB_NAME = '{0}'";
        /// <summary>
        /// Returns the same columns and uses the same filter as CONSULTA_ESTRUCTURA_QBE, with
        /// different spacing, for the Oracle path.
        /// </summary>
        public static readonly string CONSULTA_ESTRUCTURA_QBE_ORA = "select MU.TAB_NAME Tabla        , MU.TAB_ATRI Atributo       , MU.TAB_ETIQ Etiqueta       , MU.TAB_REQU Requerido      , MU.TAB_DATO TipoDato       , MU.TAB_LONG Longitud       , MU.TAB_PRIM EsPrimaria     , MU.TAB_FORN EsForanea      from OP_FORMU MU             WHERE MU.TAB_NAME  = '{0}'";

        public static readonly string CONSULTA_MENU_HOSVITAL = "";
        /// <summary>
        /// The convert calls return the menu and parent codes as text columns IdMenu and IdPadre,
        /// and the trailing * appends every GN_MENUS column after the three aliased ones.
        /// </summary>
        public static readonly string CONSULTA_SEVEN_MENU_GENERAL = "SELECT convert(varchar, MEN_CODI) IdMenu, convert(varchar, MEN_CODP) IdPadre, MEN_NOMB Name, * FROM GN_MENUS";

        public static readonly string METODO_POST = "POST";
        public static readonly string METODO_GET = "GET";

        public static readonly string USUARIOS_DEL_SISTEMA_USUARIO = "@@USUARIO";
        public static readonly string USUARIOS_DEL_SISTEMA_EMPRESA = "@@EMPRESA";
        public static readonly string NOMBRE_HEADER_TOKEN = "Token";
        public static readonly string NOMBRE_HEADER_AUTHORIZATION = "Authorization";
        public static readonly string NOMBRE_HEADER_PRODUCTO = "Producto";
        public static readonly int ESTADO_USUARIO_ACTIVO = 1;
        public static readonly String DATETIMEANSI = "dd/MM/yyyy";
        /// <summary>
        /// All three products use the same master-detail table name.
        /// </summary>
        public static readonly string TABLA_MAESTRODETALLE_KACTUS = "OP_MDETA";
        public static readonly string TABLA_MAESTRODETALLE_SEVEN = "OP_MDETA";
        public static readonly string TABLA_MAESTRODETALLE_HOSVITAL = "OP_MDETA";
        /// <summary>
        /// Read by ObtenerCadenaConexion: only "S" makes the KACTUS branch unpack the stored
        /// password through Comun before building the string; any other value uses the password as
        /// stored.
        /// </summary>
        public static string ENCRIPTA = "N";
        /// <summary>
        /// These are plain mutable statics, not readonly, so a value written while handling one
        /// request is seen by every other request and thread in the process.
        /// </summary>
        public static string MOTOR = "SQL";
        public static bool IS_ORA = false;
        public static string TIPO_USUARIO = "";
        #region CódigosErrores

        /// <summary>
        /// Cuando no se puede cargar el archivo de conexiones
        /// </summary>
        public static readonly string CODIGO_NO_EXISTE_XML_CONEXIONES = "20";

        /// <summary>
        /// Cuando no se puede cargar el archivo de configuración inicial
        /// </summary>
        public static readonly string CODIGO_NO_EXISTE_XML_CONFIGURACION_INICIAL = "21";

        /// <summary>
        /// Cuando no se tiene configurado el alias de la conexión extendida
        /// </summary>
        public static readonly string CODIGO_NO_EXISTE_CONEXION_EXTENDIDA = "22";

        /// <summary>
        /// Cuando no se obtenido una conexión con el alias enviado
        /// </summary>
        public static readonly string CODIGO_NO_EXISTE_CONEXION_PARA_ALIAS = "23";
        #endregion

        /// <summary>
        /// A single unnamed Mutex serializes Deserializar and Serializar within this process. A
        /// Mutex is owned by the thread that acquires it, so each WaitOne must be released on the
        /// same thread, as the finally blocks below do.
        /// </summary>
        private static Mutex mutex = new Mutex();

        /// <summary>
        /// Método para loggin
        /// error
        /// nombrePC
        /// ip
        /// informacionExtra
        /// </summary>
        /// <param name="error"></param>
        /// <param name="nombrePC"></param>
        /// <param name="ip"></param>
        /// <param name="informacionExtra"></param>
        public static void LoggingInFile(string error, string nombrePC, string ip, string informacionExtra)
        {
            // Thin pass-throughs to Logging so callers of this class need only one entry point;
            // the gating by IS_PERSISTE_ERROR or ACTIVARlOG happens in the callers, not here.
            Logging.Logging.LoggingInFile(error, nombrePC, ip, informacionExtra);
        }

        /// <summary>
        /// Método para lloging en query
        /// query
        /// nombrePC
        /// ip
        /// informacionExtra
        /// </summary>
        /// <param name="query"></param>
        /// <param name="nombrePC"></param>
        /// <param name="ip"></param>
        /// <param name="informacionExtra"></param>
        public static void LoggingQuery(string query, string nombrePC, string ip, string informacionExtra)
        {
            Logging.Logging.LoggingQuery(query, nombrePC, ip, informacionExtra);
        }

        /// <summary>
        /// Método para loggin información
        /// info
        /// </summary>
        /// <param name="info"></param>
        public static void GuardarInfo(string info)
        {
            Logging.Logging.WriteInfo(info);
        }

        /// <summary>
        /// Método para loggin
        /// </summary>
        /// <param name="error"></param>
        public static void LoggingInformationExecuteService(string error)
        {
            Logging.Logging.LoggingInformationExecuteService(error);
        }

        /// <summary>
        /// Método grabar error
        /// pResponseMessage
        /// pNumeroError
        /// pLugarError
        /// </summary>
        /// <param name="pResponseMessage"></param>
        /// <param name="pNumeroError"></param>
        /// <param name="pLugarError"></param>
        /// <returns></returns>
        public static ResponseMessage GrabarError(ResponseMessage pResponseMessage, int pNumeroError, string pLugarError)
        {
            // The error catalog is deserialized from disk on every call, so edits to the XML take
            // effect without a restart, at the cost of a file read per error.
            CodigoError codigo = null;
            List<CodigoError> oResult = Deserializar<List<CodigoError>>(RUTA_XML_ERRORES);
            if (oResult != null && oResult.Count > 0)
                codigo = (from x in oResult where x.Codigo == pNumeroError select x).FirstOrDefault();
            // codigo stays null when the catalog has no entry for the code, or is empty or
            // missing; the generic fallback below answers then.
            if (codigo != null)
            {
                // The catalog's AccionRealizar text is what gets logged, with pLugarError as the
                // extra information, and only when IS_PERSISTE_ERROR is true.
                if (IS_PERSISTE_ERROR)
                    LoggingInFile(codigo.AccionRealizar, Environment.MachineName, FuncionesEstaticas.ObtenerIP(), pLugarError);
                // The message shows the code before the text. For example, a catalog entry 37 with
                // message M yields "37 - M", and its Tipo becomes TipoError.
                pResponseMessage.Error = new ErrorHandler() { TipoError = codigo.Tipo, CodigoError = codigo.Codigo, MensajeError = codigo.Codigo + " - " + codigo.Mensaje };
            }
            else
            {
                if (IS_PERSISTE_ERROR)
                    LoggingInFile("Error no especificado en el archivo XML de errores", Environment.MachineName, FuncionesEstaticas.ObtenerIP(), pLugarError);
                // Unknown codes all map to code 100 with type "E". For example, asking for 37
                // against a catalog without it gives "100 - Ocurrió un error…", and the requested
                // number is not kept anywhere in the response.
                pResponseMessage.Error = new ErrorHandler() { TipoError = "E", CodigoError = 100, MensajeError = 100 + " - Ocurrió un error al procesar la solicitud, Contacte con el Administrador." };
            }
            // Every path through this overload marks the response as failed and returns the same
            // instance it received, so callers may ignore the return value.
            pResponseMessage.Status = false;
            return pResponseMessage;
        }

        /// <summary>
        /// Método grabar error
        /// pNumeroError
        /// pMensajeError
        /// pLugarError
        /// pTipoError
        /// </summary>
        /// <param name="pNumeroError"></param>
        /// <param name="pMensajeError"></param>
        /// <param name="pLugarError"></param>
        /// <param name="pTipoError"></param>
        /// <returns></returns>
        public static ResponseMessage GrabarError(int pNumeroError, string pMensajeError, string pLugarError, string pTipoError)
        {
            // Unlike the other overloads, this one logs unconditionally, without checking
            // IS_PERSISTE_ERROR or ACTIVARlOG, and it does not consult the XML catalog at all.
            LoggingInFile(pMensajeError, Environment.MachineName, FuncionesEstaticas.ObtenerIP(), pLugarError);
            // Status is true only for type "I", so an informational entry travels as a success
            // carrying an Error object, while "E" or any other type yields false. Action is always
            // reset to empty.
            return new ResponseMessage() { Action = string.Empty, Status = pTipoError == "I", Error = new ErrorHandler() { TipoError = pTipoError, MensajeError = pMensajeError, CodigoError = pNumeroError } };
        }

        /// <summary>
        /// Método grabar error
        /// pResponseMessage
        /// pNumeroError
        /// pExcepcion
        /// </summary>
        /// <param name="pResponseMessage"></param>
        /// <param name="pNumeroError"></param>
        /// <param name="pExcepcion"></param>
        /// <returns></returns>
        public static ResponseMessage GrabarError(ResponseMessage pResponseMessage, int pNumeroError, Exception pExcepcion)
        {
            // The result is never null: a missing catalog or unknown code yields the built-in 999
            // entry.
            CodigoError codigo = ObtenerCodigoError(pNumeroError);
            // Logging needs both ACTIVARlOG == "S" and IS_PERSISTE_ERROR true. Without them, the
            // response error is still filled in from the catalog.
            if (ACTIVARlOG == "S")
            {
                if (codigo.Codigo == 999)
                {
                    // This only changes the freshly built fallback object: ObtenerCodigoError
                    // deserializes a new list on each call, so the catalog file and other calls
                    // are unaffected.
                    codigo.AccionRealizar = "Error no especificado en el archivo XML de errores. - Mensaje excepción" + pExcepcion.Message;
                }
                //Loggin del error
                if (IS_PERSISTE_ERROR)
                    LoggingInFile(codigo.Mensaje + " " + codigo.AccionRealizar + Environment.NewLine + "Mensaje excepción: " + pExcepcion.Message, Environment.MachineName, FuncionesEstaticas.ObtenerIP(), pExcepcion.StackTrace);
            }
            // The client sees only the catalog code and message; the exception text appears in the
            // log, when logging is on, but never in MensajeError.
            pResponseMessage.Error = new ErrorHandler() { TipoError = codigo.Tipo, CodigoError = codigo.Codigo, MensajeError = codigo.Codigo + " - " + codigo.Mensaje };
            pResponseMessage.Status = false;
            return pResponseMessage;
        }

        /// <summary>
        /// Método para obtener código de error
        /// pNumeroError
        /// </summary>
        /// <param name="pNumeroError"></param>
        /// <returns></returns>
        private static CodigoError ObtenerCodigoError(int pNumeroError)
        {
            // Same lookup as the first GrabarError overload, but the fallback here is code 999,
            // not 100, and it is returned as an object instead of being written onto a response.
            CodigoError codigo = null;
            List<CodigoError> oResult = Deserializar<List<CodigoError>>(RUTA_XML_ERRORES);
            if (oResult != null && oResult.Count > 0)
                codigo = (from x in oResult where x.Codigo == pNumeroError select x).FirstOrDefault();
            // A null here means no catalog entry matched, or the catalog is empty or missing.
            if (codigo == null)
            {
                // The fallback leaves AccionRealizar unset, so the exception overload's log line
                // uses the replacement text it writes for 999.
                codigo = new CodigoError();
                codigo.Tipo = "E";
                codigo.Codigo = 999;
                codigo.Mensaje = "Ocurrió un error al procesar la solicitud, Contacte con el Administrador.";
            }
            return codigo;
        }

        /// <summary>
        /// When no password was sent, the Usuario field may hold "user:password". Splitting it
        /// first means the returned alias is just the user part; for example "u1:p1" gives "u1".
        /// The caller's RequestMessage is changed in place when that split happens.
        /// </summary>
        public static string ObtenerAliasUsuario(RequestMessage pRequestMessage)
        {
            pRequestMessage = string.IsNullOrEmpty(pRequestMessage.Contrasena) ? ObtenerCredenciales(pRequestMessage) : pRequestMessage;
            return pRequestMessage.Usuario;
        }

        /// <summary>
        /// Método para obtener cadena de conexión
        /// </summary>
        /// <param name="pResponseMessage"></param>
        /// <param name="pRequestMessage"></param>
        /// <returns></returns>
        public static ResponseMessage ObtenerCadenaConexion(ResponseMessage pResponseMessage, RequestMessage pRequestMessage)
        {
            // Status is set to true and any previous Error is cleared before the product is
            // examined. Even the KACTUS early return, which keeps an existing connection string,
            // therefore comes back as a success with no error.
            List<Conexion> conexiones = null;
            Conexion conexion = null;

            pResponseMessage.Status = true;
            pResponseMessage.Error = null;
            // Producto must be non-null because ToUpper is called on it. Matching ignores letter
            // case, so "kactus" and "KACTUS" take the same branch.
            switch (pRequestMessage.Producto.ToUpper())
            {
                //xml relocalizado en Seven: (no parámetros iniciales ni configuración inicial)
                case ("SEVEN"):
                    // SEVEN resolves only the configured default alias, never the user, and always
                    // builds a SQL Server-style string with an initial catalog regardless of the
                    // entry's DriverId.
                    conexiones = Deserializar<List<Conexion>>(RUTA_XML_CONEXIONES_SEVEN);
                    if (conexiones != null && conexiones.Count > 0)
                    {
                        conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_POR_DEFECTO_SEVEN, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                        if (conexion != null)
                            pResponseMessage.CadenaConexion = "data source = " + conexion.Server + "; initial catalog = " + conexion.DataBase + "; user id = " + conexion.Usuario + "; password = " + conexion.Password + ";";
                        else
                            pResponseMessage = GrabarError(pResponseMessage, 37, "ObtenerCadenaConexion");
                    }
                    else 
                        pResponseMessage = GrabarError(pResponseMessage, 34, "ObtenerCadenaConexion");
                    break;
                //xml relocalizado en Kactus:
                case ("KACTUS"):
                    // A connection string already present on the response wins, so nothing is read
                    // from disk; callers that need a fresh lookup must clear CadenaConexion first.
                    if(pResponseMessage.CadenaConexion != null && pResponseMessage.CadenaConexion != "")
                        return pResponseMessage;

                    conexiones = Deserializar<List<Conexion>>(RUTA_XML_CONEXIONES_KACTUS);
                    if (conexiones != null && conexiones.Count > 0)
                    {
                        // The user name doubles as an alias, so a per-user entry overrides the
                        // default. For example, Usuario "U7" with an entry aliased "u7" is used;
                        // without one the ALIAS_POR_DEFECTO_KACTUS entry is used instead.
                        conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(pRequestMessage.Usuario, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();

                        if (conexion == null)
                            conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_POR_DEFECTO_KACTUS, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();

                        if (conexion != null)
                        {
                            if (ENCRIPTA == "S")
                            {
                                Comun comun = new Comun();
                                // The password is replaced on the deserialized entry only, not in
                                // the file. The engine hint passed along is "SQL" for
                                // System.Data.SqlClient and "ORA" for any other driver.
                                conexion.Password = comun.DesempaquetarClaveProgramasKactus(conexion.Password, true, conexion.DriverId == "System.Data.SqlClient" ? "SQL" : "ORA");
                            }

                            // Any driver other than System.Data.SqlClient gets the shorter form
                            // without an initial catalog, with the database implied by the server
                            // entry; SQL Server gets the form with initial catalog.
                            if (conexion.DriverId != "System.Data.SqlClient")
                                pResponseMessage.CadenaConexion = string.Format("Data Source = {0}; User Id = {1}; Password = {2};", conexion.Server, conexion.Usuario, conexion.Password);
                            else
                                pResponseMessage.CadenaConexion = string.Format("data source = {0}; initial catalog = {1}; user id = {2}; password = {3};", conexion.Server, conexion.DataBase, conexion.Usuario, conexion.Password);
                        }
                        else
                            pResponseMessage = GrabarError(pResponseMessage, 37, "ObtenerCadenaConexionPorDefecto");
                    }
                    else
                        pResponseMessage = GrabarError(pResponseMessage, 34, "ObtenerCadenaConexion");
                    break;
                //xml relocalizado en Hosvital:
                case ("HOSVITAL"):
                    // HOSVITAL follows the same rules as SEVEN: default alias only, with a SQL
                    // Server-style string.
                    conexiones = Deserializar<List<Conexion>>(RUTA_XML_CONEXIONES_HOSVITAL);
                    if (conexiones != null && conexiones.Count > 0)
                    {
                        conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_POR_DEFECTO_HOSVITAL, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                        if (conexion != null)
                            pResponseMessage.CadenaConexion = "data source = " + conexion.Server + "; initial catalog = " + conexion.DataBase + "; user id = " + conexion.Usuario + "; password = " + conexion.Password + ";";
                        else
                            pResponseMessage = GrabarError(pResponseMessage, 37, "ObtenerCadenaConexion");
                    }
                    else 
                        pResponseMessage = GrabarError(pResponseMessage, 34, "ObtenerCadenaConexion");
                    break;
                // An unrecognized product is not an error: the connection string is blanked and
                // Status stays true.
                default:
                    pResponseMessage.CadenaConexion = "";
                    break;
            }
            return pResponseMessage;
        }

        /// <summary>
        /// Método para obtener provider
        /// pResponseMessage
        /// pRequestMessage
        /// </summary>
        /// <param name="pResponseMessage"></param>
        /// <param name="pRequestMessage"></param>
        /// <returns></returns>
        public static ResponseMessage ObtenerProvider(ResponseMessage pResponseMessage, RequestMessage pRequestMessage)
        {
            // Mirrors ObtenerCadenaConexion's lookup rules per product but stores only the entry's
            // DriverId in Provider. It has no early return, so it always reads the XML.
            List<Conexion> conexiones = null;
            Conexion conexion = null;

            pResponseMessage.Status = true;
            pResponseMessage.Error = null;
            // As in ObtenerCadenaConexion, Status and Error were reset above, and Producto must be
            // non-null for ToUpper.
            switch (pRequestMessage.Producto.ToUpper())
            {
                //xml relocalizado en Seven: (no parámetros iniciales ni configuración inicial)
                case ("SEVEN"):
                    conexiones = Deserializar<List<Conexion>>(RUTA_XML_CONEXIONES_SEVEN);
                    if (conexiones != null && conexiones.Count > 0)
                    {
                        conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_POR_DEFECTO_SEVEN, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                        if (conexion != null)
                            pResponseMessage.Provider = conexion.DriverId;
                        else
                            pResponseMessage = GrabarError(pResponseMessage, 37, "ObtenerProvider");
                    }
                    else
                        pResponseMessage = GrabarError(pResponseMessage, 34, "ObtenerProvider");
                    break;
                //xml relocalizado en Kactus:
                case ("KACTUS"):
                    conexiones = Deserializar<List<Conexion>>(RUTA_XML_CONEXIONES_KACTUS);
                    if (conexiones != null && conexiones.Count > 0)
                    {
                        // KACTUS again prefers an entry whose alias equals the user name and falls
                        // back to the default alias, so the provider matches the connection
                        // ObtenerCadenaConexion would pick.
                        conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(pRequestMessage.Usuario, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                        if (conexion == null)
                            conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_POR_DEFECTO_KACTUS, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                        if (conexion != null)
                            pResponseMessage.Provider = conexion.DriverId;
                        else
                            pResponseMessage = GrabarError(pResponseMessage, 37, "ObtenerProvider");
                    }
                    else
                        pResponseMessage = GrabarError(pResponseMessage, 34, "ObtenerProvider");
                    break;
                //xml relocalizado en Hosvital:
                case ("HOSVITAL"):
                    conexiones = Deserializar<List<Conexion>>(RUTA_XML_CONEXIONES_HOSVITAL);
                    if (conexiones != null && conexiones.Count > 0)
                    {
                        conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_POR_DEFECTO_HOSVITAL, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                        if (conexion != null)
                            pResponseMessage.Provider = conexion.DriverId;
                        else
                            pResponseMessage = GrabarError(pResponseMessage, 37, "ObtenerProvider");
                    }
                    else
                        pResponseMessage = GrabarError(pResponseMessage, 34, "ObtenerProvider");
                    break;
                // For an unknown product this blanks CadenaConexion, not Provider, so any Provider
                // already on the response is left untouched.
                default:
                    pResponseMessage.CadenaConexion = "";
                    break;
            }
            return pResponseMessage;
        }

        /// <summary>
        /// Método para obtener Conexión Por alias
        /// pRutaBase
        /// pAliasPorOmision
        /// pUsuario
        /// </summary>
        /// <param name="pRutaBase"></param>
        /// <param name="pAliasPorOmision"></param>
        /// <param name="pUsuario"></param>
        /// <returns></returns>
        private static Conexion ObtenerConexionxAlias(string pRutaBase, string pAliasPorOmision, string pUsuario)
        {
            // Shared lookup: an entry whose alias equals pUsuario case-insensitively wins, then
            // the pAliasPorOmision entry. The result is null when the file is missing, empty or
            // has neither alias.
            Conexion conexion = null;
            List<Conexion> conexiones = Deserializar<List<Conexion>>(pRutaBase);
            if (conexiones != null && conexiones.Count > 0)
            {
                conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(pUsuario, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                if (conexion == null)
                    conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(pAliasPorOmision, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
            }
            return conexion;
        }

        /// <summary>
        /// Método para obtener cadena de conexión por defecto
        /// </summary>
        /// <param name="pResponseMessage"></param>
        /// <param name="pRequestMessage"></param>
        /// <returns></returns>
        public static ResponseMessage ObtenerCadenaConexionPorDefecto(ResponseMessage pResponseMessage, RequestMessage pRequestMessage)
        {
            // Status is forced to true, but an error with code 800 is kept while any other error
            // is cleared. A caller can therefore see Status true together with that 800 error.
            Conexion conexion = null;
            pResponseMessage.Status = true;
            if (pResponseMessage.Error != null && pResponseMessage.Error.CodigoError != 800 /*de Microsoft, conexión no encontrada en linq*/)
                pResponseMessage.Error = null;
            switch (pRequestMessage.Producto.ToUpper())
            {
                case ("KACTUS"):
                    // Uses the same user-then-default alias rule as ObtenerCadenaConexion but
                    // never unpacks the password through Comun, whatever ENCRIPTA holds.
                    conexion = ObtenerConexionxAlias(RUTA_XML_CONEXIONES_KACTUS, ALIAS_POR_DEFECTO_KACTUS, pRequestMessage.Usuario);
                    if (conexion != null)
                    {
                        if (conexion.DriverId != "System.Data.SqlClient")
                            pResponseMessage.CadenaConexion = string.Format("Data Source = {0}; User Id = {1}; Password = {2};", conexion.Server, conexion.Usuario, conexion.Password);
                        else
                            pResponseMessage.CadenaConexion = string.Format("data source = {0}; initial catalog = {1}; user id = {2}; password = {3};", conexion.Server, conexion.DataBase, conexion.Usuario, conexion.Password);
                    }
                    else
                        pResponseMessage = GrabarError(pResponseMessage, 37, "ObtenerCadenaConexionPorDefecto");
                    break;

                // SEVEN, HOSVITAL, BPM and any unlisted product leave CadenaConexion exactly as it
                // arrived and return without error.
                case ("SEVEN"):
                    break;

                case ("HOSVITAL"):
                    break;

                case ("BPM"):
                    break;
            }
            return pResponseMessage;
        }

        /// <summary>
        /// Método para obtener Provider de la conexión por defecto
        ///
        /// pResponseMessage
        /// pRequestMessage
        /// </summary>
        /// <param name="pResponseMessage"></param>
        /// <param name="pRequestMessage"></param>
        /// <returns></returns>
        public static ResponseMessage ObtenerProviderPorDefecto(ResponseMessage pResponseMessage, RequestMessage pRequestMessage)
        {
            List<Conexion> conexiones = null;

            pResponseMessage.Status = true;
            // Same error handling as ObtenerCadenaConexionPorDefecto: an 800 error survives while
            // other errors are cleared.
            if (pResponseMessage.Error != null && pResponseMessage.Error.CodigoError != 800 /*de Microsoft, conexión no encontrada en linq*/)
                pResponseMessage.Error = null;
            switch (pRequestMessage.Producto.ToUpper())
            {
                case ("SEVEN"):
                    break;

                case ("KACTUS"):
                    conexiones = Deserializar<List<Conexion>>(RUTA_XML_CONEXIONES_KACTUS);
                    if (conexiones != null && conexiones.Count > 0)
                    {
                        // For KACTUS the provider comes from the ALIAS_CONEXION_PARAMETROS_INICIAL
                        // entry, not from the user or default alias used by ObtenerCadenaConexion.
                        Conexion conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_CONEXION_PARAMETROS_INICIAL, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                        if (conexion != null)
                            pResponseMessage.Provider = conexion.DriverId;
                        else
                            pResponseMessage = GrabarError(pResponseMessage, 37, "ObtenerCadenaConexionPorDefecto");
                    }
                    else
                        pResponseMessage = GrabarError(pResponseMessage, 34, "ObtenerCadenaConexion");
                    // Only KACTUS is resolved; the other product cases leave Provider unchanged.
                    break;

                case ("HOSVITAL"):
                    break;
            }
            return pResponseMessage;
        }

        /// <summary>
        /// Método para obtener cadena de conexión extendida
        /// pResponseMessage
        /// pRequestMessage
        /// </summary>
        /// <param name="pResponseMessage"></param>
        /// <param name="pRequestMessage"></param>
        /// <returns></returns>
        public static ResponseMessage ObtenerCadenaConexionExtendida(ResponseMessage pResponseMessage, RequestMessage pRequestMessage)
        {
            //xml copiado localizado pro producto y sin parámetros iniciales ni configuración inicial
            string rutaXML = pRequestMessage.Producto.ToUpper() == "KACTUS" ? RUTA_XML_CONEXIONES_KACTUS : pRequestMessage.Producto.ToUpper() == "SEVEN" ? RUTA_XML_CONEXIONES_SEVEN : pRequestMessage.Producto.ToUpper() == "HOSVITAL" ? RUTA_XML_CONEXIONES_HOSVITAL : "";
            // Products other than KACTUS resolve the ALIAS_EXTENDIDO entry from their own file. An
            // unknown product maps to an empty path, so Deserializar returns null and the code 34
            // error is recorded.
            if (pRequestMessage.Producto.ToUpper() != "KACTUS")
            {
                List<Conexion> conexiones = Deserializar<List<Conexion>>(rutaXML);
                // Status becomes true unless the incoming error has code 800, in which case Status
                // is left as it was. Unlike the default-connection methods, no existing error is
                // cleared here.
                if (pResponseMessage.Error != null)
                {
                    if (pResponseMessage.Error.CodigoError != 800 /*de Microsoft, conexión no encontrada en linq*/)
                        pResponseMessage.Status = true;
                }
                else
                    pResponseMessage.Status = true;
                if (conexiones != null && conexiones.Count > 0)
                {
                    Conexion conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_EXTENDIDO, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                    if (conexion != null)
                    {
                        if (conexion.DriverId != "System.Data.SqlClient")
                            pResponseMessage.CadenaConexion = string.Format("Data Source = {0}; User Id = {1}; Password = {2};", conexion.Server, conexion.Usuario, conexion.Password);
                        else
                            pResponseMessage.CadenaConexion = string.Format("data source = {0}; initial catalog = {1}; user id = {2}; password = {3};", conexion.Server, conexion.DataBase, conexion.Usuario, conexion.Password);
                        // Alongside the string, the chosen entry is published as JSON in Conexion.
                        // refMotor is "SQL" for System.Data.SqlClient and "ORA" otherwise, which
                        // matches the engine test used for the string format.
                        pResponseMessage.Conexion = JsonConvert.SerializeObject(new
                        {
                            motor = conexion.DriverId,
                            refMotor = conexion.DriverId == "System.Data.SqlClient" ? "SQL" : "ORA",
                            server = conexion.Server,
                            dataBase = conexion.DataBase,
                            usuario = conexion.Usuario,
                            password = conexion.Password
                        });
                    }
                    else
                        pResponseMessage = GrabarError(pResponseMessage, 36, "ObtenerCadenaConexionExtendida");
                }
                else
                    pResponseMessage = GrabarError(pResponseMessage, 34, "ObtenerCadenaConexionExtendida");
            }
            else
            {
                // For KACTUS nothing is looked up: the Conexion JSON already on the response is
                // parsed, the result is not stored, and the message is returned with
                // CadenaConexion, Status and Error unchanged.
                JsonConvert.DeserializeObject(pResponseMessage.Conexion);
            }
            return pResponseMessage;
        }

        /// <summary>
        /// Método para obtener Provider Extendido
        /// pResponseMessage
        /// pRequestMessage
        /// </summary>
        /// <param name="pResponseMessage"></param>
        /// <param name="pRequestMessage"></param>
        /// <returns></returns>
        public static ResponseMessage ObtenerProviderExtendido(ResponseMessage pResponseMessage, RequestMessage pRequestMessage)
        {
            //xml relocalizado en producto sin parámetros iniciales ni configuración inicial
            List<Conexion> conexiones = Deserializar<List<Conexion>>(pRequestMessage.Producto.ToUpper() == "KACTUS" ? RUTA_XML_CONEXIONES_KACTUS : pRequestMessage.Producto.ToUpper() == "SEVEN" ? RUTA_XML_CONEXIONES_SEVEN : pRequestMessage.Producto.ToUpper() == "HOSVITAL" ? RUTA_XML_CONEXIONES_HOSVITAL : "");
            // Status follows the same 800 rule as ObtenerCadenaConexionExtendida. Here KACTUS is
            // looked up like the other products, by ALIAS_EXTENDIDO in its own file.
            if (pResponseMessage.Error != null)
            {
                if (pResponseMessage.Error.CodigoError != 800 /*de Microsoft, conexión no encontrada en linq*/)
                    pResponseMessage.Status = true;
            }
            else
                pResponseMessage.Status = true;
            if (conexiones != null && conexiones.Count > 0)
            {
                Conexion conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_EXTENDIDO, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                if (conexion != null)
                    pResponseMessage.Provider = conexion.DriverId;
                else
                    pResponseMessage = GrabarError(pResponseMessage, 36, "ObtenerProviderExtendido");
            }
            else
                pResponseMessage = GrabarError(pResponseMessage, 34, "ObtenerProviderExtendido");
            return pResponseMessage;
        }

        #region OtrosProductos

        /// <summary>
        /// Método para obtener nombre del motor kactus
        /// </summary>
        /// <returns></returns>
        public static string ObtenerNombreMotorKactus()
        {
            // Returns "SQL" when the parameters-initial entry uses System.Data.SqlClient and "ORA"
            // for any other driver. It returns null, not an empty string, when the file or the
            // entry is missing.
            string nombreProvider = null;
            //xml relocalizado en producto sin parámetros iniciales ni configuración inicial
            List<Conexion> conexiones = Deserializar<List<Conexion>>(RUTA_XML_CONEXIONES_KACTUS);
            if (conexiones != null && conexiones.Count > 0)
            {
                Conexion conexion = (from x in conexiones where !string.IsNullOrEmpty(x.Alias) && x.Alias.Equals(ALIAS_CONEXION_PARAMETROS_INICIAL, StringComparison.OrdinalIgnoreCase) select x).FirstOrDefault();
                if (conexion != null)
                    nombreProvider = conexion.DriverId != "System.Data.SqlClient" ? "ORA" : "SQL";
            }
            return nombreProvider;
        }

        #endregion OtrosProductos

        #region funcionesRequest
        /// <summary>
        /// Método para ejecutar peticiones usando método POST
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string EjecutarRequestPost(string url)
        {
            // Posts an empty JSON object to the URL and returns the raw response text, with no
            // check of the HTTP status. Errors raised by the HTTP library propagate to the caller.
            HttpClient peticionHttp = new HttpClient();
            peticionHttp.Request.Accept = "application/json";
            peticionHttp.Request.ContentType = "application/json";
            // The value is in milliseconds: 300000 ms is 300 s, that is five minutes.
            peticionHttp.Request.Timeout = 300000; //5 minutos
            peticionHttp.Post(url, new object(), "application/json");
            return peticionHttp.Response.RawText;
        }


        /// <summary>
        /// Método para ejecutar peticiones usando método POST
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string EjecutarRequestPost(string url, object objeto)
        {
            // Unlike the one-argument overload, this one sends the object as the JSON body with
            // Basic authentication built from the two fixed strings below, and it declares UTF-8
            // in the content type.
            HttpClient peticionHttp = new HttpClient();
            peticionHttp.Request.Accept = "application/json";
            string username = "<USUARIO>";
            string password = "<CONTRASENA>";
            peticionHttp.Request.SetBasicAuthentication(username, password);
            peticionHttp.Request.ContentType = "application/json, Charset=utf-8";
            peticionHttp.Request.Timeout = 300000; //5 minutos
            peticionHttp.Post(url, objeto, "application/json");
            return peticionHttp.Response.RawText;
        }

        #endregion funcionesRequest

        #region FuncionesDatos

        /// <summary>
        /// Método para obtener los parámetros de un servicio de kactus
        /// Ejemplo: BOContable.EliminarMovimientoContable:interno=1234
        /// </summary>
        /// <param name="queryInfo"></param>
        /// <returns></returns>
        public static string ObtenerDatosObjeto(string queryInfo)
        {
            // A colon at index 0 counts as absent, so ":x" returns "" like a string without any
            // colon.
            if (string.IsNullOrEmpty(queryInfo) || queryInfo.IndexOf(':') <= 0)
                return "";
            // Takes everything after the first colon except its last character. For example,
            // "S.M:k=1;" has its colon at index 3, leaves "k=1;" of length 4, and returns the 3
            // characters "k=1".
            return queryInfo.Substring(queryInfo.IndexOf(':') + 1, queryInfo.Substring(queryInfo.IndexOf(':') + 1).Length - 1);
        }

        /// <summary>
        /// Método para obtener Action Result
        /// </summary>
        /// <returns></returns>
        public static string ObtenerActionResultServicio(string queryInfo)
        {
            if (!string.IsNullOrEmpty(queryInfo))
            {
                // The text is parsed loosely first so that only its RestAction member is turned
                // back into JSON and bound to RestAction. For example,
                // {"RestAction":{"ActionResult":"R"}} returns "R".
                dynamic request = JsonConvert.DeserializeObject(queryInfo);
                RestAction restAction = JsonConvert.DeserializeObject<RestAction>(request.RestAction.ToString());
                return restAction.ActionResult;
            }
            // Null or empty input returns an empty string without parsing.
            return string.Empty;
        }

        /// <summary>
        /// Método para deserializar un xml a un object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pathXML"></param>
        /// <returns></returns>
        public static T Deserializar<T>(string pathXML)
        {
            // The file is read, and decoded if needed, before the mutex is taken, so only the
            // existence check and deserialization run under the lock.
            T resultado = default(T);
            string contenido = ObtenerContenido(pathXML);
            try
            {
                mutex.WaitOne();
                // A missing file returns the type's default, which is null for the list types used
                // here. Every lookup above relies on this to report code 34 instead of throwing.
                if (!File.Exists(pathXML)) return default(T);
                //Instanciar un XMLSerelializado para realizar la lectura de un objeto.
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // XmlSerializer throws InvalidOperationException on malformed XML; that exception
                // leaves this method after the finally releases the mutex.
                using (TextReader reader = new StringReader(contenido))
                    resultado = (T)serializer.Deserialize(reader);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return resultado;
        }

        /// <summary>
        /// Método para serializar un object a xml.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pathXML"></param>
        /// <param name="objeto"></param>
        /// <returns></returns>
        public static void Serializar<T>(string pathXML, T objeto)
        {
            try
            {
                // The serializer is built from the runtime type of objeto, so a derived instance
                // writes its own elements; objeto must be non-null for GetType.
                XmlSerializer x = new XmlSerializer(objeto.GetType());
                mutex.WaitOne();
                // Passing false for append overwrites the whole file. The text is written as plain
                // XML without Encriptar, and ObtenerContenido accepts that form because it begins
                // with "<?x".
                using (StreamWriter xmlWriter = new StreamWriter(pathXML, false))
                    x.Serialize(xmlWriter, objeto);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        #endregion FuncionesDatos

        /// <summary>
        /// Método para obtener la IP del cliente
        /// </summary>
        /// <returns></returns>
        public static String ObtenerIP()
        {
            // Inside a web request the client's host name or address from the request is resolved;
            // outside one, such as in a background thread, the local machine name is used.
            var currentSession = System.Web.HttpContext.Current;
            string ipAddress = null;
            var host = "";
            try
            {
                host = currentSession == null ? Dns.GetHostName() : currentSession.Request.UserHostName;

                // Resolve the /HOST name or IP address specified in the Uri to an IPHostEntry instance.
                //The AddressList structure specifies the IP addresses "resolved" by the Dns.GetHostEntry method.
                try
                {
                    // The first IPv4 address in the DNS answer wins and IPv6 entries are skipped.
                    // If the answer has no IPv4 entry, the method returns null.
                    foreach (IPAddress value in System.Net.Dns.GetHostEntry(host).AddressList)
                    {
                        if (value.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            ipAddress = System.Convert.ToString(value);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    string[] arrayIp = host.Split('.');
                    if (arrayIp.Length >= 4)
                    {
                        // ipAddress is still null when these log calls run, so the log entry
                        // carries no IP of its own.
                        LoggingInFile("Su ip es." + host + ":" + e.Message, Environment.MachineName, ipAddress, "obtenerip");
                        ipAddress = host;
                    }
                    else
                    {
                        LoggingInFile(" *.* - Error obteniendo la (" + arrayIp.Length + ")IP." + host + ":" + e.Message, Environment.MachineName, ipAddress, "obtenerip");
                        ipAddress = "127.0.0.1";
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors outside the resolution step, such as reading the request, also end at the
                // loopback address, so the method returns a value instead of throwing in that
                // case.
                LoggingInFile("Error obteniendo la IP." + host + ":" + ex.Message, Environment.MachineName, ipAddress, "obtenerip");
                ipAddress = "127.0.0.1";
            }           
            return ipAddress;
        }

        /// <summary>
        /// Retorna el vector de credenciales
        /// </summary>
        /// <param name="headers"></param>
        /// <returns></returns>
        private static string[] ObtenerVectorCredenciales(string headers)
        {
            // Anything shorter than 10 characters is rejected as too short to hold "Basic " plus
            // an encoded pair.
            if (string.IsNullOrEmpty(headers) || headers.Length < 10)
                return null;

            // Drops the first six characters of the header, then Base64-decodes the rest as ASCII
            // and splits it on every colon. For example, "Basic dTpw" decodes to "u:p" and gives
            // ["u","p"]; a password containing a colon yields more than two elements.
            string encodedString = headers.Substring(6); // Remove "Basic " part
            string[] base64Decoded = Encoding.ASCII.GetString(Convert.FromBase64String(encodedString)).Split(':');
            return base64Decoded;
        }

        /// <summary>
        /// Método para obtener autorización.
        /// </summary>
        /// <param name="rutaXML"></param>
        /// <returns></returns>
        public static List<Autenticacion> ObtenerListAutenticacion(string rutaXML)
        {
            // The file is deserialized a second time for the returned list. The result is never
            // null: a missing or empty file gives a new empty list.
            List<Autenticacion> listaxml = Deserializar<List<Autenticacion>>(rutaXML);
            if (listaxml != null && listaxml.Count > 0)
                return Deserializar<List<Autenticacion>>(rutaXML);
            else
                return new List<Autenticacion>();
        }

        /// <summary>
        /// Método para obtener tipo de error.
        /// </summary>
        public static ResponseMessage ObtenerTipoDeError(ResponseMessage pResponseMessage, RequestMessage pRequestMessage, Exception ex)
        {
            // Every exception is reported as catalog code 4, whatever its type. The exception text
            // reaches only the log, and only when logging is enabled.
            pResponseMessage = GrabarError(pResponseMessage, 4, ex);
            return pResponseMessage;
        }

        /// <summary>
        /// Método para obtener error
        /// error
        /// nombrePC
        /// ip
        /// informacionExtra
        /// </summary>
        /// <param name="error"></param>
        /// <param name="nombrePC"></param>
        /// <param name="ip"></param>
        /// <param name="informacionExtra"></param>
        /// <returns></returns>
        public static ErrorHandler ObtenerError(string error, string nombrePC, string ip, string informacionExtra)
        {
            // Only the message is set here, so TipoError and CodigoError keep their defaults
            // unless the six-argument overload fills them in.
            ErrorHandler errorHandler = new ErrorHandler();
            errorHandler.MensajeError = error;
            if (IS_PERSISTE_ERROR)
                LoggingInFile(error, nombrePC, ip, informacionExtra);
            return errorHandler;
        }

        /// <summary>
        /// Método para obtener error
        /// codigo
        /// error
        /// tipo
        /// nombrePC
        /// ip
        /// informacionExtra
        /// </summary>
        /// <param name="codigo"></param>
        /// <param name="error"></param>
        /// <param name="tipo"></param>
        /// <param name="nombrePC"></param>
        /// <param name="ip"></param>
        /// <param name="informacionExtra"></param>
        /// <returns></returns>
        public static ErrorHandler ObtenerError(int codigo, string error, string tipo, string nombrePC, string ip, string informacionExtra)
        {
            // Builds on the four-argument overload, so it logs under the same IS_PERSISTE_ERROR
            // rule, then adds type and code.
            ErrorHandler errorHandler = ObtenerError(error, nombrePC, ip, informacionExtra);
            errorHandler.TipoError = tipo;
            errorHandler.CodigoError = codigo;
            return errorHandler;
        }

        /// <summary>
        /// Método para guardar tiempo de ejeución del servicio.
        /// </summary>
        /// <param name="timeServicio"></param>
        /// <param name="fechaInicio"></param>
        /// <param name="nombrePC"></param>
        /// <param name="ip"></param>
        /// <param name="informacionExtra"></param>
        /// <param name="success"></param>
        public static void GuardarTiempoEjecucionServicio(TimeSpan timeServicio, DateTime fechaInicio, string nombrePC, string ip,
            string informacionExtra, bool success)
        {
            // The entry is written as one JSON object. Milisegundos holds the full duration as a
            // fraction, so a 1.5 s TimeSpan is recorded as 1500.
            LoggingInformationExecuteService(JsonConvert.SerializeObject(new LogInfoService()
            {
                Tiempo = fechaInicio,
                Milisegundos = timeServicio.TotalMilliseconds,
                Servicio = informacionExtra,
                Cliente = nombrePC,
                IP = ip,
                Success = success
            }));
        }

        /// <summary>
        /// Método para guardar query
        /// query
        /// nombrePC
        /// ip
        /// informacionExtra
        /// </summary>
        /// <param name="query"></param>
        /// <param name="nombrePC"></param>
        /// <param name="ip"></param>
        /// <param name="informacionExtra"></param>
        public static void GuardarQuery(string query, string nombrePC, string ip, string informacionExtra)
        {
            LoggingQuery(query, nombrePC, ip, informacionExtra);
        }

        /// <summary>
        /// Método usado para almcenar el log de información del EJECUTOR.
        /// </summary>
        /// <param name="query"></param>
        public static void GuardarInfoExtra(string query)
        {
            // Unlike GuardarInfo, which always writes, this writes only when activarLog is exactly
            // "S".
            if (ACTIVARlOG == "S")
                GuardarInfo(query);
        }

        /// <summary>
        /// Método para guardar respuesta servicios.
        /// </summary>
        /// <param name="resp"></param>
        /// <param name="nombreServicio"></param>
        public static void GuardarRespServicios(object[] resp, string nombreServicio)
        {
            // Concatenates each element with its index. For example, {"a", 2} gives " Parametros
            // Respuesta 0: a Parametros Respuesta 1: 2"; a null or empty array logs the no-result
            // text instead.
            string log = string.Empty;
            if (resp != null && resp.Length > 0)
            {
                for (int i = 0; i < resp.Length; i++)
                {
                    log = log + " Parametros Respuesta " + i + ": " + resp[i];
                }
            }
            else
                log = "El servicio no trajo resultado";
            // The log line is only written when IS_PERSISTE_ERROR is true, but the text above is
            // built either way.
            if (IS_PERSISTE_ERROR)
                LoggingInFile(log, Environment.MachineName, FuncionesEstaticas.ObtenerIP(), "Ejecutando servicio " + nombreServicio);
        }

        /// <summary>
        /// Método para guardar respuesta servicios
        /// resp
        /// nombreServicio
        /// </summary>
        /// <param name="resp"></param>
        /// <param name="nombreServicio"></param>
        public static void GuardarRespServicios(string resp, string nombreServicio)
        {
            // Logged under the same IS_PERSISTE_ERROR rule as the array overload, with the service
            // name in the extra-information argument.
            if (IS_PERSISTE_ERROR)
                LoggingInFile("Respuesta servicio: " + resp, Environment.MachineName, FuncionesEstaticas.ObtenerIP(), "Ejecutando servicio " + nombreServicio);
        }

        /// <summary>
        /// Método para limpiar cache
        /// </summary>
        public static void LimpiarCache()
        {
            // Outside a web request there is no HttpContext, and nothing is removed.
            if (System.Web.HttpContext.Current != null)
            {
                // Itera sobre todos los elementos en la caché 
                System.Collections.IDictionaryEnumerator enumerator = System.Web.HttpContext.Current.Cache.GetEnumerator();
                // Each entry is removed by its key's string form as the enumeration advances,
                // which empties the application cache for every user, not just the current one.
                while (enumerator.MoveNext())
                    System.Web.HttpContext.Current.Cache.Remove(enumerator.Key.ToString());
            }
        }

        /// <summary>
        /// Método que retorna la ruta del archivo de conexiones dependiendo del producto.
        /// </summary>
        /// <param name="pRequestMessage"></param>
        /// <returns></returns>
        public static string ObtenerRutaArchivoConexiones(RequestMessage pRequestMessage)
        {
            // BPM shares the SEVEN connections file, and an unknown product yields "".
            // Deserializar then finds no file at that empty path and returns null.
            string nombreArchivo = "";

            switch (pRequestMessage.Producto.ToUpper())
            {
                case "SEVEN":
                    nombreArchivo = RUTA_XML_CONEXIONES_SEVEN;
                    break;
                case "KACTUS":
                    nombreArchivo = RUTA_XML_CONEXIONES_KACTUS;
                    break;
                case "HOSVITAL":
                    nombreArchivo = RUTA_XML_CONEXIONES_HOSVITAL;
                    break;
                case "BPM":
                    nombreArchivo = RUTA_XML_CONEXIONES_SEVEN;
                    break;
            }
            return nombreArchivo;
        }

        /// <summary>
        /// Método para obtener usuario y contraseña a partir del usuario enviado.
        /// </summary>
        /// <param name="pRequestMessage"></param>
        /// <returns></returns>
        public static RequestMessage ObtenerCredenciales(RequestMessage pRequestMessage)
        {
            // A request that already carries a password is returned untouched, so the split below
            // happens at most once per request.
            if (!string.IsNullOrEmpty(pRequestMessage.Contrasena))
                return pRequestMessage;

            // Only an exact two-part "user:password" value is split, with both parts trimmed; for
            // example, "u1 : p1" becomes "u1" and "p1". Zero or two or more colons leave the
            // request unchanged, and the same instance is changed in place and returned.
            string[] array = pRequestMessage.Usuario.Split(':');
            if (array != null && array.Length == 2)
            {
                pRequestMessage.Usuario = !string.IsNullOrEmpty(array[0]) ? array[0].Trim() : "";
                pRequestMessage.Contrasena = !string.IsNullOrEmpty(array[1]) ? array[1].Trim() : "";
            }
            return pRequestMessage;
        }

        /// <summary>
        /// Método para obtener la tabla extendida según el producto.
        /// </summary>
        /// <param name="producto"></param>
        /// <returns></returns>
        public static string ObtenerNombreTablaExtendida(string producto)
        {
            // SEVEN, KACTUS and BPM share OP_RUTIE, while HOSVITAL and unknown products get "".
            // Producto must be non-null because of ToUpper.
            string nombreTabla = "";
            switch (producto.ToUpper())
            {
                case "SEVEN":
                    nombreTabla = "OP_RUTIE";
                    break;

                case "KACTUS":
                    nombreTabla = "OP_RUTIE";
                    break;

                case "HOSVITAL":
                    nombreTabla = "";
                    break;

                case "BPM":
                    nombreTabla = "OP_RUTIE";
                    break;

                default:
                    nombreTabla = "";
                    break;
            }
            return nombreTabla;
        }

        /// <summary>
        /// Método para obtener la tabla de Item según el producto.
        /// </summary>
        /// <param name="producto"></param>
        /// <returns></returns>
        public static string ObtenerNombreTablaItem(string producto)
        {
            // SEVEN and BPM use the GN_ tables while KACTUS uses OP_; HOSVITAL and unknown
            // products get "".
            string nombreTabla = "";
            switch (producto.ToUpper())
            {
                case "SEVEN":
                    nombreTabla = "GN_ITEMS";
                    break;

                case "KACTUS":
                    nombreTabla = "OP_ITEMS";
                    break;

                case "HOSVITAL":
                    nombreTabla = "";
                    break;

                case "BPM":
                    nombreTabla = "GN_ITEMS";
                    break;

                default:
                    nombreTabla = "";
                    break;
            }
            return nombreTabla;
        }

        /// <summary>
        /// Método para obtener la tabla de t-item según el producto.
        /// </summary>
        /// <param name="producto"></param>
        /// <returns></returns>
        public static string ObtenerNombreTablaTitem(string producto)
        {
            // Follows the same mapping as ObtenerNombreTablaItem, but for the TITEM tables.
            string nombreTabla = "";
            switch (producto.ToUpper())
            {
                case "SEVEN":
                    nombreTabla = "GN_TITEM";
                    break;

                case "KACTUS":
                    nombreTabla = "OP_TITEM";
                    break;

                case "HOSVITAL":
                    nombreTabla = "";
                    break;

                case "BPM":
                    nombreTabla = "GN_TITEM";
                    break;

                default:
                    nombreTabla = "";
                    break;
            }
            return nombreTabla;
        }

        public static void ReadWriteStream(Stream readStream, Stream writeStream)
        {
            // Copies in 256-byte chunks until Read returns 0. For example, a 600-byte source is
            // written as 256, 256 and 88 bytes.
            int Length = 256;
            Byte[] buffer = new Byte[Length];
            int bytesRead = readStream.Read(buffer, 0, Length);
            // write the required bytes
            while (bytesRead > 0)
            {
                writeStream.Write(buffer, 0, bytesRead);
                bytesRead = readStream.Read(buffer, 0, Length);
            }
            // Both streams are closed before returning, so the caller cannot reuse either one
            // afterwards, even the destination.
            readStream.Close();
            writeStream.Close();
        }

        public static string ObtenerNombreMes(int mes)
        {
            // The empty first slot lets the month number index the array directly, so 3 gives
            // "Marzo"; values outside 1 to 12 return "".
            string[] meses = { "", "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre" };
            string mesNombre = "";

            if (mes > 0 && mes < 13)
            {
                mesNombre = meses[mes];
            }
            return mesNombre;
        }

        public static string ObtenerContenido(string pathXML)
        {
            // A missing file returns "", which Deserializar's own existence check then turns into
            // a default result.
            if (!File.Exists(pathXML)) 
                return "";
            FileStream fs = System.IO.File.OpenRead(pathXML);
            System.IO.StreamReader file = new System.IO.StreamReader(fs);
            string texto = file.ReadToEnd();
            file.Close();
            fs.Close();

            // Text starting with "<?x" in any letter case is taken as plain XML. Anything else is
            // treated as the Base64 form produced by Encriptar and decoded back to XML.
            if (texto.Substring(0, 3).ToLower() != "<?x")
                texto = FuncionesEstaticas.DesEncriptar(texto);
            return texto;
        }

        public static string FijarContenido(string pathXML)
        {
            // Returns the encoded form of the file's text without writing it back. The file must
            // exist, since File.OpenRead throws otherwise.
            FileStream fs = System.IO.File.OpenRead(pathXML);
            System.IO.StreamReader file = new System.IO.StreamReader(fs);
            string texto = file.ReadToEnd();
            file.Close();
            fs.Close();

            texto = FuncionesEstaticas.Encriptar(texto);

            return texto;
        }

        public static string Encriptar(this string pCadenaAencriptar)
        {
            string resultado = string.Empty;
            // Encoding.Unicode produces UTF-16 little-endian bytes, which are then Base64-encoded.
            // For example, "A" becomes the bytes 41 00 and the text "QQA="; no key is involved, so
            // DesEncriptar reverses it exactly.
            byte[] encryted = System.Text.Encoding.Unicode.GetBytes(pCadenaAencriptar);
            resultado = Convert.ToBase64String(encryted);

            return resultado;
        }

        public static string DesEncriptar(this string pCadenaAdesencriptar)
        {
            string result = string.Empty;
            // Reverses Encriptar: Base64 back to bytes, then those bytes read as UTF-16
            // little-endian. Input that is not valid Base64 throws FormatException, which
            // ObtenerContenido does not catch.
            byte[] decryted = Convert.FromBase64String(pCadenaAdesencriptar);
            result = System.Text.Encoding.Unicode.GetString(decryted);

            return result;
        }
    }
}
