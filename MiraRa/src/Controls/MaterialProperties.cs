using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using SYTAREX;
using SYTAREX.Services;

namespace MiraRa.Controls
{
    /// <summary>
    /// Edits the material of one graphic: name and the two sound velocities. Picking an entry of
    /// the material list fills all three; UpdateGeometry writes them to the graphic and raises
    /// Changed.
    /// </summary>
    public class MaterialProperties : UserControl
    {
        internal TextBox txtName = new TextBox();
        internal TextBox txtVelocityLong = new TextBox();
        internal TextBox txtVelocityShear = new TextBox();
        private esgGraphic _graphic;

        public event SimpleEventHandler Changed;

        public MaterialProperties()
        {
            AddRow("Material", txtName, 0);
            AddRow("Longitudinal velocity", txtVelocityLong, 1);
            AddRow("Shear velocity", txtVelocityShear, 2);
            Size = new Size(260, 3 * 26 + 6);
            BackColor = Color.White;
        }

        private void AddRow(string caption, TextBox box, int row)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(4, 6 + row * 26);
            label.Size = new Size(130, 20);
            box.Location = new Point(138, 4 + row * 26);
            box.Size = new Size(116, 20);
            Controls.Add(label);
            Controls.Add(box);
        }

        /// <summary>
        /// Shows the material of the graphic that later edits go to.
        /// </summary>
        public void LoadGeometry(esgGraphic Graphic)
        {
            _graphic = Graphic;
            if (Graphic == null) return;
            txtName.Text = Graphic.MaterialName;
            txtVelocityLong.Text = Graphic.VelocityLong.ToString(esgMath.NeutralNumberFormat);
            txtVelocityShear.Text = Graphic.VelocityShear.ToString(esgMath.NeutralNumberFormat);
        }

        /// <summary>
        /// Writes the shown values to the graphic. The name goes first, since naming a listed
        /// material sets its velocities, and the typed velocities then stand.
        /// </summary>
        public void UpdateGeometry()
        {
            if (_graphic == null) return;
            _graphic.MaterialName = txtName.Text;
            _graphic.VelocityLong = txtVelocityLong.Text.ToFloat();
            _graphic.VelocityShear = txtVelocityShear.Text.ToFloat();
            if (Changed != null)
            {
                Changed(this);
            }
        }

        /// <summary>
        /// Click handler for the material list entries, whose Tag is the MATERIAL element.
        /// </summary>
        public void OnMaterialClicked(object sender, EventArgs e)
        {
            XmlElement material = (sender as ToolStripItem)?.Tag as XmlElement;
            if (material == null) return;
            txtName.Text = material.GetAttribute("_Name");
            txtVelocityLong.Text = material.GetAttribute("LongVelocity");
            txtVelocityShear.Text = material.GetAttribute("ShearVelocity");
            UpdateGeometry();
        }
    }
}
