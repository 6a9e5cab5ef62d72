namespace Ophelia.Server.Domain.Model
{
    /// <summary>
    /// Petición que reciben las operaciones del servidor.
    /// </summary>
    public class RequestMessage
    {
        public string Producto { get; set; }

        public string Usuario { get; set; }

        public string Contrasena { get; set; }
    }
}
