/*
 * Binds form controls and tool strip items to named members of one data object and copies values
 * in both directions. As a designer extender it adds a Property setting to each control;
 * SetProperty records the member name per component in a dictionary and subscribes to change
 * notifications where a component offers them. Select stores the data object and fills the
 * controls, Update writes the controls back, and a change notification copies just that control
 * and raises BoundPropertyChanged. Member access goes through Munger, while ControlGetValue and
 * ControlSetValue choose the control's value property by type.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using SYTAREX.Services;

namespace SYTAREX.UI.Services
{
    [ToolboxBitmapAttribute(@"P:\SYTAREX\Library\UI\Services\sytarexObjectBinder.toolbox.png")]
    [ProvideProperty("Property", typeof(Component))]
    public class ObjectBinder : Component, IExtenderProvider
    {
        /// <summary>
        /// Flags enum: values combine bitwise, and None is the empty set.
        /// </summary>
        [Flags]
        public enum DiagOption
        {
            None = 0,
            ChangedEvents = 1
        }
        public delegate void BoundPropertyChangedHandler(ObjectBinder sender, Component objectChanged);
        
        public event BoundPropertyChangedHandler BoundPropertyChanged;

        /// <summary>
        /// Maps each component to its bound member name; a key exists only while its name is
        /// non-empty, because SetProperty removes the entry when given an empty name.
        /// </summary>
        private readonly Dictionary<Component, ObjectFieldInfo> _controls;
        /// <summary>
        /// Set by Select and used whenever a copy method gets no explicit source or destination;
        /// while it is null those calls do nothing.
        /// </summary>
        private object _dataObject;
        private IContainer components;
        public ObjectBinder()
        {
            _controls = new Dictionary<Component, ObjectFieldInfo>();
            InitializeComponent();
        }

        public ObjectBinder(IContainer container)
        {
            _controls = new Dictionary<Component, ObjectFieldInfo>();
            ///<summary>
            /// Required for Windows.Forms Class Composition Designer support
            ///</summary>
            container.Add(this);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DefaultValue("") tells the designer an empty name is the default, so unbound components
        /// get no serialized setting; null or unregistered components return "".
        /// </summary>
        [DefaultValue("")]
        public virtual string GetProperty(Component control)
        {
            if (control is null)
                return "";
            string value = "";
            if (_controls.ContainsKey(control))
                value = _controls[control].PropertyName;
            return value;
        }

        /// <summary>
        /// An empty name unbinds; a new component is registered and subscribed; an existing one
        /// only has its name changed in place, so its subscription is kept.
        /// </summary>
        public virtual void SetProperty(Component c, string propertyName)
        {
            if (c == null)
                throw new ArgumentNullException("c");
            if (string.IsNullOrEmpty(propertyName))
            {
                RemoveControl(c);
                return;
            }
            if (!_controls.ContainsKey(c))
            {
                AddControl(c, propertyName);
                return;
            }
            _controls[c].PropertyName = propertyName;
        }

        private void AddControl(Component c, string propertyName)
        {
            var info = new ObjectFieldInfo(propertyName);
            _controls.Add(c, info);
            // Only components implementing IObjectBinderChangeNotification push their own changes;
            // others are read only on Update or an explicit copy call.
            if(c is IObjectBinderChangeNotification)
                (c as IObjectBinderChangeNotification).BoundPropertyChanged += new SimpleEventHandler(OnBoundPropertyChanged);
        }
        private void RemoveControl(Component c)
        {
            if (_controls.ContainsKey(c))
            {
                _controls.Remove(c);
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method.
                if (c is IObjectBinderChangeNotification)
                    (c as IObjectBinderChangeNotification).BoundPropertyChanged -= new SimpleEventHandler(OnBoundPropertyChanged);
            }
        }

        private void OnBoundPropertyChanged(object sender)
        {
            // Ignored until Select has set a data object, and for senders that are no longer
            // bound.
            if (sender is Component && _dataObject != null && _controls.ContainsKey(sender as Component))
            {
                CopyControlToObject(sender as Component);
                BoundPropertyChanged?.Invoke(this, sender as Component);
                
            }
        }

        public DiagOption DiagOptions { get; set; }

        /// <summary>
        /// Offered only for controls and tool strip items, even though ProvideProperty names
        /// Component.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            if (extendee is Control)
                return true;
            if (extendee is ToolStripItem)
                return true;
            return false;
        }

        /// <summary>
        /// Select must come before Update or any change notification for those to have a target.
        /// </summary>
        public void Select(object DataObject)
        {
            _dataObject = DataObject;
            CopyObjectToUI();
        }

        public void Update()
        {
            CopyUIToObject();
        }

        public void CopyObjectToUI(object source = null)
        {
            if (source is null)
                source = _dataObject;
            if (source is null) return;
            foreach (var kp in _controls)
            {
                var propName = kp.Value.PropertyName;
                // A comma list such as "Text,Enabled" reads each named member from the source and
                // writes it to the member of the same name on the control, bypassing
                // ControlSetValue; empty entries are dropped.
                if (propName.Contains(","))
                {
                    foreach (string p in propName.Split(",", StringSplitOptions.RemoveEmptyEntries))
                    {
                        Munger.SetValue(kp.Key, p, Munger.GetValue(source, p));
                    }
                    continue;
                }

                var val = Munger.GetValue(source, kp.Value.PropertyName);
                // Null members are skipped, so the control keeps whatever it showed before.
                if (val != null)
                    ControlSetValue(kp.Key, val);
            }
        }
        
        public void CopyUIToObject(object dest = null)
        {
            if (dest is null)
                dest = _dataObject;
            
            if (dest is null) return;
            foreach (var kp in _controls)
            {
                // Comma lists go to CopyControlToObject, which copies each named member from the
                // control to the destination.
                if (kp.Value.PropertyName.Contains(","))
                {
                    CopyControlToObject(kp.Key, dest);
                }
                Munger.SetPropertySafe(dest, kp.Value.PropertyName, ControlGetValue(kp.Key));
            }
        }

        /// <summary>
        /// Unlike the other overload, this one does nothing when the destination is null instead of
        /// using the selected object; otherwise it forwards to the Component overload with the
        /// bound name.
        /// </summary>
        public void CopyControlToObject(object control, object dest = null)
        {
            if (control is Component c && !(dest is null))
                CopyControlToObject(c, dest);
        }

        /// <summary>
        /// propertyName defaults to the name bound to the control, so unbound controls are ignored;
        /// passing a name lets a control be copied into any member.
        /// </summary>
        public void CopyControlToObject(Component control, object dest = null, string propertyName = "")
        {
            if (dest is null)
                dest = _dataObject;
            if (control is null || dest is null)
                return;

            if (string.IsNullOrEmpty(propertyName))
            {
                propertyName = GetProperty(control);
            }
            if (string.IsNullOrEmpty(propertyName))
                return;

            if (propertyName.Contains(","))
            {
                foreach (string p in propertyName.Split(",", StringSplitOptions.RemoveEmptyEntries))
                {
                    Munger.SetValue(dest, p, Munger.GetValue(control, p));
                }
                return;
            }

            // A single name takes the value ControlGetValue picks for the control and writes it
            // with Munger.SetPropertySafe.
            object value = ControlGetValue(control);
            Munger.SetPropertySafe(dest, propertyName, value);
        }

        /// <summary>
        /// Fills only the listed controls, each from its own bound member; unbound controls and
        /// null members are skipped.
        /// </summary>
        public void CopyObjectToControl(object source, params Control[] controls)
        {
            if (source is null)
                source = _dataObject;
            if (source is null) return;
            foreach (Component c in controls)
            {
                var propName = GetProperty(c);
                if (string.IsNullOrEmpty(propName)) continue;
                var val = Munger.GetValue(source, propName);
                if (val != null)
                    ControlSetValue(c, val);
            }
        }
        
        /// <summary>
        /// Branches are checked in order and the first match wins: IObjectBinderColumn lets a
        /// custom control supply its own value, known types give their typed value, and any other
        /// Control falls back to Text. A component that matches none, such as a ToolStripItem that
        /// isn't a ToolStripButton, gives null.
        /// </summary>
        private object ControlGetValue(Component theControl)
        {
            object value = null;
            if (theControl is IObjectBinderColumn)
            {
                value = (theControl as IObjectBinderColumn).Value;
            }
            else if (theControl is DateTimePicker)
            {
                value = (theControl as DateTimePicker).Value;
            }
            else if (theControl is MonthCalendar)
            {
                value = (theControl as MonthCalendar).SelectionStart;
            }
            else if (theControl is CheckBox)
            {
                value = (theControl as CheckBox).Checked;
            }
            else if (theControl is Graphite.SpinSlider)
            {
                value = (theControl as Graphite.SpinSlider).Value;
            }
            else if (theControl is Graphite.SpinTextbox)
            {
                value = (theControl as Graphite.SpinTextbox).Value;
            }
            else if (theControl is Graphite.SpinCombo)
            {
                value = (theControl as Graphite.SpinCombo).Value;
            }
            else if (theControl is Graphite.SpinCheckbox)
            {
                value = (theControl as Graphite.SpinCheckbox).Checked;
            }
            else if (theControl is RadioButton)
            {
                value = (theControl as RadioButton).Checked;
            }
            else if (theControl is ToolStripButton)
            {
                value = (theControl as ToolStripButton).Checked;
            }
            else if (theControl is Control)
            {
                value = (theControl as Control).Text;
            }

            // Any value whose SafeDataCaster.ToString text is empty, such as an empty Text, is
            // returned as DBNull.Value, so the destination receives a database null instead of an
            // empty string.
            if (SafeDataCaster.ToString(value, "").Length == 0) return DBNull.Value;
            return value;
        }

        /// <summary>
        /// Exceptions are caught, so a failed assignment is dropped without notice.
        /// </summary>
        private void ControlSetValue(Component theControl, object Value)
        {
            try
            {
                if (theControl is IObjectBinderColumn)
                {
                    (theControl as IObjectBinderColumn).Value = Value;
                }
                else
                {
                    if (theControl is DateTimePicker)
                    {
                        var dtp = (DateTimePicker)theControl;
                        try
                        {
                            // Non-DateTime values are unboxed as int and turned into a date by
                            // SafeDataCaster.DateFromValue; any other boxed type, or a date
                            // outside the picker's range, throws and the picker shows the current
                            // time instead.
                            if (Value is DateTime)
                            {
                                dtp.Value = (DateTime)Value;
                            }
                            else
                            {
                                dtp.Value = SafeDataCaster.DateFromValue((int)Value);
                            }
                        }
                        catch
                        {
                            dtp.Value = DateTime.Now;
                        }
                    }
                    if (theControl is MonthCalendar)
                    {
                        var mc = (MonthCalendar)theControl;
                        try
                        {
                            if (Value is DateTime)
                            {
                                mc.SelectionStart = (DateTime)Value;
                            }
                            else
                            {
                                mc.SelectionStart = SafeDataCaster.DateFromValue((int)Value);
                            }
                        }
                        catch
                        {
                            mc.SelectionStart = DateTime.Now;
                        }
                        // Returns after the calendar so the later branches are not tried.
                        return;
                    }
                    // The boolean, numeric and text branches convert through SafeDataCaster,
                    // passing false, 0 or an empty string as the default.
                    if (theControl is CheckBox)
                    {
                        (theControl as CheckBox).Checked = (bool)SafeDataCaster.ToBool(Value, false);
                    }
                    else if (theControl is Graphite.SpinSlider)
                    {
                        (theControl as Graphite.SpinSlider).Value = (float)SafeDataCaster.ToFloat(Value, 0);
                    }
                    else if (theControl is Graphite.SpinTextbox)
                    {
                        (theControl as Graphite.SpinTextbox).Value = SafeDataCaster.ToString(Value, "");
                    }
                    else if (theControl is Graphite.SpinCombo)
                    {
                        (theControl as Graphite.SpinCombo).Value = SafeDataCaster.ToString(Value, "");
                    }
                    else if (theControl is Graphite.SpinCheckbox)
                    {
                        (theControl as Graphite.SpinCheckbox).Checked = (bool)SafeDataCaster.ToBool(Value, false);
                    }
                    else if (theControl is RadioButton)
                    {
                        (theControl as RadioButton).Checked = (bool)SafeDataCaster.ToBool(Value, false);
                    }
                    else if (theControl is ToolStripButton)
                    {
                        (theControl as ToolStripButton).Checked = (bool)SafeDataCaster.ToBool(Value, false);
                    }
                    else if (theControl is Control)
                    {
                        // Any other control shows the value's ToString as its Text.
                        if (theControl != null)
                            try { (theControl as Control).Text = Value.ToString(); } catch { }
                    }
                }
            }
            catch (Exception ex)
            {
            }

        }
    }

    /// <summary>
    /// Holds the member name in a mutable field so SetProperty can rename a binding without
    /// replacing its dictionary entry.
    /// </summary>
    internal class ObjectFieldInfo
    {
        public string PropertyName = "";
        public ObjectFieldInfo(string PropertyName)
        {
            this.PropertyName = PropertyName;
        }

    }
}
