namespace ZennoRia
{
    using System.Drawing;
    
    using SYTAREX.UI;
    using SYTAREX.UI.Plastic;
    using SYTAREX.UI.Plastic.Gallery;
    using SYTAREX.UI.Services;

    using ZennoRia.PA;
    using ZennoRia.UTObjects.PhasedArray.Beamsets;

    /// <summary>
    /// Container for static, gallery constructor functions.
    /// </summary>
    internal static class GalleryConstructor
    {
        /// <summary>
        /// Generates a gallery drop down quality control for Focusing configuration control
        /// </summary>
        /// <param name="ItemClicked">Handler for gallery item selection.</param>
        /// <returns>Gallery drop down quality control for Focusing configuration control.</returns>
        public static GalleryDropDown FocusGallery(ItemClickedHandler ItemClicked)
        {
            // Items show in the order they are added, so this order is the order the user sees.
            // The key strings and FocusTypes tags are what the click handler receives to tell the
            // selection apart.
            GalleryDropDown gd = new GalleryDropDown(ItemClicked);
            gd.AddItem("Depth", StaticLocalization.GetLocalizedString("$1596 True Depth"), StaticLocalization.GetLocalizedString("$1597 True depth is the specified distance into the piece parallel to the bottom of the wedge."), Properties.Resources.FocusDepth, true, null, FocusTypes.Depth);
            gd.AddItem("Projection", StaticLocalization.GetLocalizedString("$1594 Projection"), StaticLocalization.GetLocalizedString("$1595 Projection is the specified distance in the piece parallel to the front of the wedge."), Properties.Resources.FocusProjection, true, null, FocusTypes.Projection);
            gd.AddItem("HalfPath", StaticLocalization.GetLocalizedString("$1592 Half Path"), StaticLocalization.GetLocalizedString("$1593 Half Path is the distance along each beam from the point where the beam enters the piece."), Properties.Resources.FocusHalfPath, true, null, FocusTypes.HalfPath);
            // "None" comes last here, but first in the gate gallery. Each list keeps its own order
            // on purpose, so changing one doesn't require changing the other.
            gd.AddItem("None", StaticLocalization.GetLocalizedString("$1598 None"), StaticLocalization.GetLocalizedString("$1599 Do not perform focusing."), Properties.Resources.FocusNone, true, null, FocusTypes.None);
            return gd;
        }
        
        /// <summary>
        /// Generates a gallery drop down quality control for Gating configuration control
        /// </summary>
        /// <param name="ItemClicked">Handler for gallery item selection.</param>
        /// <returns>Gallery drop down quality control for Gating configuration control.</returns>
        public static GalleryDropDown GateGallery(ItemClickedHandler ItemClicked)
        {
            // Each item carries a GateTypes value as its tag. The handler can switch on that tag
            // rather than on the key string.
            GalleryDropDown gd = new GalleryDropDown(ItemClicked);
            gd.AddItem("None", StaticLocalization.GetLocalizedString("$1598 None"), StaticLocalization.GetLocalizedString("$2302 No Gate."), Properties.Resources.GateNone, true, null, GateTypes.None);
            gd.AddItem("HalfPath", StaticLocalization.GetLocalizedString("$1592 Half Path"), StaticLocalization.GetLocalizedString("$1593 Half Path is the distance along each beam from the point where the beam enters the piece."), Properties.Resources.GateHalfPath2, true, null, GateTypes.HalfPath);
            gd.AddItem("Depth", StaticLocalization.GetLocalizedString("$1596 True Depth"), StaticLocalization.GetLocalizedString("$1597 True depth is the specified distance into the piece parallel to the bottom of the wedge."), Properties.Resources.GateDepth, true, null, GateTypes.Depth);
            return gd;
        }

        /// <summary>
        /// Generates a gallery drop down quality control for Gating configuration control
        /// </summary>
        /// <param name="ItemClicked">Handler for gallery item selection.</param>
        /// <returns>Gallery drop down quality control for Gating configuration control.</returns>
        public static GalleryDropDown GateGalleryFMC(ItemClickedHandler ItemClicked)
        {
            // Unlike the standard gate gallery, these items pass no tag, so a handler can only
            // tell them apart by key. This gallery has no "None" entry.
            GalleryDropDown gd = new GalleryDropDown(ItemClicked);
            gd.AddItem("Depth", StaticLocalization.GetLocalizedString("$1596 True Depth"), StaticLocalization.GetLocalizedString("$1597 True depth is the specified distance into the piece parallel to the bottom of the wedge."), Properties.Resources.GateDepth, true, null);
            // The key "HalfPath" is the same as in the standard gate gallery, but the display name
            // here reads as time from the elements. A handler that reads the key can't tell which
            // gallery it came from unless it knows which gallery it is serving.
            gd.AddItem("HalfPath", StaticLocalization.GetLocalizedString("$2326 Half Path - Time From Elements"), StaticLocalization.GetLocalizedString("$1593 Half Path is the distance along each beam from the point where the beam enters the piece."), Properties.Resources.GateHalfPath2, true, null);
            // This item reuses the GateNone image because it has no image of its own.
            gd.AddItem("TimeFromInterface", StaticLocalization.GetLocalizedString("$2327 Time From Interface"), StaticLocalization.GetLocalizedString("$2328 Time From Interface."), Properties.Resources.GateNone, true, null);
            return gd;
        }

