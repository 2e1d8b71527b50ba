namespace MiraRa.ExpressionEvaluator
{
    /// <summary>
    /// Evaluates expressions through one shared Calculator.
    /// </summary>
    public static class CalculatorService
    {
        private static readonly Calculator _calculator = new Calculator();

        public static double Evaluate(string Expression)
        {
            return _calculator.Evaluate(Expression);
        }
    }
}
