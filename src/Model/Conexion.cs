namespace Ophelia.Server.Domain.Model
{
    /// <summary>
    /// Entrada del archivo XML de conexiones de un producto.
    /// </summary>
    public class Conexion
    {
        public string Alias { get; set; }

        public string Server { get; set; }

        public string DataBase { get; set; }

        public string Usuario { get; set; }

        public string Password { get; set; }

        public string DriverId { get; set; }
    }
}
