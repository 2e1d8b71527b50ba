/*
 * A user control that pairs a fill-docked text box with a 30-pixel strip on its right, where a
 * unit caption is painted. Releasing the mouse over that strip builds the unit menu through
 * InitUnitMenu and opens it. Choosing an item commits the typed text, applies the unit from the
 * item Tag, raises UnitChanged and records the new text. ValueChanged fires when Enter is pressed,
 * or when focus leaves with text that differs from the text at entry. Subclasses supply the
 * caption, the menu, the unit switch and the parsing through the virtual methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace SYTAREX.UI
{
	public class UnitBoxBase : System.Windows.Forms.UserControl
	{
		public event EventHandler<int> UnitChanged;

		public event SimpleEventHandler ValueChanged;

		protected string oldValue = "";
		protected PlasticContextMenuStrip _menuUnit;
		/// <summary>
		/// True while the Text setter writes the box, so the TextChanged handler skips UpdateValue
		/// for text set from code.
		/// </summary>
		protected bool _settingText;

		public UnitBoxBase()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
		}

		protected virtual string UnitCaption()
		{
			return string.Empty;
		}

		private RectangleF RegionUnitButton()
		{
			// With the designer width of 119 and right padding of 30, the box ends at x 89. The
			// strip starts there, 30 wide, and then shrinks by one pixel on each side.
			RectangleF rc = new RectangleF(txtValue.Right, 0, Padding.Right, (float)txtValue.Height);
			rc.Inflate(-1, -1);
			return rc;
		}

		public bool ReadOnly
		{
			get { return txtValue.ReadOnly; }
			set { txtValue.ReadOnly = value; }
		}

		public TextBox InputTextBox
		{
			get { return txtValue; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.FillRectangle(new SolidBrush(this.BackColor), this.ClientRectangle);

			RectangleF rc = RegionUnitButton();

			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			using (StringFormat sf = new StringFormat())
			{
				// Far line alignment puts the caption at the bottom of the strip.
				sf.LineAlignment = StringAlignment.Far;
				e.Graphics.DrawString(UnitCaption(), this.Font, Brushes.Black, rc, sf);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (RegionUnitButton().Contains(e.Location))
			{
				InitUnitMenu();

				// An InitUnitMenu override must have created _menuUnit before this call.
				_menuUnit.Show(Cursor.Position);
			}
		}

		protected virtual void InitUnitMenu()
		{
		}

		protected void AddUnitToUnitMenu(int tag, string shortUnitString, string caption)
		{
			Bitmap bmp = new Bitmap(32, 16);

			using (Graphics g = Graphics.FromImage(bmp))
			{
				Rectangle rc = bmp.GetRectBounds();
				// Makes the badge rectangle one pixel narrower than the 32 by 16 bitmap.
				--rc.Width;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.DrawBox(rc, Color.AliceBlue, Color.LightSteelBlue, 3, 1.5f);
				using (StringFormat sf = new StringFormat())
				{
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Center;
					g.DrawString(shortUnitString, this.Font, Brushes.Black, rc, sf);
				}
			}

			var tsmi = new ToolStripMenuItem(caption, bmp, new EventHandler(UnitItemSelected));
			// The tag carries the unit number, which is read back when the item is clicked.
			tsmi.Tag = tag;
			_menuUnit.Items.Add(tsmi);
		}

		private void UnitItemSelected(object sender, EventArgs e)
		{
			// The text is committed first, so it is parsed under the old unit before the unit
			// switches.
			UpdateValue();
			int newUnit = (int)(sender as ToolStripMenuItem).Tag;
			SetUnit(newUnit);
			UnitChanged?.Invoke(this, newUnit);
			UpdateDisplayValue();
		}

		protected virtual void SetUnit(int unit)
		{
		}

		private void txtValue_TextChanged(object sender, EventArgs e)
		{
			if (!_settingText)
				UpdateValue();
		}

		public override string Text
		{
			get { return txtValue.Text; }
			set
			{
				_settingText = true;
				txtValue.Text = value;
				_settingText = false;
			}
		}

		protected override void OnPaddingChanged(EventArgs e)
		{
			// Right padding is forced back to 30 on every change, which keeps room for the unit
			// strip.
			this.Padding = new Padding(0, 0, 30, 0);
			base.OnPaddingChanged(e);
		}

		protected virtual void UpdateValue()
		{
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Return)
			{
				UpdateValue();
				UpdateDisplayValue();
				RaiseValueChanged();
				// Returning true consumes Enter, so the form does not handle it further.
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected virtual void UpdateDisplayValue()
		{
			// Records the shown text as the baseline that Leave compares against.
			oldValue = txtValue.Text;
		}

		private void txtValue_DragOver(object sender, DragEventArgs e)
		{
			// Only text data is accepted, and only as a copy.
			if (e.Data.GetDataPresent(DataFormats.Text))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
		}

		private void txtValue_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				ParseValue((string)e.Data.GetData(DataFormats.Text));
				UpdateDisplayValue();
			}
		}

		private void ParseValue(string value)
		{
		}

		private void txtValue_Enter(object sender, EventArgs e)
		{
			this.OnEnter(e);
			oldValue = txtValue.Text;
		}

		private void txtValue_Leave(object sender, EventArgs e)
		{
			this.OnLeave(e);
			// The comparison ignores case, so text that differs only in letter case raises no
			// event.
			if (string.Compare(txtValue.Text, oldValue, true) != 0)
				RaiseValueChanged();
		}

		protected virtual void RaiseValueChanged()
		{
			ValueChanged?.Invoke(this);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected System.Windows.Forms.TextBox txtValue;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtValue = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtValue
			// 
			this.txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtValue.Location = new System.Drawing.Point(0, 0);
			this.txtValue.Margin = new System.Windows.Forms.Padding(2);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(89, 20);
			this.txtValue.TabIndex = 0;
			this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
			this.txtValue.Enter += new System.EventHandler(this.txtValue_Enter);
			this.txtValue.Leave += new System.EventHandler(this.txtValue_Leave);
			// 
			// UnitBoxBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.txtValue);
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "UnitBoxBase";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 30, 0);
			this.Size = new System.Drawing.Size(119, 18);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
