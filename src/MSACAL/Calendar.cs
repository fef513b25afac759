/*
 * Declares the managed face of a calendar COM control. Calendar is the type callers create; it is
 * backed by CalendarClass and carries ICalendar together with the nine events of
 * DCalendarEvents_Event. A subscription goes through DCalendarEvents_EventProvider, which hooks
 * DCalendarEvents_SinkHelper objects to the control's connection point. Each sink holds a delegate
 * field per event and a cookie, and Finalize undoes those connections.
 */
using System;
using System.Runtime.InteropServices;

namespace MSACAL
{
	/// <summary>
	/// Coclass interface: what a caller creates with new Calendar(), backed by CalendarClass.
	/// </summary>
	[ComImport, Guid("8E27C92C-1264-101C-8A2F-040224009C02"), CoClass(typeof(CalendarClass))]
	public interface Calendar : ICalendar, DCalendarEvents_Event
	{
	}

	/// <summary>
	/// Managed view of the DCalendarEvents source interface; each event is served by
	/// DCalendarEvents_EventProvider.
	/// </summary>
	[ComVisible(false), ComEventInterface(typeof(DCalendarEvents), typeof(DCalendarEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface DCalendarEvents_Event
	{
		event DCalendarEvents_ClickEventHandler Click;
		event DCalendarEvents_DblClickEventHandler DblClick;
		event DCalendarEvents_KeyDownEventHandler KeyDown;
		event DCalendarEvents_KeyPressEventHandler KeyPress;
		event DCalendarEvents_KeyUpEventHandler KeyUp;
		event DCalendarEvents_BeforeUpdateEventHandler BeforeUpdate;
		event DCalendarEvents_AfterUpdateEventHandler AfterUpdate;
		event DCalendarEvents_NewMonthEventHandler NewMonth;
		event DCalendarEvents_NewYearEventHandler NewYear;
	}

	internal sealed partial class DCalendarEvents_SinkHelper : DCalendarEvents
	{
		/// <summary>
		/// One field per event of DCalendarEvents_Event, each typed with that event's handler
		/// delegate.
		/// </summary>
		public DCalendarEvents_NewYearEventHandler m_NewYearDelegate;
		public DCalendarEvents_NewMonthEventHandler m_NewMonthDelegate;
		public DCalendarEvents_AfterUpdateEventHandler m_AfterUpdateDelegate;
		public DCalendarEvents_BeforeUpdateEventHandler m_BeforeUpdateDelegate;
		public DCalendarEvents_KeyUpEventHandler m_KeyUpDelegate;
		public DCalendarEvents_KeyPressEventHandler m_KeyPressDelegate;
		public DCalendarEvents_KeyDownEventHandler m_KeyDownDelegate;
		public DCalendarEvents_DblClickEventHandler m_DblClickDelegate;
		public DCalendarEvents_ClickEventHandler m_ClickDelegate;
	}

	internal sealed partial class DCalendarEvents_EventProvider
	{
		/// <summary>
		/// Unadvises every sink still connected; Dispose calls it.
		/// </summary>
		public void Finalize()
		{
			lock (this)
			{
				// A null connection point means teardown already ran, so a second call returns
				// without unadvising again.
				if (m_ConnectionPoint == null)
					return;
				// Each sink is unadvised by the cookie it carries.
				foreach (DCalendarEvents_SinkHelper _SinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(_SinkHelper.m_dwCookie);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}
}
