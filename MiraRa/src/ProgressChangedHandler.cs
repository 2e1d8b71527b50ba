namespace MiraRa
{
    /// <summary>
    /// Handler for progress reports given in whole percent.
    /// </summary>
    public delegate void ProgressChangedHandler(int PercentComplete);
}