        /// <summary>
        /// Generates a gallery drop down quality control for Piece configuration control
        /// </summary>
        /// <param name="ItemClicked">Handler for gallery item selection.</param>
        /// <returns>Gallery drop down quality control for Piece configuration control.</returns>
        public static GalleryDropDown PieceModeGallery(ItemClickedHandler ItemClicked)
        {
            // Piece items pass neither item nor tag, so the selection is identified only by key:
            // "Plate", "T", "Axial", "Circumferential" or "Custom".
            GalleryDropDown gd = new GalleryDropDown(ItemClicked);
            gd.AddItem("Plate", StaticLocalization.GetLocalizedString("$1287 Plate"), StaticLocalization.GetLocalizedString("$1412 Simple geometry based on thickness, length and width."), Properties.Resources.PickPiecePlate, true);
            // These two strings carry no "$nnnn" prefix, unlike the neighbouring entries, yet they
            // still go through GetLocalizedString.
            gd.AddItem("T", StaticLocalization.GetLocalizedString("T"), StaticLocalization.GetLocalizedString("Piece with two members which are located at angles to each other in the form of the letter T.."), Properties.Resources.PickPieceT, true);
            gd.AddItem("Axial", StaticLocalization.GetLocalizedString("$1296 Axial"), StaticLocalization.GetLocalizedString("$1413 A cylinder based on diameter or thickness, where the weld is made on along the axial length."), Properties.Resources.PickPieceAxial, true);
            gd.AddItem("Circumferential", StaticLocalization.GetLocalizedString("$1762 Circumferential"), StaticLocalization.GetLocalizedString("$1763 A cylinder based on diameter or thickness, where the weld is made on along the circumference."), Properties.Resources.PickPieceCircumferential, true);
            gd.AddItem("Custom", StaticLocalization.GetLocalizedString("$1288 Custom"), StaticLocalization.GetLocalizedString("$1414 User defined piece geometry drawn by user using CAD tools."), Properties.Resources.PickPieceCustom, true);
            return gd;
        }

        /// <summary>
        /// Generates a gallery drop down quality control for Wedge configuration control
        /// </summary>
        /// <param name="ItemClicked">Handler for gallery item selection.</param>
        /// <returns>Gallery drop down quality control for Wedge configuration control.</returns>
        public static GalleryDropDown WedgeModeGallery(ItemClickedHandler ItemClicked)
        {
            // Wedge items are identified only by key: "Wedge", "Contact" or "Immersion". The key
            // "Wedge" differs from its display name, "Block Wedge".
            GalleryDropDown gd = new GalleryDropDown(ItemClicked);
            gd.AddItem("Wedge", StaticLocalization.GetLocalizedString("$1461 Block Wedge"), StaticLocalization.GetLocalizedString("$1462 Transducer is attached to a wedge which is placed in contact with the piece."), Properties.Resources.WedgeModeBlock, true);
            gd.AddItem("Contact", StaticLocalization.GetLocalizedString("$1463 Contact"), StaticLocalization.GetLocalizedString("$1464 Transducer is placed in direct contact with the piece."), Properties.Resources.WedgeModeContact, true);
            gd.AddItem("Immersion", StaticLocalization.GetLocalizedString("$1465 Immersion"), StaticLocalization.GetLocalizedString("$1466 Transducer is suspended above the piece in an immersion tank."), Properties.Resources.WedgeModeImersion, true);
            return gd;
        }
        
