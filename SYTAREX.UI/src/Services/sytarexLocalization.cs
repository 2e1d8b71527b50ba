/*
 * Loads translated strings from an XML locale document and applies them to Windows Forms controls,
 * tool strips, grid columns and gallery items. A load reads the locale named by the root's Default
 * attribute, then overlays the requested locale, merging String elements into one ID-to-value
 * table that GetString and GetLocalizedString read. Texts of the form "$ID fallback" are replaced
 * by the table entry, or by the fallback when none exists; other texts pass through.
 * LocalizeControls walks a control tree recursively, dispatching to type-specific helpers,
 * applying an optional locale font and calling ILocalize.Localize on controls that implement it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SYTAREX.UI.Plastic.Gallery;
using SYTAREX.Services;

using SYTAREX.UI.Popups;
using System.Xml;

namespace SYTAREX.UI.Services
{
    public class sytarexLocalization
    {
        /// <summary>
        /// ID-to-value table; each load adds or overwrites entries and none are ever removed, so
        /// strings from an earlier load stay unless a later one redefines them.
        /// </summary>
        private Dictionary<string, string> astrStrings = new Dictionary<string, string>();
        /// <summary>
        /// Keeps the last loaded document, which AvailableLocales queries.
        /// </summary>
        private XmlDocument doc = new XmlDocument();
        /// <summary>
        /// Font family name taken from the requested locale's Default attribute; empty means
        /// LocalizeControl keeps each control's font.
        /// </summary>
        private string mstrFont = "";
        public sytarexLocalization()
        {
        }

        public sytarexLocalization(string LocaleFile, string LocaleID)
        {
            LoadLocale(LocaleFile, LocaleID);
        }

        public void LoadLocale(string LocaleFile, string LocaleID)
        {
            // The whole file is read into memory as text and then parsed as XML.
            string LocaleXML = File.OpenText(LocaleFile).ReadToEnd();
            LoadLocaleXML(LocaleXML, LocaleID);
        }

        public void LoadLocaleXML(string LocaleXML, string LocaleID)
        {
            doc.LoadXml(LocaleXML);
            // The root element is taken from the document element, so a leading XML declaration
            // or comment is skipped.
            var root = doc.DocumentElement;
            // The default locale is loaded first so the requested locale only has to list strings
            // that differ; its values then overwrite the defaults with the same ID.
            var defLocale = root.GetAttribute("Default");
            LoadLocaleNode((XmlNode)root.SelectSingleNode("//Locale[@ID='" + defLocale + "']"));

            // Check for a valid locale node.
            var LocaleNode = (XmlElement)root.SelectSingleNode("//Locale[@ID='" + LocaleID + "']");
            // When the requested locale is missing, only the default strings are loaded and the
            // font name keeps its previous value.
            if (LocaleNode is null)
                return;

            // GetAttribute returns an empty string when Default is absent, which turns the font
            // replacement off.
            mstrFont = LocaleNode.GetAttribute("Default");
            LoadLocaleNode((XmlNode)LocaleNode);
        }

        /// <summary>
        /// Recurses through every descendant, so String elements are found at any depth under the
        /// locale node; in document order, a later duplicate ID overwrites the earlier value.
        /// </summary>
        private void LoadLocaleNode(XmlNode Parent)
        {
            foreach (XmlNode node in Parent.ChildNodes)
            {
                if (node.Name == "String")
                {
                    string ID = node.Attributes.GetNamedItem("ID").Value;
                    if (astrStrings.ContainsKey(ID))
                    {
                        astrStrings[ID] = node.Attributes.GetNamedItem("Value").Value;
                    }
                    else
                    {
                        astrStrings.Add(ID, node.Attributes.GetNamedItem("Value").Value);
                    }
                }
                LoadLocaleNode(node);
            }
        }

        public string[] AvailableLocales()
        {
            List<string> astrLocales = new List<string>();
            // The // path searches the whole document, so every Locale element is listed in
            // document order wherever it sits.
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("//Locale"))
            {
                astrLocales.Add(node.Attributes.GetNamedItem("ID").Value);
            }
            return astrLocales.ToArray();
        }

        public string GetString(string ID)
        {
            if (astrStrings.ContainsKey(ID))
            {
                // Values are trimmed; an unknown ID gives an empty string, which
                // GetLocalizedString treats as a miss.
                return astrStrings[ID].Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Localize form controls
        /// </summary>
        /// <param name="form">Form in which we run it</param>
        /// <param name="toolTipProvider"><see cref="ToolTip"/> or <see cref="SuperTooltip"/> that provides controls Tooltips</param>
        public void LocalizeControls(Form form, object toolTipProvider = null)
        {
            if (form is null)
                return;
            // Forms hosted in a designer are left untouched.
            if (form.IsDesignerHosted())
                return;
            // Layout is suspended for the whole recursive walk and resumed once at the end.
            form.SuspendLayout();
            LocalizeControls((Control)form, toolTipProvider);
            form.ResumeLayout();
        }

        public void LocalizeControls(Control parent, object toolTipProvider = null)
        {
            if (parent is null)
                return;
            if (parent.IsDesignerHosted())
                return;
            // Any exception ends the remaining steps and children for this parent without being
            // reported.
            try
            {
                LocalizeControl(parent, toolTipProvider);
                if (parent is GalleryDropDown)
                    LocalizeGalleryDropDown((GalleryDropDown)parent, toolTipProvider);

                // A ContextMenuStrip is also a ToolStrip, so both helpers run on it; the second
                // pass finds already translated texts that no longer start with "$" and leaves
                // them alone.
                if (parent is ToolStrip)
                    LocalizeToolStrip((ToolStrip)parent, toolTipProvider);
                if (parent is ContextMenuStrip)
                    LocalizeContextMenuStrip((ContextMenuStrip)parent, toolTipProvider);

                if (parent is System.Windows.Forms.DataGridView)
                    LocalizeDataGridView((System.Windows.Forms.DataGridView)parent, toolTipProvider);

                foreach (Control childControl in parent.Controls)
                {
                    // Children implementing ILocalize are skipped together with their whole
                    // subtree; they get no LocalizeControl pass here.
                    if (childControl is ILocalize)
                    {
                    }
                    else
                    {
                        LocalizeControls(childControl, toolTipProvider);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Localize components in Component Container as <see cref="IContainer"/>
        /// </summary>
        /// <param name="parent">Pass 'components' container from InitializieComponent()</param>
        public void LocalizeComponents(IContainer parent)
        {
            if (parent is null)
                return;
            if (parent is Control ctl && ctl.IsDesignerHosted())
                return;
            try
            {
                // Controls in the container are walked like any control tree, then every component
                // implementing ILocalize is asked to localize itself, so an ILocalize control gets
                // Localize both from LocalizeControl and here.
                foreach (object c in parent.Components)
    {
                if (c is Control)
                {
                    LocalizeControls((Control)c);
    }
                (c as ILocalize)?.Localize(this);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Only texts starting with "$" are looked up; the ID runs to the first space and the rest
        /// is the fallback. "$Save Save file" looks up "Save" and, if it is missing, returns "Save
        /// file". With no space, IndexOf gives -1, so "$Save" falls back to the whole text "$Save".
        /// Null or blank input comes back unchanged; found and plain texts pass through TrimCRLF.
        /// </summary>
        public string GetLocalizedString(string Source)
        {
            if (string.IsNullOrWhiteSpace(Source)) return Source;

            string strID;
            string retStr = Source;
            if (Source.StartsWith("$"))
            {
                if (!Source.Contains(" "))
                {
                    strID = Source.Substring(1);
                }
                else
                {
                    // The length IndexOf(" ") includes the space after the ID, which Trim then
                    // removes.
                    strID = Source.Substring(1, Source.IndexOf(" ")).Trim();
                }
                retStr = GetString(strID);
                if (retStr.Length == 0)
                {
                    return Source.Substring(Source.IndexOf(" ") + 1).Trim();
                }
            }
            return retStr.TrimCRLF();
        }

        private void LocalizeToolStrip(ToolStrip strip, object ToolTipProvider)
        {
            // Top-level strip items get only Text translated; nested menu items also get
            // ToolTipText.
            foreach (ToolStripItem item in strip.Items)
            {
                item.Text = GetLocalizedString(item.Text);
                // A ToolStripDropDownButton is also a ToolStripDropDownItem, so its drop-down is
                // covered by both calls.
                if (item is ToolStripDropDownButton)
                    LocalizeToolStripDropDownButton((ToolStripDropDownButton)item, ToolTipProvider);
                if (item is ToolStripDropDownItem)
                    LocalizeToolStripDropDownItem((ToolStripDropDownItem)item, ToolTipProvider);

            }
        }

        private void LocalizeContextMenuStrip(ContextMenuStrip menu, object ToolTipProvider)
        {
            foreach (ToolStripItem item in menu.Items)
            {
                item.Text = GetLocalizedString(item.Text);
                item.ToolTipText = GetLocalizedString(item.ToolTipText);
                if (item is ToolStripMenuItem)
                    LocalizeToolStripDropDownItem((ToolStripMenuItem)item, ToolTipProvider);

            }
        }

        /// <summary>
        /// Recurses through nested ToolStripMenuItem drop-downs to any depth.
        /// </summary>
        private void LocalizeToolStripDropDownItem(ToolStripDropDownItem menu, object ToolTipProvider)
        {
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                item.Text = GetLocalizedString(item.Text);
                item.ToolTipText = GetLocalizedString(item.ToolTipText);
                if (item is ToolStripMenuItem)
                    LocalizeToolStripDropDownItem((ToolStripMenuItem)item, ToolTipProvider);

            }
        }


        private void LocalizeToolStripDropDownButton(ToolStripDropDownButton button, object ToolTipProvider)
        {
            // The drop-down is itself a ToolStrip, so LocalizeControls routes it through
            // LocalizeToolStrip; no tooltip provider is passed on.
            LocalizeControls(button.DropDown, null);
        }


        private void LocalizeGalleryDropDown(GalleryDropDown gallery, object ToolTipProvider)
        {
            foreach (GalleryItem item in gallery.Items)
            {
                item.Caption = GetLocalizedString(item.Caption);
                item.Description = GetLocalizedString(item.Description);
            }
        }


        private void LocalizeDataGridView(System.Windows.Forms.DataGridView dgv, object ToolTipProvider)
        {
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                col.HeaderText = GetLocalizedString(col.HeaderText);
                col.ToolTipText = GetLocalizedString(col.ToolTipText);
            }
        }

        private void LocalizeControl(Control theControl, object ToolTipProvider)
        {
            // The locale font keeps the control's size but is built with the Font(string, float)
            // constructor, so a style such as bold isn't carried over; any exception leaves the
            // old font in place.
            if (mstrFont.Length > 0)
            {
                try
                {
                    theControl.Font = new Font(mstrFont, theControl.Font.Size);
                }
                catch (Exception ex)
                {
                }
            }

            try
            {
                // Empty texts are skipped.
                if (theControl.Text != null && theControl.Text.Length > 0)
                {
                    theControl.Text = GetLocalizedString(theControl.Text);
                }
            }
            catch (Exception ex)
            {
            }

            System.Reflection.PropertyInfo theProperty = null;
            // Tooltips are translated only for these two provider types; any other provider,
            // including null, leaves tooltips as they are.
            if (ToolTipProvider is ToolTip)
            {
                ToolTip tooltip = (ToolTip)ToolTipProvider;
                try
                {
                    string strToolTip = GetLocalizedString(tooltip.GetToolTip(theControl));
                    tooltip.SetToolTip(theControl, strToolTip);
                }
                catch (Exception ex)
                {
                }
            }
            if (ToolTipProvider is SuperTooltip)
            {
                var pSTT = ToolTipProvider as SuperTooltip;
                try
                {
                    string strToolTip = GetLocalizedString(pSTT.GetToolTip(theControl));
                    pSTT.SetToolTip(theControl, strToolTip);
                }
                catch
                {
                }
            }

            try
            {
                // Caption and Description are public properties found by name through reflection,
                // so any control type exposing them is covered. A missing property makes
                // GetProperty return null and the step is skipped. A set that throws, for example
                // on a property with no setter or one that isn't a string, is caught here.
                theProperty = GetProperty(theControl, "Caption");
                if (!(theProperty is null))
                {
                    SetPropertyValue(theProperty, theControl, "Caption", GetLocalizedString(GetPropertyValue(theProperty, theControl, "Caption")));
                }
            }
            catch (Exception ex)
            {
            }

            try
            {
                theProperty = GetProperty(theControl, "Description");
                if (!(theProperty is null))
                {
                    SetPropertyValue(theProperty, theControl, "Description", GetLocalizedString(GetPropertyValue(theProperty, theControl, "Description")));
                }
            }
            catch (Exception ex)
            {
            }

            (theControl as ILocalize)?.Localize(this);

        }

        /// <summary>
        /// Returns null when no public property has this name, or when the lookup throws, as on an
        /// ambiguous match.
        /// </summary>
        private System.Reflection.PropertyInfo GetProperty(object theObject, string PropertyName)
        {
            Type theType = theObject.GetType();
            System.Reflection.PropertyInfo theProperty = null;
            try
            {
                theProperty = theType.GetProperty(PropertyName);
            }
            catch (Exception ex)
            {
            }
            return theProperty;
        }
        /// <summary>
        /// A null property value throws inside the try, so the method returns an empty string.
        /// </summary>
        private string GetPropertyValue(System.Reflection.PropertyInfo theProperty, object theObject, string PropertyName)
        {
            string PropertyValue = "";
            try
            {
                var val = theProperty.GetValue(theObject, null);
                PropertyValue = val.ToString();
            }
            catch (Exception ex)
            {
            }
            return PropertyValue;
        }

        private void SetPropertyValue(System.Reflection.PropertyInfo theProperty, object theObject, string PropertyName, string Value)
        {
            theProperty.SetValue(theObject, Value, null);
        }
    }
}
