/*
 * Single-field holder whose counter identifier is stored as a string, not a number.
 */
namespace SELDANIA.Model
{
    public class Contador
    {
        public string idContador { get; set; }

        public Contador()
        {
        }
    }
}
