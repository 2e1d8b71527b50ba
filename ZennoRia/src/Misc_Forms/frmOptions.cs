/*
 * Holds every program option in an OptionValues object, and the IBeamToolOptions members all read
 * from the live copy _values. The constructor loads that copy from app settings, and each key
 * falls back to the default already in the field. Showing the dialog gives the property grid a
 * clone. OK swaps the clone in, and Apply saves it and asks the views to refresh units and redraw.
 * Cancel simply drops the clone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using ZennoRia.Modules.Visualizations;
using ZennoRia.PublicAPI;

namespace ZennoRia
{
	/// <summary>
	/// Program options (Tools > Options): units and decimals, drawing colours, mouse and tool
	/// behaviour, beamset forms, update check. Kept in the app settings under "Options"; one
	/// instance lives on the Controller and is shown as a dialog.
	/// </summary>
	public class frmOptions : Form, IBeamToolOptions
	{
		/// <summary>
		/// Area name passed to every app-setting call in OptionValues, keeping these keys apart
		/// from settings stored without an area, such as the DXF export choices.
		/// </summary>
		private const string SettingsArea = "Options";

		/// <summary>
		/// The values the dialog edits in its property grid.
		/// </summary>
		internal class OptionValues
		{
			/// <summary>
			/// Category and DisplayName group and label the rows in the property grid; the
			/// initialisers are the defaults Load falls back to for keys not yet stored.
			/// </summary>
			[Category("Units"), DisplayName("Preferred units")]
			public ValueScaleUnit Units { get; set; } = ValueScaleUnit.mm;
			[Category("Units"), DisplayName("Show the other unit too")]
			public bool ShowSecondaryUnit { get; set; } = true;
			[Category("Units"), DisplayName("Extra decimal places")]
			public int ExtraDecimals { get; set; } = 0;

			[Category("Colours"), DisplayName("Dimension lines")]
			public Color DimensionLineColor { get; set; } = Color.DimGray;
			[Category("Colours"), DisplayName("Dimension text")]
			public Color DimensionTextColor { get; set; } = Color.Black;
			[Category("Colours"), DisplayName("Labels")]
			public Color LabelTextColor { get; set; } = Color.Black;
			[Category("Colours"), DisplayName("Beam spread")]
			public Color BeamSpreadColor { get; set; } = Color.Gold;
			[Category("Colours"), DisplayName("Gate")]
			public Color GateColor { get; set; } = Color.Red;
			[Category("Colours"), DisplayName("Second gate")]
			public Color Gate2Color { get; set; } = Color.DarkOrange;
			[Category("Colours"), DisplayName("Near field")]
			public Color NearFieldColor { get; set; } = Color.Magenta;
			[Category("Colours"), DisplayName("Focal point")]
			public Color FocalPointColor { get; set; } = Color.Red;
			[Category("Colours"), DisplayName("Wavelet")]
			public Color WaveletColor { get; set; } = Color.RoyalBlue;
			[Category("Colours"), DisplayName("Piece")]
			public Color PieceColor { get; set; } = Color.LightSteelBlue;
			[Category("Colours"), DisplayName("Piece opacity (0-255)")]
			public int PieceAlpha { get; set; } = 128;
			[Category("Colours"), DisplayName("Beam colour list")]
			public Color[] BeamColors { get; set; } = { Color.Red, Color.DarkOrange, Color.Gold, Color.Green, Color.Blue, Color.Indigo, Color.Violet };

			[Category("Drawing"), DisplayName("Mouse wheel zoom")]
			public MouseZoomModes MouseZoomMode { get; set; } = MouseZoomModes.ZoomOnly;
			[Category("Drawing"), DisplayName("Keep drawing tool after use")]
			public bool RetainTool { get; set; } = false;
			[Category("Drawing"), DisplayName("Visualization quality")]
			public RenderQuality RenderQuality { get; set; } = RenderQuality.Medium;

			[Category("Behaviour"), DisplayName("Open new beamset parameter forms")]
			public bool AutoOpenNewBeamsetParameterForms { get; set; } = true;
			[Category("Behaviour"), DisplayName("Ask before deleting a probe")]
			public bool PromptDeleteProbe { get; set; } = true;
			[Category("Behaviour"), DisplayName("Check for updates at start")]
			public bool AutoUpdateCheck { get; set; } = true;
			[Category("Behaviour"), DisplayName("Legacy axial calculations")]
			public bool LegacyAxialCalculations { get; set; } = false;
			[Category("Behaviour"), DisplayName("GARREDEX output in workspace files")]
			public bool OutputGARREDEXWorkspaceInfo { get; set; } = false;

			/// <summary>
			/// MemberwiseClone copies the enums, bools, ints and Color values but would share the
			/// BeamColors array. The array is copied too, so edits in the grid's array editor do
			/// not reach the live options before OK.
			/// </summary>
			public OptionValues Clone()
			{
				var c = (OptionValues)MemberwiseClone();
				c.BeamColors = (Color[])BeamColors.Clone();
				return c;
			}

			/// <summary>
			/// Reads each option from the Options area, passing the current value as the default,
			/// so on a fresh instance missing keys keep the built-in defaults; enums are stored as
			/// ints.
			/// </summary>
			public void Load()
			{
				Units = (ValueScaleUnit)sytarexRegistry.AppSetting.LoadInt("Units", (int)Units, SettingsArea);
				ShowSecondaryUnit = sytarexRegistry.AppSetting.LoadBool("ShowSecondaryUnit", ShowSecondaryUnit, SettingsArea);
				ExtraDecimals = sytarexRegistry.AppSetting.LoadInt("ExtraDecimals", ExtraDecimals, SettingsArea);
				DimensionLineColor = LoadColor("DimensionLineColor", DimensionLineColor);
				DimensionTextColor = LoadColor("DimensionTextColor", DimensionTextColor);
				LabelTextColor = LoadColor("LabelTextColor", LabelTextColor);
				BeamSpreadColor = LoadColor("BeamSpreadColor", BeamSpreadColor);
				GateColor = LoadColor("GateColor", GateColor);
				Gate2Color = LoadColor("Gate2Color", Gate2Color);
				NearFieldColor = LoadColor("NearFieldColor", NearFieldColor);
				FocalPointColor = LoadColor("FocalPointColor", FocalPointColor);
				WaveletColor = LoadColor("WaveletColor", WaveletColor);
				PieceColor = LoadColor("PieceColor", PieceColor);
				PieceAlpha = sytarexRegistry.AppSetting.LoadInt("PieceAlpha", PieceAlpha, SettingsArea);
				// One key per beam colour, BeamColor0 up to one less than the array length; with
				// the seven defaults that is BeamColor0 to BeamColor6.
				for (int i = 0; i < BeamColors.Length; i++)
					BeamColors[i] = LoadColor("BeamColor" + i, BeamColors[i]);
				MouseZoomMode = (MouseZoomModes)sytarexRegistry.AppSetting.LoadInt("MouseZoomMode", (int)MouseZoomMode, SettingsArea);
				RetainTool = sytarexRegistry.AppSetting.LoadBool("RetainTool", RetainTool, SettingsArea);
				RenderQuality = (RenderQuality)sytarexRegistry.AppSetting.LoadInt("RenderQuality", (int)RenderQuality, SettingsArea);
				AutoOpenNewBeamsetParameterForms = sytarexRegistry.AppSetting.LoadBool("AutoOpenNewBeamsetParameterForms", AutoOpenNewBeamsetParameterForms, SettingsArea);
				PromptDeleteProbe = sytarexRegistry.AppSetting.LoadBool("PromptDeleteProbe", PromptDeleteProbe, SettingsArea);
				AutoUpdateCheck = sytarexRegistry.AppSetting.LoadBool("AutoUpdateCheck", AutoUpdateCheck, SettingsArea);
				LegacyAxialCalculations = sytarexRegistry.AppSetting.LoadBool("LegacyAxialCalculations", LegacyAxialCalculations, SettingsArea);
				OutputGARREDEXWorkspaceInfo = sytarexRegistry.AppSetting.LoadBool("OutputGARREDEXWorkspaceInfo", OutputGARREDEXWorkspaceInfo, SettingsArea);
			}

			/// <summary>
			/// Writes every option under the same keys and in the same forms that Load reads, so
			/// the two must change together when an option is added.
			/// </summary>
			public void Save()
			{
				sytarexRegistry.AppSetting.SaveInt("Units", (int)Units, SettingsArea);
				sytarexRegistry.AppSetting.SaveBool("ShowSecondaryUnit", ShowSecondaryUnit, SettingsArea);
				sytarexRegistry.AppSetting.SaveInt("ExtraDecimals", ExtraDecimals, SettingsArea);
				SaveColor("DimensionLineColor", DimensionLineColor);
				SaveColor("DimensionTextColor", DimensionTextColor);
				SaveColor("LabelTextColor", LabelTextColor);
				SaveColor("BeamSpreadColor", BeamSpreadColor);
				SaveColor("GateColor", GateColor);
				SaveColor("Gate2Color", Gate2Color);
				SaveColor("NearFieldColor", NearFieldColor);
				SaveColor("FocalPointColor", FocalPointColor);
				SaveColor("WaveletColor", WaveletColor);
				SaveColor("PieceColor", PieceColor);
				sytarexRegistry.AppSetting.SaveInt("PieceAlpha", PieceAlpha, SettingsArea);
				for (int i = 0; i < BeamColors.Length; i++)
					SaveColor("BeamColor" + i, BeamColors[i]);
				sytarexRegistry.AppSetting.SaveInt("MouseZoomMode", (int)MouseZoomMode, SettingsArea);
				sytarexRegistry.AppSetting.SaveBool("RetainTool", RetainTool, SettingsArea);
				sytarexRegistry.AppSetting.SaveInt("RenderQuality", (int)RenderQuality, SettingsArea);
				sytarexRegistry.AppSetting.SaveBool("AutoOpenNewBeamsetParameterForms", AutoOpenNewBeamsetParameterForms, SettingsArea);
				sytarexRegistry.AppSetting.SaveBool("PromptDeleteProbe", PromptDeleteProbe, SettingsArea);
				sytarexRegistry.AppSetting.SaveBool("AutoUpdateCheck", AutoUpdateCheck, SettingsArea);
				sytarexRegistry.AppSetting.SaveBool("LegacyAxialCalculations", LegacyAxialCalculations, SettingsArea);
				sytarexRegistry.AppSetting.SaveBool("OutputGARREDEXWorkspaceInfo", OutputGARREDEXWorkspaceInfo, SettingsArea);
			}

			/// <summary>
			/// Colours are stored as their 32-bit ARGB int, for example Color.Red as -65536
			/// (0xFFFF0000). Color.FromArgb rebuilds all four channels, but as an unnamed colour.
			/// </summary>
			private static Color LoadColor(string key, Color defaultColor)
			{
				return Color.FromArgb(sytarexRegistry.AppSetting.LoadInt(key, defaultColor.ToArgb(), SettingsArea));
			}

			private static void SaveColor(string key, Color color)
			{
				sytarexRegistry.AppSetting.SaveInt(key, color.ToArgb(), SettingsArea);
			}
		}

		private IContainer components = null;
		private PropertyGrid grid;
		private Button cmdOK;
		private Button cmdCancel;
		private FlowLayoutPanel panelButtons;
		/// <summary>
		/// _values is the live set every getter reads; _edit is the copy the grid edits while the
		/// dialog is open, and it replaces _values on OK.
		/// </summary>
		private OptionValues _values = new OptionValues();
		private OptionValues _edit;

		/// <summary>
		/// Loading happens before any showing, so the getters return stored values even if the
		/// dialog is never opened.
		/// </summary>
		public frmOptions()
		{
			InitializeComponent();
			_values.Load();
			StaticLocalization.LocalizeControls(this, null);
			StaticLocalization.LocalizeComponents(components);
		}

		private void InitializeComponent()
		{
			components = new Container();
			grid = new PropertyGrid();
			cmdOK = new Button();
			cmdCancel = new Button();
			panelButtons = new FlowLayoutPanel();
			SuspendLayout();

			grid.Dock = DockStyle.Fill;
			grid.ToolbarVisible = false;

			cmdOK.Text = "OK";
			cmdOK.DialogResult = DialogResult.OK;
			cmdOK.Click += cmdOK_Click;
			cmdCancel.Text = "Cancel";
			cmdCancel.DialogResult = DialogResult.Cancel;
			panelButtons.FlowDirection = FlowDirection.RightToLeft;
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Height = 34;
			panelButtons.Controls.Add(cmdCancel);
			panelButtons.Controls.Add(cmdOK);

			AcceptButton = cmdOK;
			CancelButton = cmdCancel;
			Text = "Options";
			ClientSize = new Size(420, 520);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(grid);
			Controls.Add(panelButtons);
			VisibleChanged += frmOptions_VisibleChanged;
			ResumeLayout(false);
		}

		private void frmOptions_VisibleChanged(object sender, EventArgs e)
		{
			// The one instance is shown again and again; each time the grid edits a fresh copy,
			// so Cancel leaves the options as they were.
			if (!Visible) return;
			_edit = _values.Clone();
			grid.SelectedObject = _edit;
		}

		private void cmdOK_Click(object sender, EventArgs e)
		{
			// The edited copy becomes live before Apply saves it, and the next showing clones it
			// again, so the grid never edits the object the getters read.
			_values = _edit;
			Apply();
		}

		#region Units

		public bool UnitMM
		{
			// True when millimetres are preferred or both units are shown; with inches preferred
			// and the second unit hidden it is false, while UnitInch is true.
			get { return _values.Units == ValueScaleUnit.mm || _values.ShowSecondaryUnit; }
		}

		public bool UnitInch
		{
			get { return _values.Units == ValueScaleUnit.IN || _values.ShowSecondaryUnit; }
		}

		/// <summary>
		/// Returns the live preferred unit, which SetPreferredUnits may have changed without
		/// storing it.
		/// </summary>
		public ValueScaleUnit PreferedUnits()
		{
			return _values.Units;
		}

		public void SetPreferredUnits(ValueScaleUnit units)
		{
			// Changes the live options only; nothing is stored until Apply runs.
			_values.Units = units;
		}

		public int ExtraDecimalPoints()
		{
			return _values.ExtraDecimals;
		}

		public UnitsSystems DrawingScaleUnits()
		{
			// Only inches map to Imperial; every other unit counts as Metric.
			return _values.Units == ValueScaleUnit.IN ? UnitsSystems.Imperial : UnitsSystems.Metric;
		}

		/// <summary>
		/// Format of a dimension's text: {0} is millimetres, {1} inches, the preferred unit first,
		/// the other in brackets when both are shown. For example "{0:0.00}mm ({1:0.000}in)".
		/// </summary>
		public string DimensionFormat
		{
			get { return BuildDimensionFormat("mm", "in"); }
		}

		/// <summary>
		/// Same layout as DimensionFormat but without unit suffixes; with the defaults it gives
		/// "{0:0.00} ({1:0.000})".
		/// </summary>
		public string DimensionFormatNoUnit
		{
			get { return BuildDimensionFormat("", ""); }
		}

		private string BuildDimensionFormat(string mmUnit, string inchUnit)
		{
			// Extra decimals add zeros to both base patterns, and a negative count adds none.
			// Example: inches preferred, both units shown and one extra decimal give "{1:0.0000}in
			// ({0:0.000}mm)".
			string extra = new string('0', Math.Max(0, _values.ExtraDecimals));
			string mm = "{0:0.00" + extra + "}" + mmUnit;
			string inch = "{1:0.000" + extra + "}" + inchUnit;
			string first = _values.Units == ValueScaleUnit.IN ? inch : mm;
			string second = _values.Units == ValueScaleUnit.IN ? mm : inch;
			return _values.ShowSecondaryUnit ? first + " (" + second + ")" : first;
		}

		#endregion

		#region Colours

		public Color DimensionLineColor { get { return _values.DimensionLineColor; } }
		public Color DimensionTextColor { get { return _values.DimensionTextColor; } }
		public Color LabelTextColor { get { return _values.LabelTextColor; } }
		public Color BeamSpreadColor { get { return _values.BeamSpreadColor; } }
		public Color GateColor { get { return _values.GateColor; } }
		public Color Gate2Color { get { return _values.Gate2Color; } }
		public Color NearFieldColor { get { return _values.NearFieldColor; } }
		public Color FocalPointColor { get { return _values.FocalPointColor; } }
		public Color WaveletColor { get { return _values.WaveletColor; } }

		public Color PieceColorWithAlpha
		{
			// Color.FromArgb throws for an alpha outside 0-255, and the grid accepts any int, so
			// opacity is clamped: 300 becomes 255 and -5 becomes 0. The default of 128 draws the
			// piece half transparent.
			get { return Color.FromArgb(Math.Max(0, Math.Min(255, _values.PieceAlpha)), _values.PieceColor); }
		}

		/// <summary>
		/// The colours beams take in turn when a beamset draws them as a colour list.
		/// </summary>
		public Color[] GetColorArray()
		{
			// Returns a copy so callers cannot change the stored list by writing into the array.
			return (Color[])_values.BeamColors.Clone();
		}

		#endregion

		#region Behaviour

		public MouseZoomModes MouseZoomMode { get { return _values.MouseZoomMode; } }
		public bool RetainTool { get { return _values.RetainTool; } }
		public RenderQuality RenderQuality { get { return _values.RenderQuality; } }
		public bool AutoOpenNewBeamsetParameterForms { get { return _values.AutoOpenNewBeamsetParameterForms; } }
		public bool PromptDeleteProbe { get { return _values.PromptDeleteProbe; } }
		public bool AutoUpdateCheck { get { return _values.AutoUpdateCheck; } }
		public bool LegacyAxialCalculations { get { return _values.LegacyAxialCalculations; } }
		public bool OutputGARREDEXWorkspaceInfo { get { return _values.OutputGARREDEXWorkspaceInfo; } }

		#endregion

		/// <summary>
		/// Stores the options and brings the views' units and readouts up to date.
		/// </summary>
		public void Apply()
		{
			// Always stores the options, but the broadcast and redraw run only once a main view
			// exists, so Apply also works before the view is created.
			_values.Save();
			if (Controller.View != null)
			{
				Controller.BroadcastUpdateReadoutUnits();
				Controller.RequestRender();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
