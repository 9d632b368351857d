/*
 * Holds back a control's mouse-down and single-click events for the system double-click time, so a
 * double click reaches listeners without the clicks that led up to it. The control's MouseDown and
 * MouseClick are pushed onto a stack and start a one-shot timer. When the timer fires on a worker
 * thread, the queued events are replayed in arrival order on the control's thread. A
 * MouseDoubleClick stops the timer, drops the queue and is raised at once. Subscribers attach to
 * this object's events, not to the control's.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Timers;
using Timer = System.Timers.Timer;

namespace galvotor.Library.UI.Style.Helper
{
	public class DoubleClickFilter
	{
		/// <summary>
		/// Tags each queued EventArgs with its source event; Timer_Elapsed acts only on MouseDown
		/// and MouseClick, the two kinds the control handlers push.
		/// </summary>
		public enum EventDescriptorEnum
		{
			MouseDown,
			Click,
			MouseClick,
			MouseUp,
			DoubleClick,
			MouseDoubleClick
		}

		/// <summary>
		/// Pairs an event kind with its arguments, so that one stack can hold mixed events in
		/// arrival order.
		/// </summary>
		public class EventArgsHolder
		{
			private EventDescriptorEnum eventDescriptor;
			private EventArgs eventArgs;

			public EventArgsHolder(EventDescriptorEnum eventDescriptor, EventArgs eventArgs)
			{
				this.EventDescriptor = eventDescriptor;
				this.EventArgs = eventArgs;
			}

			public EventDescriptorEnum EventDescriptor { get => eventDescriptor; set => eventDescriptor = value; }
			public EventArgs EventArgs { get => eventArgs; set => eventArgs = value; }
		}

		/// <summary>
		/// Backing delegates for the public events below; the On methods invoke them with this
		/// filter, not the control, as sender.
		/// </summary>
		private event MouseEventHandler mouseClick;
		private event MouseEventHandler mouseDoubleClick;
		private event MouseEventHandler mouseDown;

		/// <summary>
		/// Events waiting for the timer; they are cleared either by the timer flush or by a double
		/// click.
		/// </summary>
		private Stack<EventArgsHolder> events = new Stack<EventArgsHolder>();
		private Timer timer;
		private Control ctrl;

		public DoubleClickFilter(Control control)
		{
			timer = new Timer();
			timer.Stop();
			// Fires once per start, so each gesture is flushed a single time.
			timer.AutoReset = false;
			timer.Elapsed += Timer_Elapsed;
			timer.Interval = SystemInformation.DoubleClickTime;

			ctrl = control;

			ctrl.MouseClick += Ctrl_MouseClick;
			ctrl.MouseDoubleClick += Ctrl_MouseDoubleClick;
			ctrl.MouseDown += Ctrl_MouseDown;


		}

		/// <summary>
		/// Adds and removes handlers with a compare-and-swap loop: the new delegate is stored only
		/// if the field still holds the value just read, otherwise the loop retries with the newer
		/// value, so concurrent subscriptions are not lost. MouseDoubleClick and MouseDown use the
		/// same pattern.
		/// </summary>
		public event MouseEventHandler MouseClick
		{
			add
			{
				MouseEventHandler prevHandler;
				MouseEventHandler curHandler = mouseClick;
				do
				{
					prevHandler = curHandler;
					MouseEventHandler newHandler = (MouseEventHandler)System.Delegate.Combine(prevHandler, value);
					curHandler = System.Threading.Interlocked.CompareExchange(ref mouseClick, newHandler, prevHandler);
				} while (curHandler != prevHandler);
			}
			remove
			{
				MouseEventHandler prevHandler;
				MouseEventHandler curHandler = mouseClick;
				do
				{
					prevHandler = curHandler;
					MouseEventHandler newHandler = (MouseEventHandler)System.Delegate.Remove(prevHandler, value);
					curHandler = System.Threading.Interlocked.CompareExchange(ref mouseClick, newHandler, prevHandler);
				} while (curHandler != prevHandler);
			}
		}

		public event MouseEventHandler MouseDoubleClick
		{
			add
			{
				MouseEventHandler prevHandler;
				MouseEventHandler curHandler = mouseDoubleClick;
				do
				{
					prevHandler = curHandler;
					MouseEventHandler newHandler = (MouseEventHandler)System.Delegate.Combine(prevHandler, value);
					curHandler = System.Threading.Interlocked.CompareExchange(ref mouseDoubleClick, newHandler, prevHandler);
				} while (curHandler != prevHandler);
			}
			remove
			{
				MouseEventHandler prevHandler;
				MouseEventHandler curHandler = mouseDoubleClick;
				do
				{
					prevHandler = curHandler;
					MouseEventHandler newHandler = (MouseEventHandler)System.Delegate.Remove(prevHandler, value);
					curHandler = System.Threading.Interlocked.CompareExchange(ref mouseDoubleClick, newHandler, prevHandler);
				} while (curHandler != prevHandler);
			}
		}

		public event MouseEventHandler MouseDown
		{
			add
			{
				MouseEventHandler prevHandler;
				MouseEventHandler curHandler = mouseDown;
				do
				{
					prevHandler = curHandler;
					MouseEventHandler newHandler = (MouseEventHandler)System.Delegate.Combine(prevHandler, value);
					curHandler = System.Threading.Interlocked.CompareExchange(ref mouseDown, newHandler, prevHandler);
				} while (curHandler != prevHandler);
			}
			remove
			{
				MouseEventHandler prevHandler;
				MouseEventHandler curHandler = mouseDown;
				do
				{
					prevHandler = curHandler;
					MouseEventHandler newHandler = (MouseEventHandler)System.Delegate.Remove(prevHandler, value);
					curHandler = System.Threading.Interlocked.CompareExchange(ref mouseDown, newHandler, prevHandler);
				} while (curHandler != prevHandler);
			}
		}

		private void Ctrl_MouseDown(object sender, MouseEventArgs e)
		{
			Control_Debug("we got down event");

			events.Push(new EventArgsHolder(EventDescriptorEnum.MouseDown, e));
			// Start does not move a timer that is already running, so the wait is measured from
			// the first event queued since the last flush.
			timer.Start();
		}

		private void Ctrl_MouseClick(object sender, MouseEventArgs e)
		{
			Control_Debug("we got click event");

			events.Push(new EventArgsHolder(EventDescriptorEnum.MouseClick, e));
			timer.Start();
		}

		private void Timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			Control_Debug("32");

			lock (this)
			{
				// The queue is copied and cleared before any handler runs, so the stack is empty
				// for the next gesture.
				EventArgsHolder[] pending = events.ToArray();
				events.Clear();
				for (int i = pending.Length - 1; i >= 0; i--)
				{
					// ToArray lists the stack newest first, so walking it backwards raises the
					// events in the order they were queued.
					EventArgsHolder args = pending[i];
					switch (args.EventDescriptor)
					{
						case EventDescriptorEnum.MouseDown:
							OnMouseDown((MouseEventArgs)args.EventArgs);
							break;

						case EventDescriptorEnum.MouseClick:
							OnMouseClick((MouseEventArgs)args.EventArgs);
							break;
					}

				}
			}
		}

		private void Ctrl_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			Control_Debug("we got double click event");

			// For a double click the control raises MouseDown, MouseClick, MouseDown and then
			// MouseDoubleClick; the three queued entries are dropped here and only the double
			// click is delivered.
			timer.Stop();
			events.Clear();
			OnMouseDoubleClick(e);
		}

		private void Control_Debug(string v)
		{
			if (events.Count > 0)
			{
				events.Peek();
			}
		}

		protected void OnMouseDoubleClick(MouseEventArgs e)
		{
			// Called from Ctrl_MouseDoubleClick, which already runs on the control's thread, so no
			// marshalling is done here.
			mouseDoubleClick?.Invoke(this, e);
		}

		protected void OnMouseDown(MouseEventArgs e)
		{
			// From the timer thread, this marshals to the control's thread and blocks until the
			// handler has run, so a MouseDown is delivered before the MouseClick that follows it
			// in the replay loop.
			if (ctrl.InvokeRequired)
			{
				ctrl.BeginInvoke(new MethodInvoker(() => OnMouseDown(e))).AsyncWaitHandle.WaitOne();
			}
			else
			{
				mouseDown?.Invoke(this, e);
			}
		}

		protected void OnMouseClick(MouseEventArgs e)
		{
			if (ctrl.InvokeRequired)
			{
				ctrl.BeginInvoke(new MethodInvoker(() => OnMouseClick(e))).AsyncWaitHandle.WaitOne();
			}
			else
			{
				mouseClick?.Invoke(this, e);
			}
		}
	}
}
