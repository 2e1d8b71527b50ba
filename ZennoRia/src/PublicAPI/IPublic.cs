/*
 * Declares the interfaces for hosting and driving the beam tool. Through them a caller loads the
 * tool as a control, toggles its menus, toolbars and command line, opens a workspace from a file
 * or parsed XML, and requests a render. Companion interfaces expose preferred units, EBP load and
 * save for the piece, piece drawing flags and the probe list view. Three internal interfaces give
 * beamset angle ranges and a PA beamset's beams.
 */
using ZennoRia;
using ZennoRia.PA;
using ZennoRia.PublicAPI;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ZennoRia.PublicAPI {
    public partial interface IBeamTool {
        void LoadAsControl(string beamToolPath);
        IBeamToolOptions BeamToolOptions { get; }
        IWorkspace Workspace { get; }
        bool ShowMenubar { get; set; }
        bool ShowToolbar { get; set; }
        bool ShowCADToolbar { get; set; }
        bool ShowCLI { get; set; }
        IProbeList ProbeListView { get; }
        void HideAllMenuItemsButSave();
        void HideAllButRenderSurface();
        /// <summary>
        /// Both overloads return bool and differ only in their source: a file or an XmlDocument
        /// that is already parsed.
        /// </summary>
        bool WorkspaceOpen(FileInfo fileInfo);
        bool WorkspaceOpen(XmlDocument doc);
        void RequestRender();
    }

    /// <summary>
    /// Adds element stepping, angle stepping and an end element to the angle range it shares with
    /// IBeamsetSectorial.
    /// </summary>
    internal interface IBeamsetSpread {
        float AngleMin { get; set; }
        float AngleMax { get; set; }
        int ElementStep { get; set; }
        bool CompoundS_Spacing { get; set; }
        int EndElement { get; set; }
        float AngleStep { get; set; }
    }

    internal interface IBeamsetSectorial {
        float AngleMin { get; set; }
        float AngleMax { get; set; }
    }

    public interface IBeamToolOptions {
        /// <summary>
        /// Units are read through a method and written through SetPreferredUnits. Apply is a
        /// separate call.
        /// </summary>
        ValueScaleUnit PreferedUnits();
        void SetPreferredUnits(ValueScaleUnit units);
        void Apply();
    }

    public interface IPiece {
        void LoadEBPData(string xmlData);
        void LoadEBPFile(string filePath);
        /// <summary>
        /// The parameterless load and save overloads take no path, unlike their siblings.
        /// </summary>
        void LoadEBPFile();
        void SaveEBPFile(string fileName);
        void SaveEBPFile();
        string GetEBPData();
    }

    public interface IPieceDrawingConfig {
        bool ShowCapDimensions { get; set; }
        bool ShowSlopeDims { get; set; }
    }

    internal interface IPABeamset {
        /// <summary>
        /// Exposed as a read-only list.
        /// </summary>
        IReadOnlyList<PABeam> Beams { get; }
    }

    public interface IProbeList {
        ProbeListDisplayMode DisplayMode { get; set; }
        bool ProbeListVisible { get; set; }
    }
}
