using System;
using System.Data;
using System.Globalization;

namespace MiraRa.ExpressionEvaluator
{
    /// <summary>
    /// Evaluates an arithmetic expression typed by the user (numbers with + - * / and brackets,
    /// invariant decimal point), for example "25.4*2+1" gives 51.8. Text that is not a valid
    /// expression throws.
    /// </summary>
    public class Calculator
    {
        private readonly DataTable _table = new DataTable();

        public double Evaluate(string Expression)
        {
            object result = _table.Compute(Expression, "");
            return Convert.ToDouble(result, CultureInfo.InvariantCulture);
        }
    }
}
