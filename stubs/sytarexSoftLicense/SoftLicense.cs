// Stand-in for the software activation client (sytarexSoftLicense.SoftLicense), written from the calls
// in 001 beam_tool_sharpEvo.cs, BeamToolView.2.cs, BeamToolView.3.cs, SoftLocked.cs and
// frmAddOnManager.cs. There is no licence server here: it activates nothing, answers level None,
// gives no trial and caches no feature key.
using System;

namespace sytarexSoftLicense
{
    public class SoftLicense
    {
        /// <summary>How far a product is activated.</summary>
        public enum ActivationLevels
        {
            None,
            Trial,
            Indefinite
        }

        public SoftLicense(string product, string efid)
        {
            ProductName = product;
            this.efid = efid;
        }

        public string ProductName { get; set; }

        /// <summary>The feature id the product is licensed under.</summary>
        readonly string efid;

        /// <summary>Whether a trial may be granted; no trial is granted here in any case.</summary>
        public bool AllowTrial { get; set; }

        /// <summary>The serial number of the activation; there is none, so it is empty.</summary>
        public string SerialNumber => string.Empty;

        /// <summary>
        /// Would activate the product with the licence server. No server is available, so the
        /// answer is always ActivationLevels.None.
        /// </summary>
        public ActivationLevels Active()
        {
            return ActivationLevels.None;
        }

        /// <summary>
        /// Would give the activation back to the licence server. Nothing is activated, so the
        /// answer is false.
        /// </summary>
        public bool DeActivate()
        {
            return false;
        }

        /// <summary>
        /// Would store a feature key for the licence server to check. With no server to check it,
        /// the key is not kept.
        /// </summary>
        public void AddSoftwareFeatureToCache(string featureKey)
        {
        }

        /// <summary>
        /// Whether the full trial period is running. No trial was ever granted: the answer is
        /// false, availableUntil is DateTime.MinValue and daysRemaining is 0.
        /// </summary>
        public bool FullTrialPeriodActive(out DateTime availableUntil, out int daysRemaining)
        {
            availableUntil = DateTime.MinValue;
            daysRemaining = 0;
            return false;
        }
    }
}
