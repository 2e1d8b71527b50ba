/*
 * Shows beam-set render results as a debug tree in a TreeView that fills the control. LoadData
 * puts everything under a "top" node: DOPA adds one node per render result with a child per beam,
 * and records each beam node against its (result, beam index) pair. The double-click handler looks
 * nodes up in that map. Beams with a rendered 3D beam tree are expanded node by node through
 * DoBeamNode, while the plain BeamTree overload adds only a marker. The dictionary loaders and
 * ShowDebugForm are standalone static helpers.
 */
using MiraRa;
using ZennoRia.PA;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace ZennoRia.UTObjects
{
    public partial class BeamTreeDebug : UserControl
    {
        /// <summary>
        /// Assigned only by LoadData. Keys are beam nodes, and values are the owning result and the
        /// beam's index in its Beams list.
        /// </summary>
        public Dictionary<TreeNode, (PABeamsetRenderResult, int)> beams;
        public BeamTreeDebug()
        {
            InitializeComponent();

            
            treeView1.Dock = DockStyle.Fill;
            treeView1.NodeMouseDoubleClick += TreeView1_NodeMouseDoubleClick;
        }

        private void TreeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (beams.ContainsKey(e.Node))
            {
                var (re,beamIndex) = beams[e.Node];
            }
        }

        public void LoadData(IEnumerable<PABeamsetRenderResult> renderResults)
        {
            beams = DOPA(treeView1.Nodes.Add("top"), renderResults);
        }


        public static Dictionary<TreeNode, (PABeamsetRenderResult, int)> DOPA(TreeNode parent, IEnumerable<PABeamsetRenderResult> renderResults)
        {
            Dictionary<TreeNode, (PABeamsetRenderResult, int)> beams = new Dictionary<TreeNode, (PABeamsetRenderResult, int)>();

            foreach (var rr in renderResults)
            {


                
                var b1 = parent.Nodes.Add(rr.Label);
                
                for (int i = 0; i < rr.Beams.Count; i++)
                {
                    var beam = rr.Beams[i];
                    var b2 = b1.Nodes.Add(beam.SimpleLabel);
                    // Each beam node is newly created, so every entry gets its own key.
                    beams[b2] = (rr, i);

                    // The last rendered 3D tree is preferred when present and binds to the
                    // BeamTree3D overload; otherwise the beam's BeamTree is passed.
                    if (beam.Beam3D?.LastRenderedBeamTree3D!=null)
                        DoBeamTree(b2, beam.Beam3D?.LastRenderedBeamTree3D);
                    else
                        DoBeamTree(b2, beam.BeamTree);
                }
            }

            return beams;
        }

        public static void DoBeamTree(TreeNode parent, BeamTree bt)
        {
            if (bt == null)
                parent.Nodes.Add("No BeamTree");
            else
            {
                // Only a "BT2d" marker node is added; the tree's contents are not listed.
                var b1 = parent.Nodes.Add("BT2d");
            }
        }

        public static void DoBeamNode(TreeNode parent, MiraRa._3D.BeamNode3D node)
        {
            // The node text is the descriptor string, or "null" when there is none. Eight detail
            // lines about the incoming ray follow as children, then each child beam node recurses
            // under this one, so the display depth mirrors the beam tree.
            var b1 = parent.Nodes.Add(node.GetBeamNodeDescriptor()?.ToString() ?? "null");
            var lines = new[]
            {
                node.Incoming.StartRay.Point.ToString() + "->" + node.Point.ToString(),
                "Distance: " + node.Incoming.TravelLength.ToString(),
                "Direction: " + node.Incoming.StartRay.Direction.ToString(),
                "Travel Geom: " + node.Incoming.TravelGeometry?.DebugName,
                "Intersect Geom: " + node.Incoming.IntersectGeometry?.DebugName,
                "Intersect Geom Tostring: " + node.Incoming.IntersectGeometry?.UnderlyingEsg?.ToString(),
                "Start Refracted: " + node.Incoming.StartRefractedAngle.ToString(),
                "EndAlphaAngle:" + node.Incoming.EndAlphaAngle.ToString(),
                };

            foreach(var l in lines)
                b1.Nodes.Add(l);

            foreach (var bn2 in node.ChildNodes)
                DoBeamNode(b1, bn2);
        }

        public static void DoBeamTree(TreeNode parent, MiraRa._3D.BeamTree3D bt)
        {
            if (bt == null)
                parent.Nodes.Add("No BeamTree");
            else
            { 

                DoBeamNode(parent, bt.RootNode);
            }
        }

        public static void LoadDictionaryOfDictionaries(TreeView parent, object dictionary)
        {
            // A non-dictionary value ends the recursion and is not shown. Each key becomes a node
            // whose children come from its value, so {a: {b: 1}} gives node a with child b, and
            // the 1 is not displayed.
            if (!(dictionary is System.Collections.IDictionary d))
                return;
            foreach (object k in d.Keys)
            {
                var id = parent.Nodes.Add(k.ToString());
                LoadDictionaryOfDictionaries(id, d[k]);
            }
        }

        /// <summary>
        /// Same walk as the TreeView overload, because TreeView and TreeNode each expose their own
        /// Nodes collection.
        /// </summary>
        public static void LoadDictionaryOfDictionaries(TreeNode parent, object dictionary)
        {
            if (!(dictionary is System.Collections.IDictionary d))
                return;
            foreach (object k in d.Keys)
            {
                var id = parent.Nodes.Add(k.ToString());
                LoadDictionaryOfDictionaries(id, d[k]);
            }
        }

        public static void ShowDebugForm(Control control)
        {
            // Hosts the given control in a new 500 by 500 form that is shown without blocking.
            var form = new Form() { Width = 500, Height = 500 };
            form.Controls.Add(control);
            form.Show();
        }
    }
}
