namespace Ophelia.Server.Domain.Model
{
    /// <summary>
    /// Entrada del catálogo XML de errores.
    /// </summary>
    public class CodigoError
    {
        public int Codigo { get; set; }

        public string Tipo { get; set; }

        public string Mensaje { get; set; }

        public string AccionRealizar { get; set; }
    }
}
