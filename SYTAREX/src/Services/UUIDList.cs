/*
 * Holds identifier strings in a list and fills it from sequences, data rows, tables, views or
 * delimited text. Row-based sources take each row's value through GetUUID, mostly only where a
 * UUID column is present. Some builders and NotIn skip repeats through AddUnique or
 * AddRangeUnique, while the plain constructors keep duplicates. CSV and ToString render the list
 * as comma text, and NotIn and Contains compare two lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;


namespace SYTAREX.Services
{
    /// <summary>
    /// List of UUID Strings
    /// </summary>
    public class UUIDList : List<string> 
    {
        public UUIDList()
        {
        }

        public UUIDList(IEnumerable<string> collection)
        {
            base.AddRange(collection);
        }

        public UUIDList(IEnumerable<DataRow> collection)
        {
            foreach (DataRow row in collection)
            {
                if (row.ContainsColumn("UUID"))
                {
                    this.Add(row.GetUUID());
                }
            }

        }

        public UUIDList(DataTable dataTable)
        {
            // A table without a UUID column gives an empty list before any row is read.
            if (!dataTable.ContainsColumn("UUID")) { return; }

            foreach (DataRow row in dataTable.Rows)
            {
                if (row.ContainsColumn("UUID"))
                {
                    this.Add(row.GetUUID());
                }
            }
        }

        public UUIDList(DataView dataView)
        {
            if (!dataView.Table.ContainsColumn("UUID")) { return; }

            foreach (DataRowView row in dataView)
            {
                if (row.ContainsColumn("UUID"))
                {
                    this.Add(row.GetUUID());
                }
            }
        }

        public UUIDList NotIn(UUIDList compare) 
        {
            UUIDList dest = new UUIDList();

            foreach (string uuid in this) 
            {
                // Keeps the items that are absent from compare, in this list's order: {a, b, c}
                // NotIn {b} gives {a, c}.
                if (!compare.Contains(uuid)) 
                {
                    dest.AddUnique(uuid);
                }
            }

            return dest;
        }

        public UUIDList(IEnumerable<DataRowView> collection)
        {
            foreach (DataRowView row in collection)
            {
                if (row.ContainsColumn("UUID"))
                {
                    this.Add(row.GetUUID());
                }
            }

        }

        public UUIDList(params string[] UUIDs) 
        {
            base.AddRange(UUIDs);
        }

        public static UUIDList FromCSV(string CSV) 
        {
            UUIDList list = new UUIDList();
            // Empty entries are dropped, so the leading comma that CSV writes adds no blank item.
            list.AddRange(CSV.Split(",", StringSplitOptions.RemoveEmptyEntries));
            return list;
        }

        public static UUIDList FromTextList(string CSV) 
        {
            UUIDList list = new UUIDList();
            // The text is split only on Environment.NewLine, and only the first of any repeated
            // line is kept.
            list.AddRangeUnique(CSV.Split(System.Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
            return list;
        }

        public void AddRangeUnique(IEnumerable<string> collection) 
        {
            foreach (string item in collection) 
            {
                // Each Contains call is a linear scan, so adding n items costs on the order of n
                // squared comparisons. Items keep the order in which they first appear.
                if (!this.Contains(item)) 
                {
                    this.Add(item);
                }
            }
        }

        public UUIDList(string values, string seperator)
        {
            base.AddRange(values.Split(seperator, StringSplitOptions.RemoveEmptyEntries));
        }


        /// <summary>
        /// A List&lt;DataRowView&gt; argument binds to this overload rather than the IEnumerable
        /// one, and here rows are added without any column check.
        /// </summary>
        public UUIDList(List<DataRowView> rows)
        {
            foreach (DataRowView view in rows)
            {
                this.Add(view.GetUUID());
            }
        }

        public string CSV()
        {
            if (this.Count > 0)
            {
                // A non-empty list gets a leading comma before the joined items, and an empty list
                // gives an empty string.
                return "," + this.Join(",");
            } else
            {
                return "";
            }
        }

        public override string ToString() 
        {
            return this.CSV();
        }

        /// <summary>
        /// Appends to the current contents and skips null or empty values. FromTable does the same
        /// into a new list.
        /// </summary>
        public void LoadFromTable(DataTable dt, string column) 
        {
            foreach (DataRow dr in dt.Rows) 
            {
                string uuid = dr.GetUUID(column);
                if (!string.IsNullOrEmpty(uuid)) 
                {
                    this.AddUnique(uuid);
                }
            }
        }

        public static UUIDList FromTable(DataTable dt, string column) 
        {
            UUIDList list = new UUIDList();

            foreach (DataRow dr in dt.Rows)
            {
                string uuid = dr.GetUUID(column);
                if (!string.IsNullOrEmpty(uuid))
                {
                    list.AddUnique(uuid);
                }
            }

            return list;
        }

        public string FirstUUID 
        {
            get 
            {
                // An empty list gives an empty string instead of throwing.
                if (this.Count > 0) 
                {
                    return this[0];
                } else 
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns true when the two lists share at least one item, and false when either list is
        /// empty. A UUIDList argument picks this overload over List.Contains(string).
        /// </summary>
        public bool Contains(UUIDList UUIDs) 
        {
            foreach (string UUID in this) 
            {
                if (UUIDs.Contains(UUID)) 
                {
                    return true;
                }
            }

            return false;
        }
    }
}
