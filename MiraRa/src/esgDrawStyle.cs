/*
 * Declares a drawing-style class with only an empty constructor and no state.
 */
namespace MiraRa
{    
    public class esgDrawStyle
    {
        public esgDrawStyle()
        {
        }
    }
}
