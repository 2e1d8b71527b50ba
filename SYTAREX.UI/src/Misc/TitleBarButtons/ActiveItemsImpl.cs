/*
 * Implements IActiveItems purely by inheriting ListWithEvents<IActiveItem>, adding only a
 * parameterless constructor.
 */
using TheCodeKing.ActiveButtons.Utils;

namespace SYTAREX.UI.Misc.TitleBarButtons
{
    internal class ActiveItemsImpl : ListWithEvents<IActiveItem>, IActiveItems
    {
        #region ctor

        public ActiveItemsImpl() : base() { }

        #endregion
    }
}
