/*
 * Declares a callback that builds a LINQ expression tree from OpFuncArgs.
 */
using System.Linq.Expressions;

namespace ExpressionEvaluator2
{
    internal delegate Expression OpFuncDelegate(OpFuncArgs args);
}
