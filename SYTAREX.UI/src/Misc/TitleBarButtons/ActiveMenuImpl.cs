using System.Collections.Generic;
using System.Windows.Forms;

namespace SYTAREX.UI.Misc.TitleBarButtons
{
    /// <summary>
    /// An item of a form's title-bar menu.
    /// </summary>
    public interface IActiveItem
    {
    }

    public interface IActiveItems : IList<IActiveItem>
    {
    }

    /// <summary>
    /// The title-bar menu of one form.
    /// </summary>
    public interface IActiveMenu
    {
        IActiveItems Items { get; }
    }

    /// <summary>
    /// Keeps one title-bar menu per form; the menu is dropped when its form is disposed.
    /// </summary>
    internal class ActiveMenuImpl : IActiveMenu
    {
        private static readonly Dictionary<Form, ActiveMenuImpl> _menus = new Dictionary<Form, ActiveMenuImpl>();
        private readonly ActiveItemsImpl _items = new ActiveItemsImpl();

        private ActiveMenuImpl(Form form)
        {
            form.Disposed += (o, e) => _menus.Remove(form);
        }

        public IActiveItems Items
        {
            get { return _items; }
        }

        public static IActiveMenu GetInstance(Form form)
        {
            ActiveMenuImpl menu;
            if (!_menus.TryGetValue(form, out menu))
            {
                menu = new ActiveMenuImpl(form);
                _menus.Add(form, menu);
            }
            return menu;
        }
    }
}
