/*
 * Shows an assembly or a single type as a tree of interfaces, classes, properties, methods and
 * enum values, and loads the members of a member's own type only when its node is expanded.
 * LoadAssembly and LoadType build the first levels through AddProperties and AddMethods.
 * AddSubTypeNode gives each expandable member a wait node, and OnBeforeExpand replaces that node
 * with the real children. Dragging a node joins the Signature fragments of its SubTypeNode
 * ancestors into a call path string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace SYTAREX.UI.Misc
{
    public class AssemblyBrowser : GraphiteTree
    {

        public AssemblyBrowser()
        {
            ShowRootLines = false;
            // Only one keyed image is kept here, because the node images below are passed as Image
            // objects rather than looked up by key.
            ImageList.Images.Clear();
            ImageList.Images.Add("Assembly", Properties.Resources.Assembly);
        }

        /// <summary>
        /// The type is added as a SubTypeNode, so its Signature (the type name unless one is given)
        /// starts every call path beneath it; for example, property Total of type Order drags as
        /// "Order.Total".
        /// </summary>
        public void LoadType(Type type, TreeNode parent = null, string signature = "")
        {
            var nodes = Nodes;
            if (parent != null) nodes = parent.Nodes;
            var node = new SubTypeNode(type.Name, Properties.Resources.Class);
            if (type.IsInterface) node.Image = Properties.Resources.Interface;
            if (string.IsNullOrEmpty(signature)) node.Signature = type.Name;
            else node.Signature = signature;
            nodes.Add(node);
            AddProperties(type, node);
            AddMethods(type, node);
        }

        /// <summary>
        /// Interfaces are listed first, then classes, and structs and enums are skipped at this
        /// level. These type nodes are plain TreeImageNodes, so call paths built under them start
        /// at the member. If reflection throws, its message is added as a stop node after whatever
        /// was already built.
        /// </summary>
        public void LoadAssembly(Assembly assembly)
        {
            try
            {
                Nodes.Clear();
                var anode = new TreeImageNode(assembly.GetName().Name, Properties.Resources.Assembly);
                Nodes.Add(anode);
                foreach (var type in assembly.GetTypes())
                    if (type.IsInterface)
                    {
                        var node = new TreeImageNode(type.Name, Properties.Resources.Interface);
                        anode.Nodes.Add(node);
                        AddProperties(type, node);
                        AddMethods(type, node);
                    }
                foreach (var type in assembly.GetTypes())
                    if (type.IsClass)
                    {
                        var node = new TreeImageNode(type.Name, Properties.Resources.Class);
                        anode.Nodes.Add(node);
                        AddProperties(type, node);
                        AddMethods(type, node);
                    }
                anode.Expand();
            }
            catch (Exception e)
            {
                Nodes.Add(new TreeImageNode(e.Message, Properties.Resources.stop));
            }

        }

        private void AddMethods(Type type, TreeNode parent)
        {
            var addedMethods = new List<string>();  // Not to add overloads of methods.
            // Methods are sorted by name and only the first of each name is kept, so overloads
            // collapse into one node; IsSpecialName drops property and event accessors and
            // operators.
            foreach (var method in type.GetMethods().OrderBy(x => x.Name))
                if (method.IsPublic && !method.IsSpecialName && !addedMethods.Contains(method.Name) // Only user's code methods.
                )
                {
                    addedMethods.Add(method.Name);
                    var node = new SubTypeNode(method.GetSignature(false), Properties.Resources.Method);
                    // The leading dot lets this fragment append directly to the owner's fragment
                    // in GetNodeCallPath.
                    node.Signature = "." + method.GetCallSignature();
                    AddSubTypeNode(node, method.ReturnType);
                    parent.Nodes.Add(node);
                }
            parent.Expand();
        }

        private void AddProperties(Type type, TreeNode parent)
        {
            foreach (var property in type.GetProperties().OrderBy(x => x.Name))
            {
                var node = new SubTypeNode(property.GetSignature(false), Properties.Resources.PropertySetGet);
                // Access decides the first image, and AddSubTypeNode then overrides it for class,
                // interface and enum property types.
                if (property.PropertyType.IsClass && !property.PropertyType.IsString()) node.Image = Properties.Resources.Class;
                else if (!property.CanRead) node.Image = Properties.Resources.PropertySet;
                else if (!property.CanWrite) node.Image = Properties.Resources.PropertyGet;
                node.Signature = "." + property.Name;
                AddSubTypeNode(node, property.PropertyType);
                parent.Nodes.Add(node);
            }
        }

        private void AddEnums(Type type, TreeNode parent)
        {
            if (type.IsEnum)
                foreach (var name in type.GetEnumNames())
                {
                    var node = new SubTypeNode(name, Properties.Resources.TagComment);
                    // A Signature such as " = Status.Open" completes an assignment, so the path
                    // becomes "Order.Status = Status.Open".
                    node.Signature = " = " + type.Name + "." + name;
                    parent.Nodes.Add(node);
                }
        }

        /// <summary>
        /// Class types (string included), interface types and enum types become expandable, while
        /// other value types such as int stay leaves with the image already chosen.
        /// </summary>
        private void AddSubTypeNode(SubTypeNode node, Type type)
        {
            if (type.IsClass)
            {
                node.SubType = type;
                node.Image = Properties.Resources.Classes;
                TreeWaitNode.AddWaitNode(node);
            }
            else if (type.IsInterface)
            {
                node.Image = Properties.Resources.Interface1;
                node.SubType = type;
                TreeWaitNode.AddWaitNode(node);
            }
            else if (type.IsEnum)
            {
                node.Image = Properties.Resources.Enumerator;
                node.SubType = type;
                TreeWaitNode.AddWaitNode(node);
            }
        }

        /// <summary>
        /// The placeholder is cleared before loading, so each node loads only once. Enums get their
        /// names only, and other types get properties then methods, which may add further wait
        /// nodes one level down.
        /// </summary>
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            if (e.Node.FirstNode is TreeWaitNode)
            {
                e.Node.Nodes.Clear();
                var node = e.Node as SubTypeNode;
                if (node != null && node.SubType != null)
                {
                    if (node.SubType.IsEnum)
                    {
                        AddEnums(node.SubType, node);
                        return;
                    }
                    AddProperties(node.SubType, node);
                    AddMethods(node.SubType, node);
                }
            }
        }

        /// <summary>
        /// Each Signature is prepended while walking up the tree, stopping at the first ancestor
        /// that is not a SubTypeNode; for example, ".Customer" under "Order" gives
        /// "Order.Customer".
        /// </summary>
        public string GetNodeCallPath(TreeNode node)
        {
            var str = "";
            for (var n = node as SubTypeNode; n != null; n = n.Parent as SubTypeNode)
                str = n.Signature + str;
            return str;
        }

        /// <summary>
        /// The data is the call path as text, and the drag image stays up until DoDragDrop returns
        /// after a drop or cancel.
        /// </summary>
        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (AutoDragDrop)
            {
                var node = e.Item as SubTypeNode;
                if (node != null)
                {
                    PointToClient(Cursor.Position);
                    DragImageHelper.BeginDrag(DrawNodeImage(node), 0, -1);
                    DoDragDrop(GetNodeCallPath(node), DragDropEffects.Copy);
                    DragImageHelper.EndDrag();
                }
            }
        }

        /// <summary>
        /// SubType is the type whose members load on expansion, and Signature is the fragment this
        /// node adds to a call path.
        /// </summary>
        public class SubTypeNode : TreeImageNode
        {
            public SubTypeNode(string text, Image image)
                : base(text, image) { }
            internal Type SubType { get; set; }
            internal string Signature { get; set; }
        }

    }
}
