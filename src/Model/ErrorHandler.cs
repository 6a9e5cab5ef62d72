namespace Ophelia.Server.Domain.Model
{
    /// <summary>
    /// Error que se devuelve en la respuesta.
    /// </summary>
    public class ErrorHandler
    {
        public string TipoError { get; set; }

        public int CodigoError { get; set; }

        public string MensajeError { get; set; }
    }
}
