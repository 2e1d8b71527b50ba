/*
 * Pairs a command-line command with its parameter and carries a Handled flag that starts false.
 */
namespace MiraRa
{
    public class CLIArgs
    {
        public bool Handled = false;
        public string Command = "";
        public string Parameter = "";
        public CLIArgs(string Command, string Parameter)
        {
            this.Command = Command;
            this.Parameter = Parameter;
        }
    }
}
