/*
 * Holds two beam corrections, a flag and a layer as plain mutable fields, and gives a shallow copy
 * of them all.
 */
using MiraRa;

namespace ZennoRia.Modules.FocalLaw {
    public class FocalLawFinderSettings {


        public esgLayer __testDrawLayer;


        BeamCorrection _toTransducerBeamCorrection;
        public BeamCorrection ToTransducerBeamCorrection {
            get {
                return _toTransducerBeamCorrection;
            }
            set {
                _toTransducerBeamCorrection = value;
            }
        }

        BeamCorrection _fromTransducerBeamCorrection;
        public BeamCorrection FromTransducerBeamCorrection {
            get {
                return _fromTransducerBeamCorrection;
            }
            set {
                _fromTransducerBeamCorrection = value;
            }
        }

        public bool ForceFocusAtEndOfBeamPath = false;
        public FocalLawFinderSettings Clone() {
            // MemberwiseClone copies each field as it stands, so any field that holds a
            // reference-type object is shared with the original. The cast never yields null,
            // because the copy has this object's own runtime type.
            FocalLawFinderSettings result = MemberwiseClone() as FocalLawFinderSettings;
            return result;
        }


    }
}
