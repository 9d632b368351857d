/*
 * Process-wide progress broadcaster: code doing long work calls Start, SetCurrentAction,
 * StartingProgessElement, EndedProgressElement and End, and each call raises the matching static
 * event with a null sender, doing nothing when no handler is registered. Assigning
 * ProgressElementsCollection raises ProgressElementsSet with the new list. Every event has custom
 * add and remove accessors that skip a handler already registered, swap the delegate field with a
 * lock-free compare-exchange loop, keep a listener count and write that count to the optional
 * Logger at debug level. All of this state is static, so every subscriber and caller in the
 * process shares it.
 */
using galvotor.Library.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galvotor.Library.BaseObjects
{
    public static class ManageProgress
    {
        /// <summary>
        /// Optional; when it is null, WriteListenerListEntry writes nothing because of the
        /// null-conditional call.
        /// </summary>
        private static ILogger _Logger;

        /// <summary>
        /// The listener counts feed only the debug messages that the add and remove accessors
        /// write; no other member reads them.
        /// </summary>
        private static int _ProgressElementsSetListenerCount = 0;
        private static EventHandler<ProgressElementsEventArgs> _ProgressElementsSet;

        private static int _StartedListenerCount;
        private static EventHandler<StartedEventArgs> _Started;

        private static int _EndedListenerCount;
        private static EventHandler _Ended;

        private static int _ItemStartedListenerCount;
        private static EventHandler<StringEventArgs> _ItemStarted;

        private static int _ItemEndedListenerCount;
        private static EventHandler<StringEventArgs> _ItemEnded;

        private static int _ActionListenerCount;
        private static EventHandler<StringEventArgs> _CurrentAction;

        /// <summary>
        /// The ProgressElementsCollection getter creates this list lazily, so it stays null until
        /// that getter runs or a list is assigned.
        /// </summary>
        private static List<ProgressElements> _ProgressElementsCollection;

        /// <summary>
        /// Collects the accessors' bookkeeping messages and logs them at Debug level.
        /// </summary>
        private static void WriteListenerListEntry(string text)
        {
            Logger?.Debug(text);
        }

        public static ILogger Logger
        {
            get { return _Logger; }
            set{ _Logger = value; }
        }

        /// <summary>
        /// Adds value to _ProgressElementsSet without a lock. Delegates are immutable, so
        /// Delegate.Combine builds a new delegate from the snapshot v2. CompareExchange stores it
        /// only if the field still equals that snapshot, and returns whatever it found there. If
        /// another thread has meanwhile swapped A for A+C, the call returns A+C, v differs from v2,
        /// and the loop retries from A+C, ending with A+C+B instead of losing C.
        /// </summary>
        private static void DoProgressElementsSet(EventHandler<ProgressElementsEventArgs> value)
        {
            EventHandler<ProgressElementsEventArgs> v = _ProgressElementsSet;
            EventHandler<ProgressElementsEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange( ref _ProgressElementsSet, (EventHandler<ProgressElementsEventArgs>)Delegate.Combine(v2, value), v);
            }
            while (v != v2);
        }
        /// <summary>
        /// Uses the same compare-exchange loop with Delegate.Remove. Remove drops the last
        /// occurrence of value and returns the list unchanged when value is absent. Once the last
        /// handler is removed it yields null, so the raise methods see no subscribers again.
        /// </summary>
        private static void DoRemoveProgressElementsSet(EventHandler<ProgressElementsEventArgs> value)
        {
            EventHandler<ProgressElementsEventArgs> v = _ProgressElementsSet;
            EventHandler<ProgressElementsEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange(ref _ProgressElementsSet, (EventHandler<ProgressElementsEventArgs>)Delegate.Remove(v2, value), v);
            }
            while (v != v2);
        }

        /// <summary>
        /// Registering the same handler twice keeps only one copy, because Contains compares by
        /// delegate equality, meaning the same target object and method. A handler is counted and
        /// logged only when it is actually added.
        /// </summary>
        public static event EventHandler<ProgressElementsEventArgs> ProgressElementsSet
        {
            add
            {
                if ((_ProgressElementsSet == null || !_ProgressElementsSet.GetInvocationList().Contains(value)))
                {
                    DoProgressElementsSet(value);
                    _ProgressElementsSetListenerCount++;


                    WriteListenerListEntry("ProgressElementsSet: added Event Listener (total count: " + _ProgressElementsSetListenerCount + ")");
                }
            }
            // Removal is unconditional: the count drops and a message is logged even when value
            // was not registered, in which case Delegate.Remove leaves the field unchanged.
            remove
            {
                DoRemoveProgressElementsSet(value);
                _ProgressElementsSetListenerCount--;
                WriteListenerListEntry("ProgressElementsSet:  removed Event Listener (total count: " + _ProgressElementsSetListenerCount + ")");
            }
        }
        /// <summary>
        /// Performs the same lock-free add as DoProgressElementsSet, applied to _Started.
        /// </summary>
        private static void DoStarted(EventHandler<StartedEventArgs> value)
        {
            EventHandler<StartedEventArgs> v = _Started;
            EventHandler<StartedEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange( ref _Started, (EventHandler<StartedEventArgs>)Delegate.Combine(v2, value), v);
            }
            while (v != v2);
        }
        private static void DoRemoveStarted(EventHandler<StartedEventArgs> value)
        {
            EventHandler<StartedEventArgs> v = _Started;
            EventHandler<StartedEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange(ref _Started, (EventHandler<StartedEventArgs>)Delegate.Remove(v2, value), v);
            }
            while (v != v2);
        }

        /// <summary>
        /// Returns true exactly when no Started handler is registered; it reads only the delegate
        /// field and does not reflect whether Start has been called.
        /// </summary>
        public static bool IsStarted
        {
            get
            {
                return _Started == null;
            }
        }
        /// <summary>
        /// Uses the same duplicate-skipping add and unconditional remove as ProgressElementsSet.
        /// </summary>
        public static event EventHandler<StartedEventArgs> Started
        {
            add
            {
                if ((_Started == null || !_Started.GetInvocationList().Contains(value)))
                {
                    _StartedListenerCount++;
                    DoStarted(value);

                    WriteListenerListEntry("Started: added Event Listener (total count: " + _StartedListenerCount + ")");
                }
            }
            remove
            {
                _StartedListenerCount--;
                DoRemoveStarted(value);
                WriteListenerListEntry("Started:  removed Event Listener (total count: " + _StartedListenerCount + ")");
            }
        }
        /// <summary>
        /// Works on the non-generic EventHandler because Ended carries no data; End raises it with
        /// an empty EventArgs.
        /// </summary>
        private static void DoEnded(EventHandler value)
        {
            EventHandler v = _Ended;
            EventHandler v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _Ended, (EventHandler)Delegate.Combine(v2, value), v);
            }
            while (v != v2);
        }
        private static void DoRemoveEnded(EventHandler value)
        {
            EventHandler v = _Ended;
            EventHandler v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange<EventHandler>(ref _Ended, (EventHandler)Delegate.Remove(v2, value), v);
            }
            while (v != v2);
        }

        public static event EventHandler Ended
        {
            add
            {
                if ((_Ended == null || !_Ended.GetInvocationList().Contains(value)))
                {
                    _EndedListenerCount++;
                    DoEnded(value);
                    WriteListenerListEntry("Ended: added Event Listener (total count: " + _EndedListenerCount + ")");
                }
            }
            remove
            {
                _EndedListenerCount--;
                DoRemoveEnded(value);
                WriteListenerListEntry("Ended:  removed Event Listener (total count: " + _EndedListenerCount + ")");

            }
        }
        
        private static void DoItemStarted(EventHandler<StringEventArgs> value)
        {
            EventHandler<StringEventArgs> v = _ItemStarted;
            EventHandler<StringEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange(ref _ItemStarted, (EventHandler<StringEventArgs>)Delegate.Combine(v2, value), v);
            }
            while (v != v2);
        }
        private static void DoRemoveItemStarted(EventHandler<StringEventArgs> value)
        {
            EventHandler<StringEventArgs> v = _ItemStarted;
            EventHandler<StringEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange(ref _ItemStarted, (EventHandler<StringEventArgs>)Delegate.Remove(v2, value), v);
            }
            while (v != v2);
        }

        /// <summary>
        /// ItemStarted, ItemEnded and CurrentAction all use StringEventArgs, so a handler written
        /// for one of them can be attached to any of them.
        /// </summary>
        public static event EventHandler<StringEventArgs> ItemStarted
        {
            add
            {
                if ((_ItemStarted == null || !_ItemStarted.GetInvocationList().Contains(value)))
                {
                    _ItemStartedListenerCount++;
                    DoItemStarted(value);

                    WriteListenerListEntry("ItemStarted: added Event Listener (total count: " + _ItemStartedListenerCount + ")");
                }
            }
            remove
            {
                _ItemStartedListenerCount--;
                DoRemoveItemStarted(value);
                WriteListenerListEntry("ItemStarted:  removed Event Listener (total count: " + _ItemStartedListenerCount + ")");
            }
        }
        private static void DoItemEnded(EventHandler<StringEventArgs> value)
        {
            EventHandler<StringEventArgs> v = _ItemEnded;
            EventHandler<StringEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange(ref _ItemEnded, (EventHandler<StringEventArgs>)Delegate.Combine(v2, value), v);
            }
            while (v != v2);
        }
        private static void DoRemoveItemEnded(EventHandler<StringEventArgs> value)
        {
            EventHandler<StringEventArgs> v = _ItemEnded;
            EventHandler<StringEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange(ref _ItemEnded, (EventHandler<StringEventArgs>)Delegate.Remove(v2, value), v);
            }
            while (v != v2);
        }

        public static event EventHandler<StringEventArgs> ItemEnded
        {
            add
            {
                if ((_ItemEnded == null || !_ItemEnded.GetInvocationList().Contains(value)))
                {
                    _ItemEndedListenerCount++;
                    DoItemEnded(value);

                    WriteListenerListEntry("ItemEnded: added Event Listener (total count: " + _ItemEndedListenerCount + ")");
                }
            }
            remove
            {
                _ItemEndedListenerCount--;
                DoRemoveItemEnded(value);
                WriteListenerListEntry("ItemEnded:  removed Event Listener (total count: " + _ItemEndedListenerCount + ")");
            }
        }
        
        private static void DoCurrentAction(EventHandler<StringEventArgs> value)
        {
            EventHandler<StringEventArgs> v = _CurrentAction;
            EventHandler<StringEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange(ref _CurrentAction, (EventHandler<StringEventArgs>)Delegate.Combine(v2, value), v);
            }
            while (v != v2);
        }
        private static void DoRemoveCurrentAction(EventHandler<StringEventArgs> value)
        {
            EventHandler<StringEventArgs> v = _CurrentAction;
            EventHandler<StringEventArgs> v2;
            do
            {
                v2 = v;
                v = System.Threading.Interlocked.CompareExchange(ref _CurrentAction, (EventHandler<StringEventArgs>)Delegate.Remove(v2, value), v);
            }
            while (v != v2);
        }

        /// <summary>
        /// Its listener count lives in _ActionListenerCount, not in a field named after the event.
        /// </summary>
        public static event EventHandler<StringEventArgs> CurrentAction
        {
            add
            {
                if ((_CurrentAction == null || !_CurrentAction.GetInvocationList().Contains(value)))
                {
                    _ActionListenerCount++;
                    DoCurrentAction(value);
                    WriteListenerListEntry("CurrentAction: added Event Listener (total count: " + _ActionListenerCount + ")");
                }
            }
            remove
            {
                _ActionListenerCount--;
                DoRemoveCurrentAction(value);
                WriteListenerListEntry("CurrentAction:  removed Event Listener (total count: " + _ActionListenerCount + ")");
            }
        }

        /// <summary>
        /// The getter never returns null: a missing list, including one cleared by assigning null,
        /// is replaced with a new empty list on the next read. Only assignment raises
        /// ProgressElementsSet; adding items to the list obtained from the getter notifies nobody.
        /// </summary>
        public static List<ProgressElements> ProgressElementsCollection
        {
            get
            {
                if(_ProgressElementsCollection==null )
                {
                    _ProgressElementsCollection = new List<ProgressElements>();
                }
                return _ProgressElementsCollection;
            }
            set
            {
                // The list is stored before the event is raised, so a handler that reads
                // ProgressElementsCollection sees the new list. The event argument carries this
                // same list reference, not a copy, and it is null when null was assigned.
                _ProgressElementsCollection = value;

                if (_ProgressElementsSet != null)
                {
                    _ProgressElementsSet(null, new ProgressElementsEventArgs() { ProgressElements = _ProgressElementsCollection});
                }

            }
        }


        /// <summary>
        /// Handlers run synchronously on the caller's thread in registration order; an exception
        /// from one handler stops the remaining handlers and propagates out of Start.
        /// </summary>
        public static void Start(string processName)
        {
            if (_Started != null)
            {
                _Started(null, new StartedEventArgs() { StartedProcess = processName });
            }
        }
        /// <summary>
        /// Raises CurrentAction with text wrapped in StringEventArgs; it has no effect when there
        /// are no handlers.
        /// </summary>
        public static void SetCurrentAction(string text)
        {
            if (_CurrentAction != null)
            {
                _CurrentAction(null, new StringEventArgs() { Text = text });
            }

        }
        /// <summary>
        /// Ended carries no data, not even the process name that was passed to Start.
        /// </summary>
        public static void End()
        {
            if (_Ended != null)
            {
                _Ended(null, new EventArgs());
            }
        }

        /// <summary>
        /// Announces that the named step begins, and EndedProgressElement with the same name
        /// announces its end; nothing here checks that the two calls are paired or balanced.
        /// </summary>
        public static void StartingProgessElement(string name)
        {
            if (_ItemStarted != null)
            {
                _ItemStarted(null, new StringEventArgs() { Text = name });
            }
        }
        public static void EndedProgressElement(string name)
        {
            if (_ItemEnded != null)
            {
                _ItemEnded(null, new StringEventArgs() { Text = name });
            }
        }


    }
}
