using System;
using System.Linq;

namespace NDTLib
{
    public static class Attenuation
    {
        public static double NepersToDb(double nepers)
        {
            // 1 neper is 20/ln 10 dB, about 8.686 dB.
            return nepers * (20.0 / Math.Log(10));
        }

        public static double DbToNepers(double dB)
        {
            return (dB / 20.0) * Math.Log(10);
        }


        // https://en.wikipedia.org/wiki/Attenuation_coefficient#Attenuation_describing_function
        //
        // db_per_unitLength - how much should something be attenuated every unit length  
        // traveldistance_unitLength - how far has the wave travelled in those units
        //
        // Returns a multipler from 0 to 1 based on the distance travelled
        public static double AttenuateByDB(double db_per_unitLength, double travelDistance_unitLength)
        {
            // Amplitude attenuation: 1 dB per unit over 20 units gives 20 dB, a multiplier of 0.1.
            double nepers = DbToNepers(db_per_unitLength);
            return Math.Exp(-travelDistance_unitLength * nepers);
        }

    }

    public class Decibels
    {
        /// <summary>
        /// Amplitude decibels use 20, not 10: 20 dB gives 10 and -6 dB about 0.5.
        /// </summary>
        public static double GetDbMultiplier(double dB)
        {
            return Math.Pow(10.0, dB / 20.0);
        }

        public static float GetDbMultiplierF(double dB)
        {
            return (float)Math.Pow(10.0, dB / 20.0);
        }
    }
}
