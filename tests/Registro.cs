using System;
using System.IO;
using System.Linq;

namespace Ophelia.Server.Domain.Transversales.Helper.Tests
{
    /// <summary>
    /// Lee los archivos de log que escribe la clase Logging.
    /// </summary>
    public static class Registro
    {
        public static string Leer(string pTipo)
        {
            string carpeta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            return string.Concat(Directory.GetFiles(carpeta, pTipo + "_*.log").Select(File.ReadAllText));
        }
    }
}
