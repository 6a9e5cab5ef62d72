namespace Ophelia.Server.Domain.Model
{
    /// <summary>
    /// Respuesta que devuelven las operaciones del servidor.
    /// </summary>
    public class ResponseMessage
    {
        public string Action { get; set; }

        public bool Status { get; set; }

        public ErrorHandler Error { get; set; }

        public string CadenaConexion { get; set; }

        public string Provider { get; set; }

        public string Conexion { get; set; }
    }
}
