using System;
using System.IO;

namespace Ophelia.Server.Domain.Logging
{
    /// <summary>
    /// Log en archivos: cada método agrega una línea (fecha y hora, luego los valores recibidos)
    /// a su propio archivo del día, en la carpeta Log bajo el directorio base de la aplicación.
    /// </summary>
    public static class Logging
    {
        private static readonly object bloqueo = new object();

        /// <summary>
        /// Registra un error en el archivo Error_aaaaMMdd.log.
        /// </summary>
        public static void LoggingInFile(string pError, string pNombrePC, string pIp, string pInformacionExtra)
        {
            Escribir("Error", pError, pNombrePC, pIp, pInformacionExtra);
        }

        /// <summary>
        /// Registra una consulta en el archivo Query_aaaaMMdd.log.
        /// </summary>
        public static void LoggingQuery(string pQuery, string pNombrePC, string pIp, string pInformacionExtra)
        {
            Escribir("Query", pQuery, pNombrePC, pIp, pInformacionExtra);
        }

        /// <summary>
        /// Registra información en el archivo Info_aaaaMMdd.log.
        /// </summary>
        public static void WriteInfo(string pInfo)
        {
            Escribir("Info", pInfo);
        }

        /// <summary>
        /// Registra la ejecución de un servicio en el archivo Servicio_aaaaMMdd.log.
        /// </summary>
        public static void LoggingInformationExecuteService(string pInfo)
        {
            Escribir("Servicio", pInfo);
        }

        /// <summary>
        /// Agrega la línea al archivo del día, creando la carpeta cuando falta.
        /// </summary>
        private static void Escribir(string pTipo, params string[] pValores)
        {
            DateTime ahora = DateTime.Now;
            string carpeta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            lock (bloqueo)
            {
                Directory.CreateDirectory(carpeta);
                File.AppendAllText(Path.Combine(carpeta, pTipo + "_" + ahora.ToString("yyyyMMdd") + ".log"),
                    ahora.ToString("yyyy-MM-dd HH:mm:ss") + " | " + string.Join(" | ", pValores) + Environment.NewLine);
            }
        }
    }
}