        /// <summary>
        /// Generates a gallery drop down quality control for Beamset configuration control
        /// </summary>
        /// <param name="probe">Probe information.</param>
        /// <param name="ItemClicked">Handler for gallery item selection.</param>
        /// <returns>Gallery drop down quality control for Beamset configuration control.</returns>
        public static GalleryDropDown BeamsetGallery(PAProbe probe, ItemClickedHandler ItemClicked)
        {
            // Beamset types the probe can't accept are still listed and still visible; only their
            // icon is greyed. So greying is a visual hint, and selection is not blocked by this
            // gallery.
            System.Func<string, Bitmap, Bitmap> GetBeamSetBitmap = (s, b) =>
            {
                // The string passed here must match the key given to AddItem, because
                // AllowAddBeamset is asked about that same type name.
                if (PABeamset3DAllowed.AllowAddBeamset(probe, s))
                {
                    return b;
                }
                else
                {
                    // Only disallowed types get a grey copy. Allowed types reuse the resource
                    // bitmap unchanged.
                    return b.GrayScale();
                }
            };

            // This gallery is built fresh for a given probe. If the probe changes, it has to be
            // rebuilt before the icon greying reflects the new probe.
            GalleryDropDown gd = new GalleryDropDown(ItemClicked);

            // Add the "Single" beamset type to the gallery.
            gd.AddItem(
                Key: "Single",
                Caption: StaticLocalization.GetLocalizedString("$1456 Single Beam Beamset"),
                Descrtiption: StaticLocalization.GetLocalizedString("$1457 Single Beam Beamsets renders a single beam from a defined set of elements at a specified refracted angle.  Useful for developing zonal techniques."),
                Image: GetBeamSetBitmap(
                    "Single",
                    Properties.Resources.BSSingle),
                Active: true);

            // Add the "Linear" beamset type to the gallery.
            gd.AddItem(
                Key: "Linear",
                Caption: StaticLocalization.GetLocalizedString("$1147 Linear Beamset"),
                Descrtiption: StaticLocalization.GetLocalizedString("$1148 Linear Beamsets allow a number of focal laws to be drawn from different elements with a common refracted angle."),
                Image: GetBeamSetBitmap(
                    "Linear",
                    Properties.Resources.BSLinear),
                Active: true);

            // Add the "Sectorial" beamset type to the gallery.
            gd.AddItem(
                Key: "Sectorial",
                Caption: StaticLocalization.GetLocalizedString("$1151 Sectorial Beamset"),
                Descrtiption: StaticLocalization.GetLocalizedString("$1152 Sectorial Beamsets allow a number of focal laws to be drawn from a set of elements with a range of refracted angles."),
                Image: GetBeamSetBitmap(
                    "Sectorial",
                    Properties.Resources.BSSectorial),
                Active: true);

            // Add the "Spread" beamset type to the gallery.
            gd.AddItem(
                Key: "Spread",
                Caption: StaticLocalization.GetLocalizedString("$1458 Linear Spread Beamset"),
                Descrtiption: StaticLocalization.GetLocalizedString("$1459 Linear Spread  Beamsets allow a number of focal laws to be drawn from different elements with a range pf refracted angles.."),
                Image: GetBeamSetBitmap(
                    "Spread",
                    Properties.Resources.BSSpread),
                Active: true);

            // Add the "Zonal" beamset type to the gallery.
            gd.AddItem(
                Key: "Zonal",
                Caption: StaticLocalization.GetLocalizedString("$1565 Zonal Beamset"),
                Descrtiption: StaticLocalization.GetLocalizedString("$1566 Zonal Beamsets"),
                Image: GetBeamSetBitmap(
                    "Zonal",
                    Properties.Resources.BSZonal),
                Active: true);

            // Add the "FMC" beamset type to the gallery.
            gd.AddItem(
                Key: "FMC",
                Caption: StaticLocalization.GetLocalizedString("Full Matrix Capture"),
                Descrtiption: StaticLocalization.GetLocalizedString(
                    "Full matrix capture (FMC) is a specific data-acquisition process using ultrasonic phased-array probes.\r\n" +
                    "For an array of N elements, each element is successively used as transmitter, while all other elements are used receivers."),
                Image: GetBeamSetBitmap(
                    "FMC",
                    Properties.Resources.BSFMC),
                Active: true);

            // Add the "Reference" beamset type to the gallery.
            gd.AddItem(
                Key: "Reference",
                Caption: StaticLocalization.GetLocalizedString("$1149 Reference Beamset"),
                Descrtiption: StaticLocalization.GetLocalizedString("$1150 Reference Beamsets provide additional drawing annotations."),
                Image: GetBeamSetBitmap(
                    "Reference",
                    Properties.Resources.BSReference),
                Active: true);

            // Every item is visible: true, whether or not it is allowed.
            return gd;
        }

