namespace ExpressionEvaluator2
{
    /// <summary>
    /// The arguments handed to an OpFuncDelegate. No operator function reads any yet, so it holds
    /// no members.
    /// </summary>
    internal class OpFuncArgs
    {
    }
}
