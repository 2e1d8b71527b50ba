/*
 * Shows the rows of a named table from the SQLite catalog file in a frmTableList dialog and
 * records the user's choice. Callers set TableName, Caption and optionally Sort and WhereClause,
 * and register filter fields and default criteria before calling ShowTable. ShowTable fills the
 * form's filter builder, loads the table through GetTable, shows the form modally and, once it
 * closes, keeps its DialogResult and selection. GetTable opens its own connection on each call. If
 * loading fails, it reports the error and returns an empty table named after the requested table.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SYTAREX.UI.Graphite;

namespace ZennoRia.Controls
{
    public class TableList : Component
    {
        /// <summary>
        /// Set only by ShowTable after the dialog closes; null until then.
        /// </summary>
        public Dictionary<string, string> Selection; 
        public string Caption = "";
        public string TableName; 
        public List<FilterField> FilterFields = new List<FilterField>();
        public Dictionary<string, string> DefaultFields = new Dictionary<string, string>();
        public string Sort;
        /// <summary>
        /// Appended verbatim after the table name, so it must be empty or a complete clause such as
        /// "WHERE ...".
        /// </summary>
        public string WhereClause = "";
        private System.ComponentModel.IContainer components = null;

        public TableList()
        {
            // This call is required by the Windows.Forms Component Designer.
            InitializeComponent();
        }

        public TableList(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }
        public void ClearFilterList()
        {
            FilterFields.Clear();
            DefaultFields.Clear();
        }

        public FilterField AddFilterField(string Name, SYTAREX.UI.FieldTypes Type) 
        {
            FilterField filterField = new FilterField(Name, Type);
            FilterFields.Add(filterField);
            return filterField;
        }
        public void AddCriteria(string Name)
        {
            // Dictionary.Add throws on a duplicate name, so each criterion can be added once per
            // ClearFilterList.
            DefaultFields.Add(Name, "");
        }
        public void AddCriteria(string Name, string value)
        {
            DefaultFields.Add(Name, value);
        }
        public DialogResult ShowTable()
        {
            DialogResult dlgResult;

            using (frmTableList frm = new frmTableList())
            {
                frm.Text = Caption;
                // Show filters, if any
                if (FilterFields.Count > 0)
                {
                    // Default criteria are applied only when at least one filter field exists;
                    // otherwise they are ignored.
                    frm.filterBuilder.Visible = true;
                    foreach (FilterField fld in FilterFields)
                    {
                        frm.filterBuilder.AddField(fld.Name, fld.Type, "");
                    }
                    foreach (string strDefaultField in DefaultFields.Keys) 
                    {
                        frm.filterBuilder.AddCriteria(strDefaultField).Value = DefaultFields[strDefaultField];
                    }
                }
                else frm.filterBuilder.Visible = false;

                LoadListFromDB(frm);

                frm.ShowDialog();
                // Read after ShowDialog returns but before the using block disposes the form.
                dlgResult = frm.DialogResult;
                Selection = frm.GetSelection();
            }
            
            return dlgResult;
        }

        private void LoadListFromDB(frmTableList form)
        {
            form.records = new DataTable();
            // The fresh table from the line above is immediately replaced by the loaded one.
            form.records = GetTable(TableName);
            form.Sort = Sort;
            form.InitList();
            form.LoadList();
            form.AutosizeColumns();
        }

        public DataTable GetTable(string table)
        {
            DataTable records = new DataTable(table);

            string connectionString = "Data Source = " + Common.CatalogFileSpec() + "; Provider=System.Data.SQLite";

            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(connectionString))
                {
                    connection.Open();

                    // Quotes the identifier, doubling embedded quotes, so my"tab becomes
                    // "my""tab".
                    string quotedTable = "\"" + table.Replace("\"", "\"\"") + "\"";
                    string commandQuery = string.Format(@"SELECT * FROM {0} {1}", quotedTable, WhereClause);

                    SQLiteCommand command = new SQLiteCommand(commandQuery, connection);

                    SQLiteDataReader reader = command.ExecuteReader();

                    DataSet dsCatalog = new DataSet("Catalog");
                    // Naming the loaded table after the requested one lets it be retrieved by that
                    // name below.
                    dsCatalog.Load(reader, LoadOption.OverwriteChanges, new string[] { table });

                    records = dsCatalog.Tables[table];
                }
            }
            catch (Exception ex)
            {
                // On failure, the error goes to the controller and a message box, and the empty
                // table created at the start is returned.
                Controller.HandleException("Unable to load catalog. " + connectionString, ex, true, "");
                MessageBox.Show(ex.Message + "\n" + connectionString);
            }
            return records;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region Disposal Method
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
        #endregion
    }
}
