/*
 * Implements IesgGraphicCADProperties as seven independent read-write boolean flags with no logic
 * linking them; each starts false.
 */
namespace MiraRa
{
    public class esgGraphicCADProperties : IesgGraphicCADProperties
    {
        public bool LockAspectRatio { get; set; }              
        public bool FitIgnore { get; set; }         
        public bool InEdit { get; set; }           
        public bool Locked { get; set; }           
        public bool Selected { get; set; } 
        public bool Snappable { get; set; } 
        public bool IntersectDynamics { get; set; }

    }
}
