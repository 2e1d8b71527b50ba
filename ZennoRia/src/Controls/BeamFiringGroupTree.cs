/*
 * Shows probes and their beamsets as a checkbox tree in which at most one node stays checked, and
 * reports the checked node's Tag as a beamset, a probe or None. LoadProbes builds the nodes,
 * storing each probe or beamset in its Tag. Every AfterCheck clears the other checks inside
 * SquashEvents and then raises FiringGroupChanged with FiringGroup, which is read back from the
 * tree.
 */
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Traditional;
using MoreLinq;
using OneOf;
using OneOf.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZennoRia.Controls
{
	public partial class BeamFiringGroupTree : UserControl
	{
		public BeamFiringGroupTree()
		{
			InitializeComponent();

			tree.AfterCheck += Tree_AfterCheck;
		}

		/// <summary>
		/// None is passed when no node is checked.
		/// </summary>
		public event EventHandler<OneOf<PABeamset, ProbeBase, None>> FiringGroupChanged; // we pass a firing group or a probe

		public void RaiseCurrFiringGroupChanged()
		{
			FiringGroupChanged?.Invoke(this, FiringGroup);
		}

		private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			SquashEvents(() =>
			{
				// This keeps only the node just checked, and only if it has no children, so a
				// probe node with beamsets can't stay checked. The unchecks fire AfterCheck again,
				// but SquashEvents makes those calls return at once.
				tree.AllNodes().Where(n => (n != e.Node || n.Nodes.Count > 0)).ForEach(n => n.Checked = false);

				FiringGroupChanged?.Invoke(this, FiringGroup);
			});
		}

		private bool isDoingUIEvent = false;
		/// <summary>
		/// Calls made while another is running are dropped, not queued; finally clears the flag
		/// even if the action throws.
		/// </summary>
		public void SquashEvents(Action a)
		{
			if (this.isDoingUIEvent) return;

			try
			{
				this.isDoingUIEvent = true;

				a();
			}
			finally
			{
				this.isDoingUIEvent = false;
			}
		}

		public OneOf<PABeamset, ProbeBase, None> FiringGroup
		{
			// SingleOrDefault would throw if two nodes were checked; Tree_AfterCheck keeps the
			// count at zero or one.
			get
			{
				// the tag is the beamset or the probe

				var tag = tree.AllNodes().SingleOrDefault(x => x.Checked)?.Tag;

				switch (tag)
				{
					case PABeamset b:
						return b;
					case ProbeBase p:
						return p;
					default:
						return new None();
				}
			}
		}

		private TreeNode MakeNode(TreeNodeCollection nodeCollection, string text, bool root, object tagObj)
		{
			var thisNode = new TreeNode("");
			thisNode.Tag = tagObj;
			thisNode.Text = text;
			thisNode.Checked = false;

			nodeCollection.Add(thisNode);

			return thisNode;
		}

		public void LoadProbes(IEnumerable<ProbeBase> probes)
		{
			foreach (var probe in probes)
			{
				// A PAProbe gets a child node for each beamset, while TOFD and UT probes get a
				// single childless node. New nodes are added after any that already exist.
				if (probe is PAProbe pa)
				{
					var probeNode = MakeNode(tree.Nodes, probe.Name, true, probe);

					foreach (var beamset in pa.Beamsets)
					{
						// A zonal beamset stops the load with an exception, leaving the nodes
						// added before it in the tree.
						if (beamset is PABeamsetZonal) throw new NotImplementedException();

						var beamsetNode = MakeNode(probeNode.Nodes, beamset.Label, false, beamset);
					}
				}
				else if (probe is TOFD.TOFDProbe tofd)
				{
					var probeNode = MakeNode(tree.Nodes, probe.Name, true, probe); // the root node just has the beamnames
				}
				else if (probe is UTProbe utProbe)
				{
					var probeNode = MakeNode(tree.Nodes, probe.Name, true, probe); // the root node just has the beamnames
				}
				else
				{
					throw new NotImplementedException();
				}
			}

			tree.ExpandAll();
		}
	}
}
