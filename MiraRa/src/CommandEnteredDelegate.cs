/*
 * Handler type of CLI.CommandEntered, receiving the trimmed text and awaited parameter name.
 */
namespace MiraRa
{
    public delegate void CommandEnteredDelegate(CLIArgs args);
}
