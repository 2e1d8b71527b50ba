/*
 * Converts millimetres to inches by multiplying by 0.0393700787, which is about 1/25.4.
 */
namespace SYTAREX.Services
{
    public static class UnitConverter
    {
        public static double Millimeters_Inches(double Millimeters)
        {
            return (Millimeters * 0.0393700787);
        }    
    }
    
}
