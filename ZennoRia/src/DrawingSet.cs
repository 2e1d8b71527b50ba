/*
 * Keeps user drawings as a list plus a separately set current drawing, finds drawings by
 * case-insensitive ID, and creates, clears and serialises them. XmlSave writes a DrawingSet
 * element holding one Drawing element per entry. XmlLoad reads those back in order after emptying
 * the list.
 */
using System.Collections.Generic;
using System.Xml;
using SYTAREX.Services;
using ZennoRia;
using System.Windows.Forms;

namespace ZennoRia
{
    public class DrawingSet : List<Drawing>
    {
        Drawing _drawingCurrent;

        public Drawing CurrentDrawing
        {
            get
            {
                return _drawingCurrent;
            }
            set
            {
                _drawingCurrent = value;

            }
        }




        public Drawing GetByKey(string key)
        {
            foreach (Drawing drawing in this)
            {
                // The comparison ignores case, so IDs that differ only in letter case match, and
                // the first match in list order is returned.
                if (string.Compare(drawing._ID, key, true) == 0) return drawing;
            }

            return null;

        }


        public Drawing NewDrawing(string Name, string Description = "", bool ShowRuler = false, bool ShowGrid = false, bool ShowGridAxis = false, bool ShowDialog = false, string ID = "")
        {
            Drawing drawing;

            // When the ID already exists, the user chooses: No returns null, while Yes returns the
            // existing drawing unchanged and ignores the other arguments.
            if (!string.IsNullOrEmpty(ID))
            {
                drawing = GetByKey(ID);
                if (drawing != null)
                {
                    if (MessageBox.Show("Update existing drawing?", "New Drawing", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return null;
                    return drawing;
                }
            }

            drawing = new Drawing(Name, Description, ShowRuler, ShowGrid, ShowGridAxis);

            if (!string.IsNullOrEmpty(ID)) drawing._ID = ID;

            // Cancel in the properties dialog discards the new drawing before it is added.
            if (ShowDialog)
            {
                DialogResult result = frmDrawingProperties.EditDrawingProperties(drawing);
                if (result == DialogResult.Cancel) return null;
            }

            this.Add(drawing);

            return drawing;

        }

        public void ClearDrawings()
        {
            foreach (Drawing drawing in this)
            {
                drawing.ClearDrawing();
            }

            Clear();
        }

        public void XmlSave(XmlElement ParentNode)
        {
            XmlElement node = ParentNode.OwnerDocument.CreateElement("DrawingSet");
            
            ParentNode.AppendChild(node);

            foreach (Drawing drawing in this)
            {
                drawing.XmlSave(node);
            }

        }


        public void XmlLoad(XmlElement ParentNode)
        {
            // Emptying the list first means a load replaces the set rather than appending to it.
            ClearDrawings();
            
            
            // When handed some other element, the path //DrawingSet takes the first DrawingSet
            // element anywhere in that element's document.
            if (ParentNode.Name != "DrawingSet") ParentNode = (XmlElement)ParentNode.SelectSingleNode("//DrawingSet");
            
            

            Drawing drawing;
            foreach (XmlElement child in ParentNode.ChildNodes)
            {
                // Each Drawing starts with a new GUID, which XmlLoad then replaces with the stored
                // ID.
                drawing = new Drawing();
                drawing.XmlLoad(child);

                Add(drawing); 
                
            }

        }




    }
}
