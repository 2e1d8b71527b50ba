using System.Windows.Forms;
using TheCodeKing.ActiveButtons.Utils;

namespace SYTAREX.UI.Misc.TitleBarButtons
{
    /// <summary>
    /// Represents the where functionality for interacting with the custom menu.
    /// </summary>
    public static class ActiveMenu
    {
        /// <summary>
        /// Used to add a custom menu to a Form. It accepts a reference to the current form, though this could be of type UserControl
        /// or any type that exposes a parent property to the enclosing form. This function takes a snapshot of the existing menu structure at the time of its 
        /// invocation.
        /// </summary>
        /// <param name="form">Represents the form that will contain the menu we are interested in.</param>
        /// <returns>Returns an IActiveMenu instance.</returns>
        public static IActiveMenu GetInstance(Form form)
        {
            // Only a static entry point. All work is done by ActiveMenuImpl.GetInstance, which
            // receives the form as given.
            return ActiveMenuImpl.GetInstance(form);
        }
    }
}
