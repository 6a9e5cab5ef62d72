using System;

namespace Ophelia.Server.Domain.Model
{
    /// <summary>
    /// Registro del tiempo de ejecución de un servicio.
    /// </summary>
    public class LogInfoService
    {
        public DateTime Tiempo { get; set; }

        public double Milisegundos { get; set; }

        public string Servicio { get; set; }

        public string Cliente { get; set; }

        public string IP { get; set; }

        public bool Success { get; set; }
    }
}
