namespace ZennoRia.PA
{
    /// <summary>
    /// The outcome of a search that reports how far it got: the value found, and whether it was
    /// found. The default is "not found".
    /// </summary>
    public struct ProgressResult<T>
    {
        public T Value { get; }
        public bool Found { get; }

        public ProgressResult(T value)
        {
            Value = value;
            Found = true;
        }
    }
}
