using System.Linq;
using System.Text;

namespace SYTAREX
{
    /// <summary>
    /// Provides a class to create well-formed SQL WHERE clauses
    /// </summary>
    public class Where
    {
        /// <summary>
        /// Holds only the conjoined clauses. The WHERE keyword is added by Clause.
        /// </summary>
        private StringBuilder where = new StringBuilder();

        /// <summary>
        /// Creates an empty instance of Where
        /// </summary>
        public Where()
        {
        }

        /// <summary>
        /// Creates an new instance of Where with the specified clause
        /// </summary>
        /// <param name="clause">Where clause (i.e. "myfield='myvalue'"</param>
        public Where(string clause)
        {
            // Unlike Add, a null or empty clause here leaves the builder empty.
            if(!string.IsNullOrEmpty(clause))
            {
                where.AppendFormat("({0})", clause);
            }
        }

        /// <summary>
        /// Adds clauses with the AND operator.  The default behavior requires all clauses to be true.
        /// </summary>
        /// <param name="clause">A conditional clause</param>
        public void Add(string clause)
        {
            // AND goes only between clauses, and each clause is wrapped in parentheses so an OR
            // inside one stays grouped: "a=1" then "b=2 OR c=3" gives "(a=1) AND (b=2 OR c=3)".
            if(where.Length > 0)
            {
                where.Append(" AND ");
            }
            where.AppendFormat("({0})", clause);
        }

        /// <summary>
        /// Adds formatted clauses with the AND operator.  All clauses must be true to result in true.
        /// </summary>
        /// <param name="Format">Format string of the following form: FieldName = '{0}'.  This format string is placed in a string.Format() call.</param>
        /// <param name="Args">One or more comma-separated arguments of any type</param>
        public void Add(string Format, params object[] Args)
        {
            // Format and Args are expanded by string.Format before wrapping, so literal braces in
            // Format must be doubled.
            if(where.Length > 0)
            {
                where.Append(" AND ");
            }
            where.AppendFormat("({0})",string.Format(Format, Args));
        }

        /// <summary>
        /// Returns the well-formatted clause with a leading "WHERE" keyword
        /// </summary>
        /// <returns>Formatted, conjoined clauses with a leading WHERE keyword</returns>
        public string Clause
        {
            get
            {
                if(where.Length > 0)
                {
                    // The leading space lets Select append this directly: "SELECT * FROM t"
                    // becomes "SELECT * FROM t WHERE (a=1)".
                    return string.Format(" WHERE {0}", where.ToString());
                }
                return "";
            }
        }


        /// <summary>
        /// Returns the well-formatted clause(s) without a leading "WHERE" keyword
        /// </summary>
        /// <returns>Formatted clause(s)</returns>
        public override string ToString()
        {
            return where.ToString();
        }

        /// <summary>
        /// Creates a well-formatted SQL Select statement containing the provided SELECT and WHERE clauses
        /// </summary>
        /// <param name="Select">The contents of the SELECT portion of the SQL statement</param>
        /// <param name="OrderBy">Optional ORDER BY column</param>
        /// <returns></returns>
        public string Select(string Select, string OrderBy = "")
        {
            string sql = Select + Clause;
            if (!string.IsNullOrEmpty(OrderBy))
            {
                sql = string.Format("{0} ORDER BY {1}",sql,OrderBy);
            }
            return sql;
        }
    }
}
