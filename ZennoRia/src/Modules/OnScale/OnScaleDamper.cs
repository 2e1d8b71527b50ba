/*
 * Builds damping-material JSON objects from a fixed template, changing only the frequency and the
 * two damping values.
 */
namespace ZennoRia.Modules.OnScale
{
    public static class OnScaleDamper
    {
        public const string DamperTemplate = @"
                    {
                        ""dampingDistance"": 0.01,
                        ""damptype"": ""vdmp"",
                        ""dampunits"": ""db"",
                        ""freqdamp"": 1000000,
                        ""freqloss"": 1000000,
                        ""ldamp"": 40,
                        ""name"": ""DAMPER"",
                        ""powerBulkDamp"": 1,
                        ""powerShearDamp"": 1,
                        ""sdamp"": 0
                    }
        ";


        /// <summary>
        /// Parsing the template per call gives a new object each time; freq_hz sets both freqdamp
        /// and freqloss. Example: (2e6, 30, 5) gives 2000000, 2000000, ldamp 30, sdamp 5.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject GetMaterial_vdmp_Jobject(double freq_hz, double compressDamping_dB_per_cm, double shearDamping_dB_per_cm)
        {
            var jObj = Newtonsoft.Json.Linq.JObject.Parse(DamperTemplate);

            jObj["freqdamp"] = freq_hz;
            jObj["freqloss"] = freq_hz;
            jObj["ldamp"] = compressDamping_dB_per_cm;
            jObj["sdamp"] = shearDamping_dB_per_cm;

            return jObj;
        }



    }
}
