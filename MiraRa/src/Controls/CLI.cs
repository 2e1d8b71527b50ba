using System.Drawing;
using System.Windows.Forms;

namespace MiraRa.Controls
{
    /// <summary>
    /// The command line of the CAD surface: a prompt and an entry box. Return sends the typed text,
    /// with the parameter name the active tool asked for, through CommandEntered and clears the box.
    /// </summary>
    public class CLI : UserControl
    {
        private readonly Label lblPrompt = new Label();
        private readonly TextBox txtCommand = new TextBox();

        public event CommandEnteredDelegate CommandEntered;

        /// <summary>
        /// Keys other than Return pressed in the entry box, for the host to act on.
        /// </summary>
        public event KeyEventHandler UnhandledKeyDown;

        /// <summary>
        /// The name of the value the active tool expects next.
        /// </summary>
        public string Parameter = "";

        public CLI()
        {
            lblPrompt.AutoSize = true;
            lblPrompt.Dock = DockStyle.Left;
            lblPrompt.TextAlign = ContentAlignment.MiddleLeft;
            txtCommand.Dock = DockStyle.Fill;
            txtCommand.BorderStyle = BorderStyle.FixedSingle;
            txtCommand.KeyDown += txtCommand_KeyDown;
            Controls.Add(txtCommand);
            Controls.Add(lblPrompt);
            Height = txtCommand.Height;
        }

        public string Prompt
        {
            get { return lblPrompt.Text; }
            set { lblPrompt.Text = value.Length > 0 ? value + ":" : ""; }
        }

        public new bool Focus()
        {
            return txtCommand.Focus();
        }

        private void txtCommand_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                if (UnhandledKeyDown != null) UnhandledKeyDown(this, e);
                return;
            }
            e.SuppressKeyPress = true;
            string command = txtCommand.Text.Trim();
            txtCommand.Text = "";
            if (CommandEntered != null)
            {
                CommandEntered(new CLIArgs(command, Parameter));
            }
        }
    }
}
