namespace Ophelia.Server.Domain.Model
{
    /// <summary>
    /// Acción que pide la petición de un servicio.
    /// </summary>
    public class RestAction
    {
        public string ActionResult { get; set; }
    }
}
