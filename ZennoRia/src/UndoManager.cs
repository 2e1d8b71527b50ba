/*
 * Keeps a bounded list of captioned XML snapshots and a cursor into it. Callers record states
 * through Snapshot and move back and forth with Undo and Redo, which return the XML to restore.
 * The cursor _intUndoPos counts entries up to and including the current state, so the current
 * snapshot is at index _intUndoPos - 1. Callers set Undoing while they apply a returned state, so
 * any Snapshot calls made in that time are ignored.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZennoRia
{
    public class UndoManager
    {
        /// <summary>
        /// Ordered oldest first; entries at or past the cursor can be redone.
        /// </summary>
        private readonly List<UndoItem> stackUndo = new List<UndoItem>();
        private int _intUndoPos;
        /// <summary>
        /// Once the list grows past this cap, the oldest entry is dropped.
        /// </summary>
        private int _intMaxUndos = 10;
        public bool Undoing = false;

        public string UndoCaption
        {
            get
            {
                if (_intUndoPos > 0)
                    return stackUndo[_intUndoPos - 1].Caption;
                else
                    return "";
            }
        }

        public string RedoCaption
        {
            get
            {
                if (RedoCount > 0)
                    return stackUndo[_intUndoPos].Caption;
                else
                    return "";
            }
        }

        public int UndoCount
        {
            get { return _intUndoPos; }
        }

        public int RedoCount
        {
            get { return stackUndo.Count - (_intUndoPos - 1); }
        }

        public string UndoItem(int Index)
        {
            return stackUndo[_intUndoPos - Index].Caption;
        }

        public string RedoItem(int Index)
        {
            return stackUndo[_intUndoPos - 1 + Index].Caption;
        }

        public void Clear()
        {
            stackUndo.Clear();
        }

        public void Snapshot(string Caption, string Xml, object undoTypeTag = null)
        {
            if (Undoing) return;
            // Recording after an undo discards every later state.
            while (stackUndo.Count > _intUndoPos)
                stackUndo.RemoveAt(stackUndo.Count - 1);
            var u = new UndoItem(Caption, Xml, undoTypeTag);
            // Tags are compared by reference with ==. When back-to-back snapshots share one tag
            // object, they merge into a single entry that keeps only the newest XML.
            if (undoTypeTag != null && stackUndo.Count > 0 && undoTypeTag == stackUndo.Last().UndoTypeTag)
                stackUndo.RemoveAt(stackUndo.Count - 1);
            stackUndo.Add(u);
            // Example: at the cap of 10, an eleventh add removes index 0, which leaves 10 entries
            // and a cursor of 10.
            if (stackUndo.Count > _intMaxUndos)
                stackUndo.RemoveAt(0);
            _intUndoPos = stackUndo.Count;
        }

        public string Undo(int Steps)
        {
            // The cursor never falls below 1, so the first snapshot stays reachable. For example,
            // cursor 3 with Steps 5 becomes 1.
            _intUndoPos = System.Math.Max(_intUndoPos - Steps, 1);
            if (_intUndoPos > 0 && stackUndo.Count > 0)
            {
                var u = stackUndo[_intUndoPos - 1];
                return u.XMLState;
            }
            return "";
        }

        public string Redo(int Steps)
        {
            // Clamped to the list length. For example, with 4 entries, cursor 2 and Steps 5 gives
            // cursor 4.
            _intUndoPos = System.Math.Min(_intUndoPos + Steps, stackUndo.Count);
            if (RedoCount > 0 && stackUndo.Count > 0)
            {
                var u = stackUndo[_intUndoPos - 1];
                return u.XMLState;
            }
            return "";
        }

        public string CurrentXML()
        {
            // A cursor of 0 means nothing has been recorded.
            if (_intUndoPos < 1)
                return "";
            var u = stackUndo[_intUndoPos - 1];
            return u.XMLState;
        }
    }

    /// <summary>
    /// One stored state: its display caption, its XML and an optional tag used for merging.
    /// </summary>
    internal class UndoItem
    {
        public string Caption;
        public string XMLState;
        public object UndoTypeTag;

        public UndoItem(string Caption, string XMLState, object UndoTypeTag)
        {
            this.Caption = Caption;
            this.XMLState = XMLState;
            this.UndoTypeTag = UndoTypeTag;
        }
    }
}
