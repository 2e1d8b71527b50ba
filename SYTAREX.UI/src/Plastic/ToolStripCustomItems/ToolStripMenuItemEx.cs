using System;
using System.Windows.Forms;
using SYTAREX.UI.Services;
using SYTAREX.Services;

namespace SYTAREX.UI.Plastic.ToolStripCustomItems
{
	/// <summary>
	/// Extends the standard ToolStripMenuItem by providing support for syncing menu checks with
	/// a property value (like a Bool form checkbox)
	/// </summary>
	public class ToolStripMenuItemEx : ToolStripMenuItem, IObjectBinderColumn, IObjectBinderChangeNotification
	{
		/// <summary>
		/// True only while Checked is set from code, so that change is not reported as a user edit.
		/// </summary>
		bool _inSetter;
		
		/// <summary>
		/// This is a proxy for the standard checked property so that we can set the checked - without
		/// firing the CheckChanged event
		/// </summary>
		public new bool Checked {
			get { return base.Checked;}
			set { 
				_inSetter = true;
				base.Checked = value;
				_inSetter = false;
			}
		}
		
		public event SimpleEventHandler BoundPropertyChanged;
		
		protected override void  OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			// Only checks changed by the user raise BoundPropertyChanged; changes made through the
			// binder do not echo back.
			if (_inSetter) return;
			
			if (BoundPropertyChanged != null)
				BoundPropertyChanged(this);
		}
		
		
		#region "IObjectBinderColumn Interface"
		
		// these add support to allow this to act as a data binder column
		public object Value {
			get { return this.Checked; }
			// A value that cannot be read as a bool unchecks the item.
			set { Checked = SafeDataCaster.ToBool(value, false); }
		}

		#endregion
		
		
	}
}
