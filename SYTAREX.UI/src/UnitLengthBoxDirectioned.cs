/*
 * Extends the length box with a left-docked button whose image shows the sign of the distance,
 * while the text shows the value without minus signs. Clicking the button negates the stored
 * distance and raises the value-changed notification.
 */
using System;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI
{
	public class UnitLengthBoxDirectioned : UnitLengthBox
	{
		Plastic.ToolButton cmdNegative;

		System.Drawing.Bitmap imgPositive = SYTAREX.UI.Properties.Resources.ArrowClockwise;
		System.Drawing.Bitmap imgNegative = SYTAREX.UI.Properties.Resources.ArrowCounterClickwise;

		public UnitLengthBoxDirectioned()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.cmdNegative = new Plastic.ToolButton();
			this.SuspendLayout();
			// 
			// cmdNegative
			// 
			this.cmdNegative.BackgroundStyle = Plastic.ToolButton.ToolButtonBackground.Invisible;
			this.cmdNegative.ButtonStyle = Plastic.ToolButton.ToolButtonStyle.RowFull;
			this.cmdNegative.ButtonType = Plastic.ToolButton.ToolButtonType.Normal;
			this.cmdNegative.Checked = false;
			this.cmdNegative.CustomDraw = null;
			this.cmdNegative.DialogResult = System.Windows.Forms.DialogResult.None;
			this.cmdNegative.Dock = System.Windows.Forms.DockStyle.Left;
			this.cmdNegative.DropArrowBehaviour = Plastic.ToolButton.ToolButtonDropStyle.Always;
			this.cmdNegative.DropDownControl = null;
			this.cmdNegative.DropDownMenu = null;
			this.cmdNegative.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.cmdNegative.Image = SYTAREX.UI.Properties.Resources.ArrowClockwise;
			this.cmdNegative.Location = new System.Drawing.Point(3, 3);
			this.cmdNegative.Margin = new System.Windows.Forms.Padding(1);
			this.cmdNegative.MaximumSize = new System.Drawing.Size(150, 21);
			this.cmdNegative.MinimumSize = new System.Drawing.Size(18, 18);
			this.cmdNegative.Name = "cmdNegative";
			this.cmdNegative.ShowArrow = false;
			this.cmdNegative.ShowDisabledBackground = true;
			this.cmdNegative.Size = new System.Drawing.Size(20, 18);
			this.cmdNegative.TabIndex = 1;
			this.cmdNegative.TabStop = false;
			this.cmdNegative.TextAlignment = Plastic.ToolButton.TextAlignments.Center;
			this.cmdNegative.Click += new System.EventHandler(this.cmdNegative_Click);
			// 
			// UnitLengthBoxDirectioned
			// 
			this.Controls.Add(this.cmdNegative);
			this.Name = "UnitLengthBoxDirectioned";
			this.Size = new System.Drawing.Size(206, 20);
			this.Controls.SetChildIndex(this.cmdNegative, 0);
			this.cmdNegative.SendToBack();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		public System.Drawing.Bitmap ImagePositive
		{
			get
			{ return imgPositive; }

			set
			{
				imgPositive = value;
				UpdateButtonSize();
			}
		}

		public System.Drawing.Bitmap ImageNegative
		{
			get
			{ return imgNegative; }
			set
			{
				imgNegative = value;
				UpdateButtonSize();
			}
		}

		/// <summary>
		/// The button width is the wider image plus 4. For example, images 16 and 20 wide give 24,
		/// and no images give 4.
		/// </summary>
		private void UpdateButtonSize()
		{
			int w = 0;
			if (imgPositive != null)
			{
				if (imgNegative != null)
				{
					if (imgNegative.Width > imgPositive.Width)
						w = imgNegative.Width;
					else
						w = imgPositive.Width;
				}
				else w = imgPositive.Width;
			}
			else if (imgNegative != null)
				w = imgNegative.Width;

			cmdNegative.Width = w + 4;

			UpdateButtonState();
		}

		private void UpdateButtonState()
		{
			// Guards against calls that run before cmdNegative is created.
			if (cmdNegative != null)
			{
				if (theDistance < (Distance)0.0M)
					cmdNegative.Image = imgNegative;
				else
					cmdNegative.Image = imgPositive;
			}
		}

		protected override string UpdateDisplayImpl()
		{
			UpdateButtonState();
			// Removes every hyphen, so -12.5 shows as 12.5 and the button image carries the sign.
			return GetDisplayText().Replace("-", @"");
		}

		private void cmdNegative_Click(object sender, EventArgs e)
		{
			this.OnEnter(e);

			theDistance = -theDistance;

			UpdateButtonState();
			OnValueChanged();
		}
	}
}
