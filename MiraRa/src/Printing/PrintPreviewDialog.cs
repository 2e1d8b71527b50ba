namespace MiraRa.Printing
{
    /// <summary>
    /// The print preview window of the drawings: the standard preview dialog, sized and given its
    /// document by the caller.
    /// </summary>
    public class PrintPreviewDialog : System.Windows.Forms.PrintPreviewDialog
    {
    }
}
