// Stand-in for XMLocalize.exe, the string-table editor that ZennoRia BeamToolView (Help > Localization)
// starts with the path of BeamTool.xmloc. Written from the file's reader, SYTAREX.UI
// sytarexLocalization.LoadLocale: a root element (attribute Default = the default locale's ID)
// holding Locale elements (ID; Default = a font name) whose String elements (ID, Value) may sit at
// any depth. The window lists every String of every locale in a grid; values and ids are edited
// in place, a new row adds a String to the locale it names (a new Locale if there is none), a
// deleted row removes its String, and Save writes the file back in the same layout.
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace XMLocalize
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1) return 1;
            Application.EnableVisualStyles();
            Application.Run(new EditorForm(args[0]));
            return 0;
        }
    }

    class EditorForm : Form
    {
        readonly string _file;
        readonly XmlDocument _doc = new XmlDocument { PreserveWhitespace = true };
        readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true, AllowUserToDeleteRows = true };
        readonly Button _save = new Button { Text = "Save", Dock = DockStyle.Bottom };

        public EditorForm(string file)
        {
            _file = file;
            Text = "XMLocalize - " + file;
            ClientSize = new Size(700, 500);
            _grid.Columns.Add("Locale", "Locale");
            _grid.Columns.Add("ID", "ID");
            _grid.Columns.Add("Value", "Value");
            _grid.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _grid.UserDeletingRow += (s, e) => { var str = e.Row.Tag as XmlElement; str?.ParentNode.RemoveChild(str); };
            _save.Click += (s, e) => Save();
            Controls.Add(_grid);
            Controls.Add(_save);

            _doc.Load(file);
            foreach (XmlElement locale in _doc.DocumentElement.SelectNodes("//Locale"))
                foreach (XmlElement str in locale.SelectNodes(".//String"))
                    _grid.Rows[_grid.Rows.Add(locale.GetAttribute("ID"), str.GetAttribute("ID"), str.GetAttribute("Value"))].Tag = str;
        }

        /// <summary>Writes each row into its String element (a new one for a new row) and saves the file.</summary>
        public void Save()
        {
            _grid.EndEdit();
            foreach (DataGridViewRow row in _grid.Rows)
            {
                if (row.IsNewRow) continue;
                string localeId = Convert.ToString(row.Cells[0].Value);
                if (!(row.Tag is XmlElement str))
                {
                    var locale = (XmlElement)_doc.DocumentElement.SelectSingleNode("//Locale[@ID='" + localeId + "']");
                    if (locale == null)
                    {
                        locale = _doc.CreateElement("Locale");
                        locale.SetAttribute("ID", localeId);
                        locale.SetAttribute("Default", "");
                        _doc.DocumentElement.AppendChild(locale);
                    }
                    row.Tag = str = (XmlElement)locale.AppendChild(_doc.CreateElement("String"));
                }
                str.SetAttribute("ID", Convert.ToString(row.Cells[1].Value));
                str.SetAttribute("Value", Convert.ToString(row.Cells[2].Value));
            }
            _doc.Save(_file);
        }
    }
}
