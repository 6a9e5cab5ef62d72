namespace Ophelia.Server.Domain.Model
{
    /// <summary>
    /// Opción del menú.
    /// </summary>
    public class Menu
    {
        public string IdMenu { get; set; }

        public string IdPadre { get; set; }

        public string Name { get; set; }
    }
}
