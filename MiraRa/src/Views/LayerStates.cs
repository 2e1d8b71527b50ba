using System.Collections.Generic;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa.Views
{
    /// <summary>
    /// The visibility of each layer (by layer ID) as one view keeps it, apart from the layers' own
    /// Visible flags. A layer with no recorded state counts as visible. Saved as a child element
    /// "LayerStates" carrying this object's name.
    /// </summary>
    public class LayerStates
    {
        private readonly Dictionary<string, bool> _visible = new Dictionary<string, bool>();

        public string Name;

        public LayerStates(string Name)
        {
            this.Name = Name;
        }

        public bool GetLayerVisible(string LayerID)
        {
            bool visible;
            return _visible.TryGetValue(LayerID, out visible) ? visible : true;
        }

        public void ToggleLayerVisible(string LayerID)
        {
            _visible[LayerID] = !GetLayerVisible(LayerID);
        }

        /// <summary>
        /// Records the current Visible flag of every layer.
        /// </summary>
        public void SaveLayerStates(esgLayers Layers)
        {
            foreach (esgLayer layer in Layers)
            {
                _visible[layer.ID] = layer.Visible;
            }
        }

        public void XMLSave(XmlElement ParentNode)
        {
            if (ParentNode == null) return;
            XmlElement node = sytarexXML.AddElement(ParentNode, "LayerStates");
            node.AddAttribute("Name", Name);
            foreach (KeyValuePair<string, bool> state in _visible)
            {
                XmlElement layerNode = sytarexXML.AddElement(node, "Layer");
                layerNode.AddAttribute("ID", state.Key);
                layerNode.AddAttribute("Visible", state.Value);
            }
        }

        public void XMLLoad(XmlElement ParentNode)
        {
            _visible.Clear();
            if (ParentNode == null) return;
            foreach (XmlNode child in ParentNode.ChildNodes)
            {
                XmlElement node = child as XmlElement;
                if (node == null || node.Name != "LayerStates" || node.GetAttribute("Name") != Name) continue;
                foreach (XmlNode layerChild in node.ChildNodes)
                {
                    XmlElement layerNode = layerChild as XmlElement;
                    if (layerNode == null || layerNode.Name != "Layer") continue;
                    _visible[layerNode.GetAttribute("ID")] = layerNode.GetAttributeBool("Visible", true);
                }
            }
        }
    }
}
