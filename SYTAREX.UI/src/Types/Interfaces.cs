using SYTAREX.UI.Services;

namespace SYTAREX.UI.Services
{
    /// <summary>
    /// A control or component that localizes its own texts. sytarexLocalization hands itself
    /// over and does not walk into such a control's children.
    /// </summary>
    public interface ILocalize
    {
        void Localize(sytarexLocalization Service);
    }

    /// <summary>
    /// A control whose bound value the object binder reads and writes through Value instead of
    /// the bound property.
    /// </summary>
    public interface IObjectBinderColumn
    {
        object Value { get; set; }
    }

    /// <summary>
    /// A control that tells the object binder when the user changed its bound value.
    /// </summary>
    public interface IObjectBinderChangeNotification
    {
        event SimpleEventHandler BoundPropertyChanged;
    }
}

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// A control that builds its tool tip text when the tip is about to show.
    /// </summary>
    public interface IDynamicTipProvider
    {
        string DynamicTip();
    }
}
