/*
 * Wraps a COM calendar control for .NET: an imported class and interface expose its navigation
 * commands, and an event interface plus delegates carry its events back. Event subscriptions go
 * through the provider. On the first add it finds the control's connection point for the event
 * interface. For each handler it then creates a separate sink object, advises it to that
 * connection point and stores the returned cookie. The control calls the sink's methods, which
 * forward to the one delegate that sink holds; removing a handler unadvises its sink by cookie.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Runtime.InteropServices;

namespace MSACAL
{
	/// <summary>
	/// DCalendarEvents_SinkHelper
	///  helper class for implementing DCalendarEvents events connection points
	/// </summary>
	[System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
	internal sealed partial class DCalendarEvents_SinkHelper
	{
		/// <summary>
		/// Cookie returned by Advise for this sink; the remove methods pass it to Unadvise to end
		/// exactly this subscription, so it must not change once the sink is advised.
		/// </summary>
		public	int	m_dwCookie;

		/// <summary>
		/// Every event method here is called by the control through the connection point. A sink
		/// holds only the one delegate it was created for, so on each other method the null check
		/// turns the call into a no-op.
		/// </summary>
		public void NewYear()
		{
			if (m_NewYearDelegate != null)
				m_NewYearDelegate();
		}

		public void NewMonth()
		{
			if (m_NewMonthDelegate != null)
				m_NewMonthDelegate();
		}

		public void AfterUpdate()
		{
			if (m_AfterUpdateDelegate != null)
				m_AfterUpdateDelegate();
		}

		/// <summary>
		/// Cancel is passed by reference, so a value the handler writes into it goes back to the
		/// control when this method returns.
		/// </summary>
		public void BeforeUpdate(ref short cancel)
		{
			if (m_BeforeUpdateDelegate != null)
				m_BeforeUpdateDelegate(ref cancel);
		}

		/// <summary>
		/// The handler may replace keyCode through the reference; shift is passed by value, so
		/// changes to it stay inside the handler.
		/// </summary>
		public void KeyUp(ref short keyCode, short shift)
		{
			if (m_KeyUpDelegate != null)
				m_KeyUpDelegate(ref keyCode, shift);
		}

		/// <summary>
		/// keyAscii travels by reference, so a handler can hand a different value back to the
		/// control.
		/// </summary>
		public void KeyPress(ref short keyAscii)
		{
			if (m_KeyPressDelegate != null)
				m_KeyPressDelegate(ref keyAscii);
		}

		public void KeyDown(ref short keyCode, short shift)
		{
			if (m_KeyDownDelegate != null)
				m_KeyDownDelegate(ref keyCode, shift);
		}

		public void DblClick()
		{
			if (m_DblClickDelegate != null)
				m_DblClickDelegate();
		}

		public void Click()
		{
			if (m_ClickDelegate != null)
				m_ClickDelegate();
		}

		/// <summary>
		/// Starts with no cookie and no delegates; the provider fills in the cookie after Advise
		/// and then sets exactly one delegate.
		/// </summary>
		internal DCalendarEvents_SinkHelper()
		{
			m_dwCookie				= 0;
			m_NewYearDelegate		= null;
			m_NewMonthDelegate		= null;
			m_AfterUpdateDelegate	= null;
			m_BeforeUpdateDelegate	= null;
			m_KeyUpDelegate			= null;
			m_KeyPressDelegate		= null;
			m_KeyDownDelegate		= null;
			m_DblClickDelegate		= null;
			m_ClickDelegate			= null;
		}
	}

	/// <summary>
	/// DCalendarEvents_EventProvider
	///  helper class for implementing DCalendarEvents events connection points
	/// </summary>
	internal	sealed	partial	class DCalendarEvents_EventProvider	:	IDisposable
	{
		/// <summary>
		/// COM object passed to the constructor and cast once; only Init uses it, to look up the
		/// event connection point.
		/// </summary>
		UCOMIConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// One sink per subscribed handler of any event kind, in add order; null until the first
		/// add and again after the last remove.
		/// </summary>
		ArrayList	m_aEventSinkHelpers	=	null;
		/// <summary>
		/// Connection point for the event interface; a null value tells the add methods that Init
		/// must run first.
		/// </summary>
		UCOMIConnectionPoint m_ConnectionPoint = null;

		private void Init()
		{
			// The GUID comes from the Guid attribute on DCalendarEvents, so the lookup targets
			// that dispatch interface.
			Guid eventsInterface = typeof(DCalendarEvents).GUID;
			m_ConnectionPointContainer.FindConnectionPoint(ref eventsInterface, out m_ConnectionPoint);
			// A fresh list is created here because a remove that empties the list sets it to null.
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Every add method follows this pattern: under the lock, ensure the connection point,
		/// advise a new sink, then record the cookie and handler and keep the sink. Adding the same
		/// handler twice advises two sinks, so it is called twice per event.
		/// </summary>
		public void add_NewYear(DCalendarEvents_NewYearEventHandler _handler)
		{
			// Locking the provider serializes adds and removes, which share the list and the
			// connection point.
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();
				DCalendarEvents_SinkHelper _SinkHelper = new DCalendarEvents_SinkHelper();
				int cookie;
				// If Advise throws, the sink is never added to the list, though Init, if it ran,
				// has already set up the connection point and list.
				m_ConnectionPoint.Advise(_SinkHelper, out cookie);
				_SinkHelper.m_dwCookie			= cookie;
				// The delegate is set only after Advise, so an event raised in between would find
				// the delegate still null and be ignored.
				_SinkHelper.m_NewYearDelegate	= _handler;
				m_aEventSinkHelpers.Add(_SinkHelper);
			}
		}

		/// <summary>
		/// Removes only the first sink whose delegate equals the handler, so one call undoes one
		/// add. A handler that was never added, or a remove before any add, does nothing.
		/// </summary>
		public void remove_NewYear(DCalendarEvents_NewYearEventHandler _handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
					return;
				// count is read before RemoveAt shrinks the list. This works because the loop
				// returns right after the removal, and count also records how many sinks existed,
				// which decides the reset below.
				int	count	= m_aEventSinkHelpers.Count;
				for (int index	= 0; index < count ; index++)
				{
					DCalendarEvents_SinkHelper _SinkHelper = (DCalendarEvents_SinkHelper)m_aEventSinkHelpers[index];
					// Delegate Equals compares target and method, so a new delegate for the same
					// method and object matches the one stored at add time.
					if (_SinkHelper.m_NewYearDelegate != null && _SinkHelper.m_NewYearDelegate.Equals(_handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
						// count is the size before removal, so a count of 1 means the list is now
						// empty; with two sinks count is 2 and the connection point stays. Nulling
						// both makes the next add call Init again.
						if (count	<=	1)
						{
							m_ConnectionPoint		= null;
							m_aEventSinkHelpers		= null;
						}
						return;
					}
				}
			}
		}

		public void add_NewMonth(DCalendarEvents_NewMonthEventHandler _handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();
				DCalendarEvents_SinkHelper _SinkHelper = new DCalendarEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(_SinkHelper, out cookie);
				_SinkHelper.m_dwCookie			= cookie;
				_SinkHelper.m_NewMonthDelegate	= _handler;
				m_aEventSinkHelpers.Add(_SinkHelper);
			}
		}

		public void remove_NewMonth(DCalendarEvents_NewMonthEventHandler _handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
					return;
				int	count	= m_aEventSinkHelpers.Count;
				for (int index	= 0; index < count ; index++)
				{
					DCalendarEvents_SinkHelper _SinkHelper = (DCalendarEvents_SinkHelper)m_aEventSinkHelpers[index];
					// Only sinks whose NewMonth slot is set can match; sinks made for other events
					// hold null here and are skipped.
					if (_SinkHelper.m_NewMonthDelegate != null && _SinkHelper.m_NewMonthDelegate.Equals(_handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
						if (count	<=	1)
						{
							m_ConnectionPoint		= null;
							m_aEventSinkHelpers		= null;
						}
						return;
					}
				}
			}
		}

		public void add_AfterUpdate(DCalendarEvents_AfterUpdateEventHandler _handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();
				DCalendarEvents_SinkHelper _SinkHelper = new DCalendarEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(_SinkHelper, out cookie);
				_SinkHelper.m_dwCookie			= cookie;
				_SinkHelper.m_AfterUpdateDelegate	= _handler;
				m_aEventSinkHelpers.Add(_SinkHelper);
			}
		}

		public void remove_AfterUpdate(DCalendarEvents_AfterUpdateEventHandler _handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
					return;
				int	count	= m_aEventSinkHelpers.Count;
				for (int index	= 0; index < count ; index++)
				{
					DCalendarEvents_SinkHelper _SinkHelper = (DCalendarEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (_SinkHelper.m_AfterUpdateDelegate != null && _SinkHelper.m_AfterUpdateDelegate.Equals(_handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
						if (count	<=	1)
						{
							m_ConnectionPoint		= null;
							m_aEventSinkHelpers		= null;
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// Same steps as the other adds; the stored handler later receives the cancel flag by
		/// reference through its sink.
		/// </summary>
		public void add_BeforeUpdate(DCalendarEvents_BeforeUpdateEventHandler _handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();
				DCalendarEvents_SinkHelper _SinkHelper = new DCalendarEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(_SinkHelper, out cookie);
				_SinkHelper.m_dwCookie			= cookie;
				_SinkHelper.m_BeforeUpdateDelegate	= _handler;
				m_aEventSinkHelpers.Add(_SinkHelper);
			}
		}

		public void remove_BeforeUpdate(DCalendarEvents_BeforeUpdateEventHandler _handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
					return;
				int	count	= m_aEventSinkHelpers.Count;
				for (int index	= 0; index < count ; index++)
				{
					DCalendarEvents_SinkHelper _SinkHelper = (DCalendarEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (_SinkHelper.m_BeforeUpdateDelegate != null && _SinkHelper.m_BeforeUpdateDelegate.Equals(_handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
						if (count	<=	1)
						{
							m_ConnectionPoint		= null;
							m_aEventSinkHelpers		= null;
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// Key handlers get one sink each, just like the parameterless events.
		/// </summary>
		public void add_KeyUp(DCalendarEvents_KeyUpEventHandler _handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();
				DCalendarEvents_SinkHelper _SinkHelper = new DCalendarEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(_SinkHelper, out cookie);
				_SinkHelper.m_dwCookie			= cookie;
				_SinkHelper.m_KeyUpDelegate	= _handler;
				m_aEventSinkHelpers.Add(_SinkHelper);
			}
		}

		public void remove_KeyUp(DCalendarEvents_KeyUpEventHandler _handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
					return;
				int	count	= m_aEventSinkHelpers.Count;
				for (int index	= 0; index < count ; index++)
				{
					DCalendarEvents_SinkHelper _SinkHelper = (DCalendarEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (_SinkHelper.m_KeyUpDelegate != null && _SinkHelper.m_KeyUpDelegate.Equals(_handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
						if (count	<=	1)
						{
							m_ConnectionPoint		= null;
							m_aEventSinkHelpers		= null;
						}
						return;
					}
				}
			}
		}

		public void add_KeyPress(DCalendarEvents_KeyPressEventHandler _handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();
				DCalendarEvents_SinkHelper _SinkHelper = new DCalendarEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(_SinkHelper, out cookie);
				_SinkHelper.m_dwCookie			= cookie;
				_SinkHelper.m_KeyPressDelegate	= _handler;
				m_aEventSinkHelpers.Add(_SinkHelper);
			}
		}

		public void remove_KeyPress(DCalendarEvents_KeyPressEventHandler _handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
					return;
				int	count	= m_aEventSinkHelpers.Count;
				for (int index	= 0; index < count ; index++)
				{
					DCalendarEvents_SinkHelper _SinkHelper = (DCalendarEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (_SinkHelper.m_KeyPressDelegate != null && _SinkHelper.m_KeyPressDelegate.Equals(_handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
						if (count	<=	1)
						{
							m_ConnectionPoint		= null;
							m_aEventSinkHelpers		= null;
						}
						return;
					}
				}
			}
		}

		public void add_KeyDown(DCalendarEvents_KeyDownEventHandler _handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();
				DCalendarEvents_SinkHelper _SinkHelper = new DCalendarEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(_SinkHelper, out cookie);
				_SinkHelper.m_dwCookie			= cookie;
				_SinkHelper.m_KeyDownDelegate	= _handler;
				m_aEventSinkHelpers.Add(_SinkHelper);
			}
		}

		/// <summary>
		/// A sink created for KeyUp is never matched here, even if the same method was also added
		/// as a KeyDown handler, because only the KeyDown slot is compared.
		/// </summary>
		public void remove_KeyDown(DCalendarEvents_KeyDownEventHandler _handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
					return;
				int	count	= m_aEventSinkHelpers.Count;
				for (int index	= 0; index < count ; index++)
				{
					DCalendarEvents_SinkHelper _SinkHelper = (DCalendarEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (_SinkHelper.m_KeyDownDelegate != null && _SinkHelper.m_KeyDownDelegate.Equals(_handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
						if (count	<=	1)
						{
							m_ConnectionPoint		= null;
							m_aEventSinkHelpers		= null;
						}
						return;
					}
				}
			}
		}

		public void add_DblClick(DCalendarEvents_DblClickEventHandler _handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();
				DCalendarEvents_SinkHelper _SinkHelper = new DCalendarEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(_SinkHelper, out cookie);
				_SinkHelper.m_dwCookie			= cookie;
				_SinkHelper.m_DblClickDelegate	= _handler;
				m_aEventSinkHelpers.Add(_SinkHelper);
			}
		}

		public void remove_DblClick(DCalendarEvents_DblClickEventHandler _handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
					return;
				int	count	= m_aEventSinkHelpers.Count;
				for (int index	= 0; index < count ; index++)
				{
					DCalendarEvents_SinkHelper _SinkHelper = (DCalendarEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (_SinkHelper.m_DblClickDelegate != null && _SinkHelper.m_DblClickDelegate.Equals(_handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
						if (count	<=	1)
						{
							m_ConnectionPoint		= null;
							m_aEventSinkHelpers		= null;
						}
						return;
					}
				}
			}
		}

		/// <summary>
		/// Click subscriptions share the same list and connection point as every other event.
		/// </summary>
		public void add_Click(DCalendarEvents_ClickEventHandler _handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
					Init();
				DCalendarEvents_SinkHelper _SinkHelper = new DCalendarEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(_SinkHelper, out cookie);
				_SinkHelper.m_dwCookie			= cookie;
				_SinkHelper.m_ClickDelegate	= _handler;
				m_aEventSinkHelpers.Add(_SinkHelper);
			}
		}

		/// <summary>
		/// As in the other removes, unadvising the last sink of any event kind resets the provider,
		/// because the list holds sinks for all nine events together.
		/// </summary>
		public void remove_Click(DCalendarEvents_ClickEventHandler _handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers == null)
					return;
				int	count	= m_aEventSinkHelpers.Count;
				for (int index	= 0; index < count ; index++)
				{
					DCalendarEvents_SinkHelper _SinkHelper = (DCalendarEvents_SinkHelper)m_aEventSinkHelpers[index];
					if (_SinkHelper.m_ClickDelegate != null && _SinkHelper.m_ClickDelegate.Equals(_handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
						if (count	<=	1)
						{
							m_ConnectionPoint		= null;
							m_aEventSinkHelpers		= null;
						}
						return;
					}
				}
			}
		}


		/// <summary>
		/// The cast throws InvalidCastException if the object does not implement the connection
		/// point container interface. No connection point is looked up until the first add.
		/// </summary>
		public DCalendarEvents_EventProvider(Object connectionPointContainer)
		{
			m_ConnectionPointContainer	= (UCOMIConnectionPointContainer)connectionPointContainer;
		}

		public	void	Dispose()
		{
			// Runs the cleanup through Finalize, then tells the garbage collector not to run the
			// finalizer again for this object.
			Finalize();
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// DCalendarEvents
	///  event interface
	/// </summary>
	[ComImport, Guid("8E27C92D-1264-101C-8A2F-040224009C02"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	public interface DCalendarEvents
	{
		/// <summary>
		/// The negative dispatch IDs are the standard ActiveX stock-event IDs for click,
		/// double-click and key events. Calls on this dispatch interface are matched by ID, so
		/// changing one stops that event from arriving.
		/// </summary>
		[DispId(-600)]	void Click();
		[DispId(-601)]	void DblClick();
		[DispId(-602)]	void KeyDown(
			ref short KeyCode, short Shift);
		[DispId(-603)]	void KeyPress(
			ref short KeyAscii);
		[DispId(-604)]	void KeyUp(
			ref short KeyCode, short Shift);
		/// <summary>
		/// BeforeUpdate and AfterUpdate use IDs 2 and 1. For an IDispatch interface only the IDs
		/// matter, not the declaration order.
		/// </summary>
		[DispId(2)]	void BeforeUpdate(
			ref short Cancel);
		[DispId(1)]	void AfterUpdate();
		[DispId(3)]	void NewMonth();
		[DispId(4)]	void NewYear();
	}

	/// <summary>
	/// The runtime creates the COM object for this GUID and forwards every extern member to it;
	/// ComSourceInterfaces names DCalendarEvents as the event source for the events below.
	/// </summary>
	[ComImport, Guid("8E27C92B-1264-101C-8A2F-040224009C02"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("MSACAL.DCalendarEvents\0\0"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl), DefaultMember("_Value")]
	public class CalendarClass	:	ICalendar, Calendar, DCalendarEvents_Event
	{
		/// <summary>
		/// These DispIds match ICalendar, so a call reaches the same control method through either
		/// type.
		/// </summary>
		[DispId(22)]
		public extern virtual void NextDay();

		[DispId(23)]
		public extern virtual void NextMonth();

		[DispId(24)]
		public extern virtual void NextWeek();

		[DispId(25)]
		public extern virtual void NextYear();

		[DispId(26)]
		public extern virtual void PreviousDay();

		[DispId(27)]
		public extern virtual void PreviousMonth();

		[DispId(28)]
		public extern virtual void PreviousWeek();

		[DispId(29)]
		public extern virtual void PreviousYear();

		/// <summary>
		/// -550 and -552 are the standard dispatch IDs for Refresh and AboutBox.
		/// </summary>
		[DispId(-550)]
		public extern virtual void Refresh();

		[DispId(30)]
		public extern virtual void Today();

		[DispId(-552)]
		public extern virtual void AboutBox();

		/// <summary>
		/// Extern events have no body here; subscribing to one attaches a handler for the matching
		/// DCalendarEvents callback.
		/// </summary>
		public extern virtual event DCalendarEvents_ClickEventHandler Click;
		public extern virtual event DCalendarEvents_DblClickEventHandler DblClick;
		public extern virtual event DCalendarEvents_KeyDownEventHandler KeyDown;
		public extern virtual event DCalendarEvents_KeyPressEventHandler KeyPress;
		public extern virtual event DCalendarEvents_KeyUpEventHandler KeyUp;
		public extern virtual event DCalendarEvents_BeforeUpdateEventHandler BeforeUpdate;
		public extern virtual event DCalendarEvents_AfterUpdateEventHandler AfterUpdate;
		public extern virtual event DCalendarEvents_NewMonthEventHandler NewMonth;
		public extern virtual event DCalendarEvents_NewYearEventHandler NewYear;
	}

	/// <summary>
	/// Delegates are hidden from COM and serve only .NET subscribers. Their parameters mirror the
	/// DCalendarEvents methods, so the sink can pass arguments straight through, including
	/// by-reference ones.
	/// </summary>
	[ComVisible(false)]
	public	delegate	void DCalendarEvents_ClickEventHandler();

	[ComVisible(false)]
	public	delegate	void DCalendarEvents_DblClickEventHandler();

	/// <summary>
	/// KeyDown and KeyUp share one shape: a key code by reference that the handler may replace, and
	/// a shift value by value.
	/// </summary>
	[ComVisible(false)]
	public	delegate	void DCalendarEvents_KeyDownEventHandler(ref short KeyCode, short Shift);

	[ComVisible(false)]
	public	delegate	void DCalendarEvents_KeyPressEventHandler(ref short KeyAscii);

	[ComVisible(false)]
	public	delegate	void DCalendarEvents_KeyUpEventHandler(ref short KeyCode, short Shift);

	[ComVisible(false)]
	public	delegate	void DCalendarEvents_BeforeUpdateEventHandler(ref short Cancel);

	[ComVisible(false)]
	public	delegate	void DCalendarEvents_AfterUpdateEventHandler();

	[ComVisible(false)]
	public	delegate	void DCalendarEvents_NewMonthEventHandler();

	[ComVisible(false)]
	public	delegate	void DCalendarEvents_NewYearEventHandler();

	/// <summary>
	/// Dual interface, hidden in the type library, carrying only the control's methods and none of
	/// its events.
	/// </summary>
	[ComImport, Guid("8E27C92C-1264-101C-8A2F-040224009C02"), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), DefaultMember("_Value")]
	public interface ICalendar
	{
		/// <summary>
		/// The IDs here must stay equal to those on CalendarClass, since a mismatch would send a
		/// call to a different control method.
		/// </summary>
		[DispId(22)]
		void NextDay();

		[DispId(23)]
		void NextMonth();

		[DispId(24)]
		void NextWeek();

		[DispId(25)]
		void NextYear();

		[DispId(26)]
		void PreviousDay();

		[DispId(27)]
		void PreviousMonth();

		[DispId(28)]
		void PreviousWeek();

		[DispId(29)]
		void PreviousYear();

		[DispId(-550)]
		void Refresh();

		[DispId(30)]
		void Today();

		[DispId(-552)]
		void AboutBox();
	}
}
