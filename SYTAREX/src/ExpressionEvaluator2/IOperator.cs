/*
 * Describes an operator by its text, precedence, argument count and associativity.
 */
namespace ExpressionEvaluator2
{
    interface IOperator
    {
        string value { get; set; }
        int precedence { get; set; }
        int arguments { get; set; }
        bool leftassoc { get; set; }
    }
}
