using System;
using System.Drawing;
using System.Xml;
using SYTAREX.Services;

namespace MiraRa
{
    /// <summary>
    /// A text box in a drawing frame that a print fills in: FieldName is the key looked up in the
    /// values handed to the layer, FieldValue is the text shown. The field named "_LOGO" is
    /// replaced by a picture.
    /// </summary>
    public class esgFieldBox : esgTextBox
    {
        public string FieldName = "";

        public esgFieldBox()
        {
        }

        public override string GeometryTypeName
        {
            get { return "FieldBox"; }
        }

        public override Bitmap GeometryGlyph
        {
            get { return MiraRa.Properties.Resources.DrawFieldBox; }
        }

        /// <summary>
        /// The shown text.
        /// </summary>
        public string FieldValue
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public override esgGraphic Clone()
        {
            esgFieldBox fieldBox = new esgFieldBox();
            fieldBox.Copy(this);
            return fieldBox;
        }

        public void Copy(esgFieldBox Source)
        {
            base.Copy(Source);
            FieldName = Source.FieldName;
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            Node.AddAttribute("FieldName", FieldName);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            FieldName = Node.GetAttribute("FieldName");
        }
    }
}