        /// <summary>
        /// Generates a gallery drop down quality control for Transmit Focal Mode configuration control
        /// </summary>
        /// <param name="ItemClicked">Handler for gallery item selection.</param>
        /// <returns>Gallery drop down quality control for Transmit Focal Mode configuration control.</returns>
        public static GalleryDropDown TXFMCSoundPaths(ItemClickedHandler ItemClicked)
        {
            // Each key is the enum name from FMCSoundModes.ToString(), so renaming an enum member
            // changes the key the handler sees. The enum value also travels as the tag.
            GalleryDropDown gd = new GalleryDropDown(ItemClicked);
            gd.AddItem(FMCSoundModes.Shear.ToString(), StaticLocalization.GetLocalizedString("$$$$ Shear"), StaticLocalization.GetLocalizedString("$$$$ Shear"), Properties.Resources.SoundPathTXShear, true, null, FMCSoundModes.Shear);
            gd.AddItem(FMCSoundModes.Compression.ToString(), StaticLocalization.GetLocalizedString("$$$$ Compression"), StaticLocalization.GetLocalizedString("$$$$ Compression"), Properties.Resources.SoundPathTXComp, true, null, FMCSoundModes.Compression);
            gd.AddItem(FMCSoundModes.ShearShear.ToString(), StaticLocalization.GetLocalizedString("$$$$ Shear - Shear"), StaticLocalization.GetLocalizedString("$$$$ Shear - Shear"), Properties.Resources.SoundPathTXShearShear, true, null, FMCSoundModes.ShearShear);
            gd.AddItem(FMCSoundModes.CompressionCompression.ToString(), StaticLocalization.GetLocalizedString("$$$$ Compression - Compression"), StaticLocalization.GetLocalizedString("$$$$ Compression - Compression"), Properties.Resources.SoundPathTXCompComp, true, null, FMCSoundModes.CompressionCompression);
            return gd;
        }

        /// <summary>
        /// Generates a gallery drop down quality control for Reception Focal Mode configuration control
        /// </summary>
        /// <param name="ItemClicked">Handler for gallery item selection.</param>
        /// <returns>Gallery drop down quality control for Reception Focal Mode configuration control.</returns>
        public static GalleryDropDown RXFMCSoundPaths(ItemClickedHandler ItemClicked)
        {
            // These are the same keys, tags and order as the transmit gallery; only the images
            // differ. A handler can therefore treat transmit and receive selections the same way.
            GalleryDropDown gd = new GalleryDropDown(ItemClicked);
            gd.AddItem(FMCSoundModes.Shear.ToString(), StaticLocalization.GetLocalizedString("$$$$ Shear"), StaticLocalization.GetLocalizedString("$$$$ Shear"), Properties.Resources.SoundPathRXShear, true, null, FMCSoundModes.Shear);
            gd.AddItem(FMCSoundModes.Compression.ToString(), StaticLocalization.GetLocalizedString("$$$$ Compression"), StaticLocalization.GetLocalizedString("$$$$ Compression"), Properties.Resources.SoundPathRXComp, true, null, FMCSoundModes.Compression);
            gd.AddItem(FMCSoundModes.ShearShear.ToString(), StaticLocalization.GetLocalizedString("$$$$ Shear - Shear"), StaticLocalization.GetLocalizedString("$$$$ Shear - Shear"), Properties.Resources.SoundPathRXShearShear, true, null, FMCSoundModes.ShearShear);
            gd.AddItem(FMCSoundModes.CompressionCompression.ToString(), StaticLocalization.GetLocalizedString("$$$$ Compression - Compression"), StaticLocalization.GetLocalizedString("$$$$ Compression - Compression"), Properties.Resources.SoundPathRXCompComp, true, null, FMCSoundModes.CompressionCompression);
            return gd;
        }

        /// <summary>
        /// Generates a gallery drop down quality control for Ultrasonic Field Mode configuration control.
        /// </summary>
        /// <param name="ItemClicked">Handler for gallery item selection.</param>
        /// <returns>Gallery drop down quality control for Ultrasonic Field Mode configuration control.</returns>
        public static GalleryDropDown AscanParallelBeams(ItemClickedHandler ItemClicked)
        {
            // The tag is a bool: true means parallel beams and false means spread beams. A handler
            // that casts the tag relies on this.
            var gd = new GalleryDropDown(ItemClicked);

            // Parallel beams are listed first.
            gd.AddItem(
                Key: "Parallel Beams",
                Caption: StaticLocalization.GetLocalizedString("$$$$ Parallel Beams"),
                Descrtiption: StaticLocalization.GetLocalizedString("$$$$ This mode will only simulate beams emenating perpendicular to the transducer, which requires less beams."),
                Image: Properties.Resources.ascanParallelBeamsSmall,
                Active: true,
                OnClick: null,
                Tag: true);

            gd.AddItem(
                Key: "Spread Beams",
                Caption: StaticLocalization.GetLocalizedString("$$$$ Spread Beams"),
                Descrtiption: StaticLocalization.GetLocalizedString("$$$$ This mode will simulate beams emenating from the transducer in multiple angles, which will catch more reflectors."),
                Image: Properties.Resources.ascanMultiAngleBeamsSmall,
                Active: true,
                OnClick: null,
                Tag: false);

            return gd;
        }
    }
}
