/*
 * Holds one user drawing: a layer collection, an ID, a name, a description, and grid, ruler and
 * axis display flags. The flags travel both ways: LoadDisplaySettings pushes them onto a render
 * surface, and SaveDisplaySetting reads the surface's current state back into them. XmlSave and
 * XmlLoad use the same attribute names. Both also use a nested Layers element, whose contents the
 * layer collection writes and reads itself.
 */
using System;
using System.Xml;
using SYTAREX.Services;
using MiraRa;
using ZennoRia;

namespace ZennoRia
{
    public class Drawing
    {
        internal esgLayers _layers;
        /// <summary>
        /// Each new instance gets a fresh GUID string. XmlLoad and DrawingSet.NewDrawing can
        /// overwrite it, and DrawingSet.GetByKey and the gallery's item keys identify drawings by
        /// this value.
        /// </summary>
        internal string _ID = Guid.NewGuid().ToString();
        internal string _Name = "";
        internal string _Description = "";
        private bool _ShowRuler = false;
        private bool _ShowGrid = false;
        private bool _ShowGridAxis = false;
        internal bool _PrintPage = true;

        public Drawing(string Name = "",string Description="",  bool ShowRuler=false, bool ShowGrid=false, bool ShowGridAxis=false)
        {
            _layers = new esgLayers();

            _Name = Name;
            _Description = Description;
            _ShowRuler = ShowRuler;
            _ShowGrid = ShowGrid;
            _ShowGridAxis = ShowGridAxis;
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public esgLayers Layers
        {
            get
            {
                return _layers;
            }
            set
            {
                _layers = value;
            }
        }

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

        public bool ShowRuler
        {
            get
            {
                return _ShowRuler;
            }
            set
            {
                _ShowRuler = value;
            }
        }
        public bool ShowGrid
        {
            get
            {
                return _ShowGrid;
            }
            set
            {
                _ShowGrid = value;
            }
        }

        public bool ShowGridAxis
        {
            get
            {
                return _ShowGridAxis;
            }
            set
            {
                _ShowGridAxis = value;
            }
        }


        public void LoadDisplaySettings(CADSurface surface)
        {
            LoadDisplaySettings(surface.RenderSurface);
        }


        public void LoadDisplaySettings(RenderSurface surface)
        {
            surface.ShowGrid = _ShowGrid;
            surface.ShowRulers = _ShowRuler;
            surface.ShowGridAxis = _ShowGridAxis;

        }

        public void SaveDisplaySetting(CADSurface surface)
        {
            SaveDisplaySetting(surface.RenderSurface);
        }

        /// <summary>
        /// This is the reverse of LoadDisplaySettings: the surface's present grid, ruler and axis
        /// state becomes the drawing's stored state.
        /// </summary>
        public void SaveDisplaySetting(RenderSurface surface)
        {
            _ShowGrid = surface.ShowGrid;
            _ShowRuler = surface.ShowRulers;
            _ShowGridAxis = surface.ShowGridAxis;
        }


        /// <summary>
        /// Only the layer collection is emptied; the ID, name, description and flags keep their
        /// values.
        /// </summary>
        public void ClearDrawing()
        {
            _layers.Clear();
        }

        public void XmlSave(XmlElement ParentNode)
        {
            // The element is created through the parent's owning document so that AppendChild
            // accepts it. For example, a drawing named Plan yields a Drawing element with Name set
            // to Plan under ParentNode.
            XmlElement node = ParentNode.OwnerDocument.CreateElement("Drawing");
            
            node.AddAttribute("ID", _ID);
            node.AddAttribute("Name", _Name);
            node.AddAttribute("Description", _Description);
            node.AddAttribute("ShowGrid", _ShowGrid);
            node.AddAttribute("ShowGridAxis", _ShowGridAxis);
            // The ruler flag is stored under the plural name ShowRulers, and XmlLoad reads it back
            // under that same name.
            node.AddAttribute("ShowRulers", _ShowRuler);
            
            ParentNode.AppendChild(node);

            XmlElement child = ParentNode.OwnerDocument.CreateElement("Layers");
            node.AppendChild(child);

            _layers.XMLSave(child);
        
        }

  
        /// <summary>
        /// Despite its parameter name, this reads attributes from the element it is given, so the
        /// caller must pass the Drawing element itself, as DrawingSet.XmlLoad does. A missing ID,
        /// Name or Description attribute yields an empty string.
        /// </summary>
        public void XmlLoad(XmlElement ParentNode)
        {
            _ID = ParentNode.GetAttribute("ID");
            _Name = ParentNode.GetAttribute("Name");
            _Description = ParentNode.GetAttribute("Description");
            _ShowGrid = ParentNode.GetAttributeBool("ShowGrid", false);
            _ShowGridAxis = ParentNode.GetAttributeBool("ShowGridAxis", false);
            _ShowRuler = ParentNode.GetAttributeBool("ShowRulers", false);


            // The relative path Layers matches only a direct child element, which is where XmlSave
            // puts it.
            XmlElement child = (XmlElement)ParentNode.SelectSingleNode("Layers");
            _layers.XMLLoad(child);
        
        }
    }
}
