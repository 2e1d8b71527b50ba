/*
 * Holds an ordered list of zonal phased-array beams for one probe, along with a small properties
 * form that exposes its window through IBeamForm. ZonalSolver rebuilds the beams, either all of
 * them or one at a time, and rotary positions are carried across each rebuild by beam label.
 * Weld-zone and probe changes either trigger a re-solve when auto-solve is on, or else prune beams
 * and raise BeamsChanged. Rendering first checks each beam against its weld zone's side, dropping
 * beams on the opposite side and mirroring symmetric targets for a right-side probe, then merges
 * the per-beam results. The set round-trips through XML with its beams nested under a Beams
 * element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using ZennoRia.UTObjects.PhasedArray;
using ZennoRia.UTObjects.Weld;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI;

namespace ZennoRia.PA
{
    public partial class frmBSZonal : TransparentMoveForm, IBeamForm
    {
        /// <summary>
        /// Explicit IBeamForm members forward to the form's own Visible, Location, Show and Close,
        /// so code holding only the interface drives the real window.
        /// </summary>
        bool IBeamForm.Visible { get { return Visible; } set { Visible = value; } }

        System.Drawing.Point IBeamForm.Location { get { return Location; } set { Location = value; } }

        void IBeamForm.Show(IWin32Window owner)
        {
            base.Show(owner);
        }

        void IBeamForm.Close()
        {
            base.Close();
        }
    }

    public class PABeamsetZonal : PABeamset, IDisposable
    {
        public event EventHandler BeamsChanged;
        /// <summary>
        /// Order matters: MoveBeamUp/MoveBeamDown, insert positions and single-beam solving all
        /// work by index in this list.
        /// </summary>
        internal List<PABeamZonal> _beamsets = new List<PABeamZonal>();
        bool _autoSolve = false;

        frmBSZonal _form;

        /// <summary>
        /// Subscribes to weld-editor and probe events, so Dispose must run to unhook them; until
        /// then both handlers keep firing for this set.
        /// </summary>
        public PABeamsetZonal(SubjectPiece theSubjectPiece, PAProbe theProbe)
          : base(theSubjectPiece, theProbe)
        {
            ApertureElements = 8;
            NumBeams = 1;
            Controller.WeldEditor.ZonesChanged += objWeldEditor_ZonesChanged;
            theProbe.ValueChanged += theProbe_ValueChanged;
        }

        public void Dispose()
        {
            Controller.WeldEditor.ZonesChanged -= objWeldEditor_ZonesChanged;
            Probe.ValueChanged -= theProbe_ValueChanged;
            // The form exists only after NewBeamsetPropertiesForm has been called, hence the null
            // check.
            if(_form != null) _form.Dispose();
        }


        public override bool Supports3DMode { get { return true; } }

        /// <summary>
        /// Stays OK until the first Solve, then holds whatever the solver last returned.
        /// </summary>
        public ZonalSolverAllowedState SolverAllowedState { get; private set; } = ZonalSolverAllowedState.OK;

        public bool AutoSolve
        {
            get { return _autoSolve; }
            set
            {
                _autoSolve = value;
            }
        }

        public List<PABeamZonal> Beams
        { get { return _beamsets; } }

        /// <summary>
        /// Only the sign of FrontPosition counts: -10 gives Left, while 0 or 25 give Right.
        /// </summary>
        public UTObjects.Weld.WeldZone.ZoneSides Side
        { get { return Probe.FrontPosition < 0 ? UTObjects.Weld.WeldZone.ZoneSides.Left : UTObjects.Weld.WeldZone.ZoneSides.Right; } }

        public void Solve(PABeamZonal solveBeam = null)
        {
            // Without geometry the list is left untouched and no event or render request is
            // raised.
            if (Controller.AllGeometry == null) return;

            // Keyed by label, so of two beams sharing a label only the later one's rotary position
            // survives.
            Dictionary<string, double> savedRotary = new Dictionary<string, double>();
            foreach (PABeamZonal a in _beamsets)
                savedRotary[a.Label] = a.RotaryPosition;

            // A full solve clears the list and lets the solver refill it.
            if (solveBeam == null) //recalc all
            {
                this._beamsets.Clear();
                ZonalSolver solver = new ZonalSolver(this);
                SolverAllowedState = solver.SolveBeams();
            }
            else
            {
                // solveBeam must be in the list; otherwise IndexOf gives -1 and RemoveAt throws
                // ArgumentOutOfRangeException.
                int index = _beamsets.IndexOf(solveBeam);
                _beamsets.RemoveAt(index);
                ZonalSolver solver = new ZonalSolver(this);
                // The removed beam and its former index both go to the solver.
                SolverAllowedState = solver.SolveBeams(solveBeam, index);
            }

            // Only beams whose label matches a saved one get their rotary position back; new
            // labels keep the solver's value.
            foreach (PABeamZonal a in _beamsets)
                if (savedRotary.ContainsKey(a.Label))
                    a.RotaryPosition = savedRotary[a.Label];

            RaiseBeamsChanged();
            Controller.RequestRender();
        }

        public PABeamZonal AddBeam()
        {
            // Appends at the end of the list.
            return AddBeam(_beamsets.Count);
        }

        public PABeamZonal AddBeam(int insertAt)
        {
            // New beams default to shear, 55 degrees refracted, 12 elements, and half-path focus
            // and gate without reflection; insertAt must lie in 0..Count or Insert throws.
            PABeamZonal newBeam = new PABeamZonal(SubjectPiece, Probe);
            newBeam.VelocityMode = VelocityModes.Shear;
            newBeam.RefractedAngle = 55d;
            newBeam.ApertureElements = 12;
            newBeam.FocusType = FocusTypes.HalfPath;
            newBeam.GateType = GateTypes.HalfPath;
            newBeam.GateReflect = false;
            _beamsets.Insert(insertAt, newBeam);

            return newBeam;
        }

        public void AddBeam(PABeamZonal newBeam)
        {
            AddBeam(newBeam, _beamsets.Count);
        }

        public void AddBeam(PABeamZonal newBeam, int insertAt)
        {
            _beamsets.Insert(insertAt, newBeam);
        }

        public void MoveBeamUp(PABeamZonal selectedBeam)
        {
            // Example: with [A,B,C], moving C gives index 1; removing C and inserting at 1 yields
            // [A,C,B]. For the first beam the index is -1, so nothing moves.
            int index = _beamsets.IndexOf(selectedBeam) - 1;
            if (index < 0)
                return;  // no change required

            _beamsets.Remove(selectedBeam);
            _beamsets.Insert(index, selectedBeam);
        }

        public void MoveBeamDown(PABeamZonal selectedBeam)
        {
            // Example: with [A,B,C], moving A gives index 1; removing A leaves [B,C], and
            // inserting at 1 yields [B,A,C]. The last beam returns unchanged.
            int index = _beamsets.IndexOf(selectedBeam) + 1;
            if (index >= _beamsets.Count)
                return;  // no change required

            _beamsets.Remove(selectedBeam);
            _beamsets.Insert(index, selectedBeam);
        }

        public override System.Drawing.Bitmap Glyph
        {
            get { return ZennoRia.Properties.Resources.beamZonal; }
        }

        public override PABeamset Clone()
        {
            // The clone is built through the constructor, so it subscribes to the same events and
            // needs its own Dispose.
            PABeamsetZonal newSet = new PABeamsetZonal(SubjectPiece, Probe);
            newSet.Copy(this);
            return newSet;
        }

        /// <summary>
        /// Cloned beams are appended after any beams this set already holds; the list is not
        /// cleared first.
        /// </summary>
        public void Copy(PABeamsetZonal source)
        {
            base.Copy(source);

            _autoSolve = source._autoSolve;

            foreach (PABeamZonal newBeam in source.Beams)
            {
                PABeamZonal theNewBeam = (PABeamZonal)newBeam.Clone();
                AddBeam(theNewBeam);
            }
        }

        /// <summary>
        /// An empty set counts as valid; the first beam that fails either check ends the loop.
        /// </summary>
        public override bool IsValid()
        {
            foreach (PABeamZonal beam in Beams)
            {
                if (beam.IsValid() == false)
                    return false;

                if (beam.ValidateElements(false) == false)
                    return false;
            }

            return true;
        }

        public override void FitToTransducer()
        {
            foreach (PABeamZonal beam in _beamsets)
            {
                beam.FitToTransducer();
            }
        }

        public override void ResetShowElementsSelection()
        {
            // Clears the flag on the set itself and on every beam.
            ShowElements = false;
            foreach (PABeamZonal asb in _beamsets)
            {
                asb.ShowElements = false;
            }
        }

        public override string AutoLabel()
        {
            return "Zonal";
        }

        public override BeamsetRenderResult RenderToLayer()
        {
            // Hidden sets are drawn only while the controller ignores render visibility, and only
            // in 2D beamset mode.
            if (DisplayOnDrawing == false && Controller.IgnoreRenderVisibility == false)
                return BeamsetRenderResult.Empty;

            if (Probe.Is2DModeForBeamsets == false)
                return BeamsetRenderResult.Empty;

            return RenderToLayer2(null, null);
        }

        public override BeamsetRenderResult RenderToLayer2(BeamCorrection correction, ZennoRia.Modules.FocalLaw.FocalLawFinderSettings finderSettings, int Alpha = 255)
        {
            // This check against zone sides runs only when FrontPosition is non-zero; at exactly
            // zero no beam is pruned or retargeted.
            if (Probe.FrontPosition != 0)
            {
                var toRemove = new List<PABeamZonal>();
                foreach (var bm in _beamsets)
                {
                    var z = Controller.Document.SubjectPiece.AdvancedWeldBevel.GetZoneByName(bm.ZoneName);
                    // Beams whose zone name is not found are kept here; the ZonesChanged handler
                    // removes them when auto-solve is off.
                    if (z == null)
                    {
                        continue;
                    }
                    // A beam aimed at a one-sided zone on the opposite side of the probe is
                    // dropped.
                    if (z.Side == WeldZone.ZoneSides.Left && Side == WeldZone.ZoneSides.Right)
                        toRemove.Add(bm);
                    if (z.Side == WeldZone.ZoneSides.Right && Side == WeldZone.ZoneSides.Left)
                        toRemove.Add(bm);

                    if (z.Side == WeldZone.ZoneSides.Symmetric && Side == WeldZone.ZoneSides.Left)
                    {
                        bm.Target = z.Target;
                        bm.TargetAngle = z.Angle;
                        bm.TargetSide = z.Side;
                    }
                    // Symmetric zones are mirrored for a right-side probe: a target of (5, 3) at
                    // 30 degrees becomes (-5, 3) at -30 degrees.
                    if (z.Side == WeldZone.ZoneSides.Symmetric && Side == WeldZone.ZoneSides.Right)
                    {
                        esgPoint t = new esgPoint(-z.TargetX, z.TargetY);
                        bm.Target = t;
                        bm.TargetAngle = -z.Angle;
                        bm.TargetSide = z.Side;
                    }
                }

                // Removal waits until after the loop, because changing a List during foreach
                // throws.
                foreach (var bm in toRemove)
                    _beamsets.Remove(bm);

                if (toRemove.Count > 0)
                    RaiseBeamsChanged();
            }

            // Each beam's result is merged into an accumulator that starts empty, so no beams
            // gives an empty result.
            BeamsetRenderResult result = BeamsetRenderResult.Empty;
            foreach (PABeamZonal beamset in _beamsets)
                result = result.MergeWith(beamset.RenderToLayer());
            return result;
        }

        private void RaiseBeamsChanged()
        {
            // Listeners get null EventArgs, not EventArgs.Empty.
            if (BeamsChanged != null)
                BeamsChanged(this, null);
        }

        /// <summary>
        /// With auto-solve on, Solve raises BeamsChanged itself, so listeners hear one event on
        /// either path.
        /// </summary>
        public override void UpdateCalculatedBeams()
        {
            if (_autoSolve)
            {
                Solve();
            }
            else
            {
                RaiseBeamsChanged();
            }

        }

        internal override IBeamForm NewBeamsetPropertiesForm()
        {
            // Each call makes a new form and replaces the stored one, and Dispose only disposes
            // the latest.
            _form = new frmBSZonal();
            return _form;
        }

        void objWeldEditor_ZonesChanged(object sender, EventArgs e)
        {
            if (_autoSolve)
            {
                Solve();
            }
            else
            {
                // Without auto-solve, only beams whose zone no longer exists are removed; all
                // others keep their old targets.
                var toRemove = new List<PABeamZonal>();
                foreach (var bm in _beamsets)
                {
                    var z = Controller.Document.SubjectPiece.AdvancedWeldBevel.GetZoneByName(bm.ZoneName);
                    if (z == null)
                        toRemove.Add(bm);
                }

                foreach (var bm in toRemove)
                    _beamsets.Remove(bm);

                if (toRemove.Count > 0)
                    RaiseBeamsChanged();
            }
        }

        /// <summary>
        /// A probe change either re-solves or simply tells listeners, leaving the beams as they
        /// are.
        /// </summary>
        private void theProbe_ValueChanged()
        {
            if (_autoSolve)
            {
                Solve();
            }
            else
            {
                RaiseBeamsChanged();
            }
        }

        public override XmlElement BuildXMLNode(XmlDocument doc)
        {
            // Layout: base attributes, then AutoSolve, then a Beams child with one node per beam
            // in list order; BeamsetType is put first among the attributes.
            XmlElement root = BuildXMLBaseNode(doc);

            root.AddAttribute("AutoSolve", _autoSolve);

            XmlElement beams = doc.CreateElement("Beams");

            root.AppendChild(beams);
            foreach (PABeamZonal beam in _beamsets)
            {
                XmlElement beamNode = beam.BuildXMLNode(doc);
                beams.AppendChild(beamNode);
            }
            root.AddFirstAttribute("BeamsetType", "utBeamsetZonal");
            return root;
        }

        public override void ParseXMLNode(XmlElement Node)
        {
            // NumBeams is reset before the type check, so it changes even when the node is
            // rejected.
            NumBeams = 1;

            // A node of any other beamset type is ignored entirely, base fields included.
            if (String.Compare(Node.GetAttribute("BeamsetType"), "utBeamsetZonal") != 0)
                return;

            ParseXMLBaseNode(Node);

            // Beams are read only when an AutoSolve attribute is present, and they are appended to
            // whatever the list already holds.
            if (Node.AttributeExists("AutoSolve"))
            {
                _autoSolve = Node.GetAttributeBool("AutoSolve", true);
                XmlElement bmmetsChld = Node.FindNode("Beams");
                if (bmmetsChld == null) return;
                // Every child of Beams is cast to XmlElement, so a non-element child such as a
                // comment throws InvalidCastException.
                foreach (XmlElement beamNode in bmmetsChld.ChildNodes)
                {
                    PABeamZonal beam = new PABeamZonal(Controller.Document.SubjectPiece, Probe);
                    beam.ParseXMLNode(beamNode);
                    this.Beams.Add(beam);
                }
            }
        }
    }
}
