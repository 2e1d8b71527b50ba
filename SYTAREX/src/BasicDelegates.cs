/*
 * Declares global-namespace delegate signatures for parameterless, sender-only, dialog-close,
 * cancellable-value and Where-building callbacks.
 */
using System.Windows.Forms;
using System.ComponentModel;
using SYTAREX.Services;

public delegate void SimpleEventHandler(object Sender);
public delegate void BasicEventHandler();
public delegate void CloseFormHandler(DialogResult Result);
public delegate void CancelValueEventHandler(object Sender, CancelEventArgs e, object Value);
public delegate void ConstructWhereDelegate(Where where);
