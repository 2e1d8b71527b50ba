/*
 * Builds the text of a SQL WHERE clause by joining conditions, each wrapped in parentheses, with
 * AND. An OR group is collected in a separate builder and joined in as one AND condition by EndOR.
 * A StartOR overload must run before OR or EndOR, since that builder starts null. Clause adds the
 * " WHERE " prefix only when a condition exists, and Select adds it and an optional ORDER BY to a
 * query.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SYTAREX.Services
{
    public class Where
    {
        StringBuilder _or;
        StringBuilder _where = new StringBuilder();

        public Where()
        { }

        public bool IsEmpty => this._where.IsEmpty();

        public Where(string clause)
        {
            if (!string.IsNullOrEmpty(clause))
                _where.AppendFormat("({0})", clause);
        }

        public void Add(string clause)
        {
            if (string.IsNullOrWhiteSpace(clause))
                return;
            if (_where.Length > 0)
                _where.Append(" AND ");
            _where.AppendFormat("({0})", clause);
        }

        public void AddContainsAll(string fieldName, IEnumerable<string> contains)
        {
            var where = new Where();
            // Single quotes are doubled for the LIKE literal, and each term becomes its own AND
            // condition, so every term must match: Name with {"a","b"} gives (Name LIKE '%a%') AND
            // (Name LIKE '%b%').
            foreach (string contain in contains)
                where.Add("{0} LIKE '%{1}%'", fieldName, contain?.Replace("'", "''"));
            if (where.Length == 0)
                return;
            if (_where.Length > 0)
                _where.Append(" AND ");
            _where.Append(where);
        }

        /// <summary>
        /// Unlike Add(string), this adds even an empty condition, and the arguments are inserted
        /// without quote escaping.
        /// </summary>
        public void Add(string Format, params object[] Args)
        {
            if (_where.Length > 0)
                _where.Append(" AND ");
            _where.AppendFormat("({0})", string.Format(Format, Args));
        }

        public void StartOR(string clause)
        {
            // This overload stores the clause without the parentheses that the format overload
            // adds.
            _or = new StringBuilder(clause);
        }

        public void StartOR()
        {
            _or = new StringBuilder();
        }

        public void StartOR(string Format, params object[] Args)
        {
            _or = new StringBuilder();
            _or.AppendFormat("({0})", string.Format(Format, Args));
        }

        public void OR(string clause)
        {
            if (_or.Length > 0)
                _or.Append(" OR ");
            _or.AppendFormat("{0}", clause);
        }

        public void OR(string Format, params object[] Args)
        {
            if (_or.Length > 0)
                _or.Append(" OR ");
            _or.AppendFormat("{0}", string.Format(Format, Args));
        }

        public void EndOR()
        {
            // Add wraps the whole group, so StartOR(); OR("a=1"); OR("b=2"); EndOR() gives "(a=1
            // OR b=2)", and an empty group is dropped.
            Add(_or.ToString().Trim());
        }

        //
        //properties
        //
        public int Length => _where.Length;

        /// <summary>
        /// Return clause for WHERE
        /// </summary>
        public string Clause
        {
            get
            {
                if (_where.Length > 0)
                    return string.Format(" WHERE {0}", _where);
                return "";
            }
        }

        public override string ToString()
        {
            return _where.ToString();
        }

        /// <summary>
        /// Create the String for the select statement.
        /// </summary>
        /// <param name="Select">A string of the required fields.</param>
        /// <param name="OrderBy">add order by clause</param>
        public string Select(string Select, string OrderBy = "")
        {
            var select1 = Select + Clause;
            if(!String.IsNullOrEmpty(OrderBy))
            {
                select1 = $"{select1} ORDER BY {OrderBy}";
            }
            return select1;
        }

        public void Replace(string find, string replace)
        {
            // Only conditions already added are changed, not an OR group that is still open.
            _where.Replace(find, replace);
        }
    }
}
