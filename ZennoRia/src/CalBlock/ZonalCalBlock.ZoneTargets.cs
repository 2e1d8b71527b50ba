/*
 * Builds calibration targets for each weld zone, splits target lists into groups of at most two,
 * and draws the block's cross-section outline onto a drawing layer. BuildZoneTargets chooses a
 * builder by zone type. Each target from an enabled builder goes into _autoZoneTargets. Fill, root
 * fill, hot pass, volumetric and volumetric root targets also go into the matching list of the
 * ZoneTargets passed in. CreateOverlappedTargetGroups pairs targets by the distance between their
 * side target lines. RenderEdges draws the outline from _overlapWidth, _thickness and _width,
 * clipped to the layer's extents or to given x bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml.Serialization;
using ZennoRia.UTObjects.Weld;

using ZennoRia.CalBlock;


using MiraRa;
namespace ZennoRia.CalBlock
{      
    public partial class ZonalCalBlock
    {
        /// <summary>
        /// Each zone in uZones gets one target per enabled builder for its type; zones of any other
        /// type are skipped. The stream side is passed to every builder, but volumetric builders
        /// get CalBlockSides.Center as their second side.
        /// </summary>
        private void BuildZoneTargets(ZoneTargets zoneTargets, Dictionary<string,WeldZone> uZones, CalBlockSides stream)
        {
            foreach (WeldZone ewzBase in uZones.Values)
            {
                ZoneTarget zt = null;
                if (ewzBase.Type == WeldZone.ZoneTypes.UpperFill)
                {
                    if (this._capNotch05Builder.Enabled)
                    {
                        // Cap and root notch targets get labels such as "{zone name} 0.5" or
                        // "{zone name} HAZ". They are added only to _autoZoneTargets and not to
                        // any list in zoneTargets.
                        zt = this._capNotch05Builder.BuildCapNotch(this, stream, CalBlockTargetTypes.CapNotch, ewzBase, $"{ewzBase.Name} 0.5");
                        zt.ZoneName = ewzBase.Name;
                        this._autoZoneTargets.Add(zt);
                    }
                    if (this._capNotch10Builder.Enabled)
                    {
                        zt = this._capNotch10Builder.BuildCapNotch(this, stream, CalBlockTargetTypes.CapNotch, ewzBase, $"{ewzBase.Name} 1.0");
                        zt.ZoneName = ewzBase.Name;
                        this._autoZoneTargets.Add(zt);
                    }
                    if (this._capNotchHAZBuilder.Enabled)
                    {
                        zt = this._capNotchHAZBuilder.BuildCapNotch(this, stream, CalBlockTargetTypes.CapHAZ, ewzBase, $"{ewzBase.Name} HAZ");
                        zt.ZoneName = ewzBase.Name;
                        this._autoZoneTargets.Add(zt);
                    }


                }
                else if (ewzBase.Type == WeldZone.ZoneTypes.Root)
                {
                   
                        // A root zone can get up to four notch targets, at 0.5, 1.0 and 1.5 plus
                        // HAZ, one per enabled builder. All four use the same zone.
                        if (this._rootNotch05Builder.Enabled)
                        {
                            zt = this._rootNotch05Builder.BuildRootNotch(this, stream, CalBlockTargetTypes.RootNotch, ewzBase, $"{ewzBase.Name} 0.5");
                            zt.ZoneName = ewzBase.Name;
                            this._autoZoneTargets.Add(zt);
                        }
                        if (this._rootNotch10Builder.Enabled)
                        {
                            zt = this._rootNotch10Builder.BuildRootNotch(this, stream, CalBlockTargetTypes.RootNotch, ewzBase, $"{ewzBase.Name} 1.0");
                            zt.ZoneName = ewzBase.Name;
                            this._autoZoneTargets.Add(zt);
                        }
                        if (this._rootNotch15Builder.Enabled)
                        {
                            zt = this._rootNotch15Builder.BuildRootNotch(this, stream, CalBlockTargetTypes.RootNotch, ewzBase, $"{ewzBase.Name} 1.5");
                            zt.ZoneName = ewzBase.Name;
                            this._autoZoneTargets.Add(zt);
                        }
                        if (this._rootNotchHAZBuilder.Enabled)
                        {
                            zt = this._rootNotchHAZBuilder.BuildRootNotch(this, stream, CalBlockTargetTypes.RootHAZ, ewzBase, $"{ewzBase.Name} HAZ");
                            zt.ZoneName = ewzBase.Name;
                            this._autoZoneTargets.Add(zt);
                        }
                   
                }
                else if (ewzBase.Type == WeldZone.ZoneTypes.Fill)
                {
                    if (this._fillsBuilder.Enabled)
                    {
                        // The builder angle is the complement of the zone's absolute angle. For
                        // example, a zone angle of -30 or 30 gives 60.
                        double angle = 90 - Math.Abs(ewzBase.Angle);
                       
                        zt = this._fillsBuilder.BuildFBH(this, stream,stream, CalBlockTargetTypes.Fill, ewzBase, angle);
                        zt.ZoneName = ewzBase.Name;
                        zoneTargets.Fills.Add(zt);
                        this._autoZoneTargets.Add(zt);
                    }
                }
                else if (ewzBase.Type == WeldZone.ZoneTypes.RootFill)
                {
                    if (this._rootFillsBuilder.Enabled)
                    {
                        double angle = 90 - Math.Abs(ewzBase.Angle);

                        zt = this._rootFillsBuilder.BuildFBH(this, stream, stream, CalBlockTargetTypes.RootFill, ewzBase, angle);
                        zt.ZoneName = ewzBase.Name;
                        zoneTargets.RootFills.Add(zt);
                        this._autoZoneTargets.Add(zt);
                    }
                }
                else if (ewzBase.Type == WeldZone.ZoneTypes.HotPass)
                {
                    if (this._hotPassBuilder.Enabled)
                    {
                     

                        // Hot pass targets take no angle from the zone; NaN is passed in its
                        // place.
                        zt = this._hotPassBuilder.BuildFBH(this, stream, stream, CalBlockTargetTypes.HotPass, ewzBase, double.NaN);
                        zt.ZoneName = ewzBase.Name;
                        zoneTargets.HotPasses.Add(zt);
                        this._autoZoneTargets.Add(zt);
                    }
                }
                else if (ewzBase.Type == WeldZone.ZoneTypes.Volumetric)
                {
                    if (this._volumetricsBuilder.Enabled)
                    {
                        // Angle3 is the default. Zones named "V1" or "V" use Angle, and "V2" uses
                        // Angle2. Any other name, such as "V3", keeps Angle3.
                        double angle = this._volumetricsBuilder.Angle3;
                        if (ewzBase.Name == "V1" || ewzBase.Name == "V")
                            angle = this._volumetricsBuilder.Angle;
                        else if (ewzBase.Name == "V2")
                            angle = this._volumetricsBuilder.Angle2;

                        zt = this._volumetricsBuilder.BuildFBH(this, stream, CalBlockSides.Center, CalBlockTargetTypes.Volumetric, ewzBase, angle);
                        zt.ZoneName = ewzBase.Name;
                        zoneTargets.Volumetrics.Add(zt);
                        this._autoZoneTargets.Add(zt);
                    }

                }
                else if (ewzBase.Type == WeldZone.ZoneTypes.VolumetricRoot)
                {
                    if (this._volumetricRootsBuilder.Enabled)
                    {
                        // Chosen the same way as for volumetric zones, using the names "VR1", "VR"
                        // and "VR2".
                        double angle = this._volumetricRootsBuilder.Angle3;

                        if (ewzBase.Name == "VR1" || ewzBase.Name == "VR")
                            angle = this._volumetricRootsBuilder.Angle;
                        else if (ewzBase.Name == "VR2")
                            angle = this._volumetricRootsBuilder.Angle2;


                        zt = this._volumetricRootsBuilder.BuildFBH(this, stream, CalBlockSides.Center, CalBlockTargetTypes.VolumetricRoot, ewzBase, angle);
                        zt.ZoneName = ewzBase.Name;
                        zoneTargets.VolumetricRoots.Add(zt);
                        this._autoZoneTargets.Add(zt);
                    }
                }
               

            }
        }

    
        /// <summary>
        /// Looks up the offset by the previous simple target type first, then by the current one.
        /// Both keys must be present in _positionOffsets.
        /// </summary>
        private double GetLengthOffset(CalBlockSimpleTargetTypes previous, CalBlockSimpleTargetTypes current)
        {
            return this._positionOffsets[previous][current];
        }

        /// <summary>
        /// With doOverlaps false, each target gets its own one-item group, in input order.
        /// Otherwise each target joins the first one-member group whose member is at least
        /// threshold away from it. If there is no such group, it starts a new group. Groups never
        /// grow past two members.
        /// </summary>
        private List<List<ZoneTarget>> CreateOverlappedTargetGroups(List<ZoneTarget> targets, bool doOverlaps, double threshold)
        {
            List<List<ZoneTarget>> overlappedCTs = new List<List<ZoneTarget>>();

            if (!doOverlaps)
            {
                foreach (ZoneTarget ct in targets)
                {
                    List<ZoneTarget> lct = new List<ZoneTarget> { ct };
                    overlappedCTs.Add(lct);
                }

                return overlappedCTs;
            }

            foreach (ZoneTarget ct in targets)
            {
                // Each target's SideTarget is cast to esgTargetLine. A SideTarget of any other
                // type makes the cast throw.
                MiraRa.esgTargetLine etl = (MiraRa.esgTargetLine)ct.SideTarget;
                bool newAdded = false;


                foreach (List<ZoneTarget> currCTs in overlappedCTs)
                {

                    if (currCTs.Count == 0)
                    {
                        currCTs.Add(ct);
                    }
                    else if (currCTs.Count < 2)
                    {

                        bool farEnough = false;

                        foreach (ZoneTarget currCT in currCTs)
                        {

                            MiraRa.esgTargetLine etl2 = (MiraRa.esgTargetLine)currCT.SideTarget;

                            MiraRa.esgLine projectionLine;


                            // Distance between the two target lines. The projection line comes
                            // back as an out value and is not used here.
                            double distance = etl.Distance(etl2, out projectionLine);

                          

                            // The flag is set when the targets are closer than threshold, which
                            // stops this target from joining the group. Example with threshold 5:
                            // A starts group [A]. B is 3 from A, so B starts [B]. C is 8 from A,
                            // so C joins to make [A, C].
                            if(distance < threshold)
                            {
                                farEnough = true;
                              
                                break;
                            }


                        }

                        if (!farEnough)
                        {
                            currCTs.Add(ct);
                            newAdded = true;

                            break;
                        }

                    }

                }

                // A target that joined no existing group starts a new one. This is why the first
                // target always gets its own group.
                if (!newAdded)
                {
                    List<ZoneTarget> newlct = new List<ZoneTarget>();
                    overlappedCTs.Add(newlct);

                    newlct.Add(ct);

                }

            }

            return overlappedCTs;
        }

        /// <summary>
        /// A value of -1.0 for leftX or rightX means the bound is taken from the layer's extents,
        /// padded by 3 units. For example, an extents Left of -20 gives leftX -23.
        /// </summary>
        public void RenderEdges(esgLayer layer, double leftX =-1.0, double rightX = -1.0)
        {



            // The extents are refreshed first so the automatic bounds match what the layer already
            // holds.
            layer.RefreshExtents();

            if (leftX == -1.0)
                leftX = layer.Extents.Left - 3.0;

            if (rightX == -1.0)
                rightX = layer.Extents.Right + 3.0;

            layer.Add(new esgLine());
            // These lines draw the overlap region: a rectangle from -_overlapWidth to
            // _overlapWidth in x and from 0 down to -_thickness in y. The top, right and bottom
            // sides are plain. The left side, added next, is dashed light gray.
            layer.Add(new esgLine(-this._overlapWidth, 0.0, this._overlapWidth, 0.0));
            layer.Add(new esgLine(this._overlapWidth, 0.0, this._overlapWidth, -this._thickness));
            layer.Add(new esgLine(this._overlapWidth, -this._thickness, -this._overlapWidth, -this._thickness));
            esgLine edge = new esgLine(-this._overlapWidth, -this._thickness, -this._overlapWidth, 0.0);
            edge.LineColor = Color.LightGray;
            edge.LineDashStyle = DashStyle.Dash;

            layer.Add(edge);

            // Bracket marks are horizontal light gray lines across the overlap region. One is
            // BracketOffsetBottom above the bottom face and one is at BracketOffsetTop.
            if(this.BracketEnabled)
            {
                layer.Add(new esgLine(this._overlapWidth, -this._thickness + this.BracketOffsetBottom, -this._overlapWidth, -this._thickness + this.BracketOffsetBottom) { Color = Color.LightGray });
                layer.Add(new esgLine(this._overlapWidth, this.BracketOffsetTop, -this._overlapWidth, this.BracketOffsetTop) { Color = Color.LightGray });
            }

            // When rightX lies between the overlap edge and the block's half width, the top and
            // bottom faces are extended to rightX and closed with a dashed cut line. For example,
            // width 200, _overlapWidth 30 and rightX 60 extend the faces from 30 to 60. If rightX
            // is at or inside _overlapWidth, nothing is added on this side.
            if (this._width / 2.0 > rightX && this._overlapWidth < rightX)
            {
                layer.Add(new esgLine(this._overlapWidth, 0.0, rightX, 0.0));
                layer.Add(new esgLine(this._overlapWidth, -this._thickness, rightX, -this._thickness));
                esgLine edgeStart = new esgLine(rightX, 0.0, rightX, -this._thickness);
                edgeStart.LineColor = Color.LightGray;
                edgeStart.LineDashStyle = DashStyle.Dash;
                layer.Add(edgeStart);
            }

            else if (this._width / 2.0 <= rightX)
            {
                layer.Add(this._downstreamEdges);
            }

            // This mirrors the right side for leftX: faces are extended to a dashed cut line
            // between -_width/2 and -_overlapWidth. Otherwise _upstreamEdges are added once leftX
            // is at or beyond -_width/2.
            if (-this._width / 2.0 < leftX && - this._overlapWidth > leftX)
            {
                layer.Add(new esgLine(leftX, 0.0, -this._overlapWidth, 0.0));
                layer.Add(new esgLine(leftX, -this._thickness, -this._overlapWidth, -this._thickness));
                esgLine edgeEnd = new esgLine(leftX, 0.0, leftX, -this._thickness);
                edgeEnd.LineColor = Color.LightGray;
                edgeEnd.LineDashStyle = DashStyle.Dash;
                layer.Add(edgeEnd);
            }

            else if (-this._width / 2.0 >= leftX)
            {
                
                layer.Add(this._upstreamEdges);
            }

        }
    }
}
