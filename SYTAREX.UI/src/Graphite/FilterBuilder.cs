using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A field the filter builder can filter on: Name is the column the criteria test, Caption
    /// the text shown for it, Type picks the operators from the operator table.
    /// </summary>
    public class FilterBuilderField
    {
        public FilterBuilderField(string Name, FieldTypes Type, string Caption)
        {
            this.Name = Name;
            this.Type = Type;
            this.Caption = Caption;
        }

        public string Name { get; private set; }
        public FieldTypes Type { get; private set; }
        public string Caption { get; private set; }

        /// <summary>
        /// The column name written into the criteria.
        /// </summary>
        public string WhereName
        {
            get { return Name; }
        }

        /// <summary>
        /// Values offered in a drop-down for the field; empty gives a plain text box.
        /// </summary>
        public List<string> ListItems { get; } = new List<string>();
    }

    /// <summary>
    /// Builds a row filter from criteria rows (field, operator, value), one FilterBuilderItem
    /// each, with an empty row at the bottom to add the next field. Where joins the rows' criteria
    /// with AND; XML saves and restores the rows.
    /// </summary>
    public class FilterBuilder : UserControl
    {
        internal Dictionary<string, FilterBuilderField> _colFields = new Dictionary<string, FilterBuilderField>();
        internal XmlDocument _docOperators = new XmlDocument();
        private FilterBuilderItem _itemNew;

        /// <summary>
        /// Raised when a row was added or removed, so the owner can fit the height to
        /// FilterHeight.
        /// </summary>
        public event SimpleEventHandler FilterHightChanged;

        /// <summary>
        /// Raised when a row's field, operator or value changed.
        /// </summary>
        public event SimpleEventHandler Changed;

        /// <summary>
        /// Raised when Enter is pressed in a row's value.
        /// </summary>
        public event SimpleEventHandler EnterPressed;

        public FilterBuilder() : base()
        {
            _docOperators.LoadXml(Properties.Resources.OperatorsXML);
            AutoScroll = true;
            AddNewItemRow();
        }

        private void AddNewItemRow()
        {
            _itemNew = new FilterBuilderItem(this);
            Controls.Add(_itemNew);
            // Top-docked rows are stacked from the end of Controls, so the row at index 0 is the
            // lowest; the empty row stays there.
            _itemNew.BringToFront();
        }

        /// <summary>
        /// The height that shows every row.
        /// </summary>
        public int FilterHeight
        {
            get
            {
                int height = Padding.Vertical;
                foreach (Control c in Controls)
                {
                    if (c is FilterBuilderItem)
                        height += c.Height;
                }
                return height;
            }
        }

        /// <summary>
        /// Adds a field; the caption is the localized "$ID" given, falling back to the name.
        /// </summary>
        public FilterBuilderField AddField(string Name, FieldTypes Type, string CaptionID)
        {
            var field = new FilterBuilderField(Name, Type, StaticLocalization.GetLocalizedString("$" + CaptionID + " " + Name));
            _colFields[Name] = field;
            return field;
        }

        /// <summary>
        /// Drops every field and every row.
        /// </summary>
        public void ClearFields()
        {
            ClearCriteria();
            _colFields.Clear();
        }

        private void ClearCriteria()
        {
            foreach (FilterBuilderItem item in CriteriaItems())
            {
                Controls.Remove(item);
                item.Dispose();
            }
        }

        private List<FilterBuilderItem> CriteriaItems()
        {
            var items = new List<FilterBuilderItem>();
            // Controls holds the rows bottom first, so walk it backwards to get screen order.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                var item = Controls[i] as FilterBuilderItem;
                if (item != null && item != _itemNew)
                    items.Add(item);
            }
            return items;
        }

        internal List<FilterBuilderField> GetAvailableFields()
        {
            return new List<FilterBuilderField>(_colFields.Values);
        }

        /// <summary>
        /// Adds a row for the named field above the empty row; an unknown name adds nothing.
        /// </summary>
        public FilterBuilderItem AddCriteria(string FieldName)
        {
            FilterBuilderField field;
            if (!_colFields.TryGetValue(FieldName, out field))
                return null;
            return AddCriteria(field);
        }

        public FilterBuilderItem AddCriteria(FilterBuilderField Field)
        {
            var item = new FilterBuilderItem(this, Field);
            Controls.Add(item);
            // Put the new row just above the empty row.
            Controls.SetChildIndex(item, 1);
            FilterHightChanged?.Invoke(this);
            return item;
        }

        internal void RemoveCriteria(FilterBuilderItem item)
        {
            Controls.Remove(item);
            FilterHightChanged?.Invoke(this);
            Changed?.Invoke(this);
        }

        internal void FilterItemChanged(FilterBuilderItem item)
        {
            Changed?.Invoke(this);
        }

        internal void RaiseEnterPressed()
        {
            EnterPressed?.Invoke(this);
        }

        /// <summary>
        /// The criteria of all rows joined with AND; rows without a complete value are left out.
        /// </summary>
        public string Where
        {
            get
            {
                var sb = new StringBuilder();
                foreach (FilterBuilderItem item in CriteriaItems())
                {
                    string where = item.Where;
                    if (where.Length == 0)
                        continue;
                    if (sb.Length > 0)
                        sb.Append(" AND ");
                    sb.AppendFormat("({0})", where);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The rows as a FilterBuilderCriteria element with one Criteria child per row. Setting
        /// it replaces the rows.
        /// </summary>
        public string XML
        {
            get
            {
                var doc = new XmlDocument();
                XmlElement root = doc.CreateElement("FilterBuilderCriteria");
                doc.AppendChild(root);
                foreach (FilterBuilderItem item in CriteriaItems())
                {
                    if (item.Field == null)
                        continue;
                    XmlElement node = doc.CreateElement("Criteria");
                    item.XmlSave(node);
                    root.AppendChild(node);
                }
                return doc.OuterXml;
            }
            set
            {
                ClearCriteria();
                if (!string.IsNullOrEmpty(value))
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(value);
                    foreach (XmlElement node in doc.DocumentElement.SelectNodes("Criteria"))
                    {
                        FilterBuilderItem item = AddCriteria(node.GetAttribute("FieldName"));
                        item?.XmlLoad(node);
                    }
                }
                FilterHightChanged?.Invoke(this);
            }
        }
    }
}
