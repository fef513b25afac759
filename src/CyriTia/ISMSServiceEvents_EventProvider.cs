/*
 * Bridges a COM connection point to .NET event subscription for two events, message received and
 * operation complete. The constructor stores a connection point container. The first add, under a
 * lock on this instance, looks up the connection point for the ISMSServiceEvents interface GUID
 * and creates the helper list. Each add advises a fresh sink helper that holds the handler and its
 * cookie. Each remove finds the first helper whose delegate equals the handler and unadvises it by
 * cookie; if it was the last helper, the connection point is released and the state reset so a
 * later add starts over.
 */
#pragma warning disable 1591
namespace CyriTia {

  [System.Runtime.InteropServices.ComVisible(false)]
  internal sealed partial class ISMSServiceEvents_EventProvider : ISMSServiceEvents_Event, System.IDisposable {
    private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
    private System.Collections.ArrayList m_aEventSinkHelpers;
    private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

    /// <summary>
    /// Relies on the container set by the constructor; the connection point and list it fills are
    /// shared by both event kinds.
    /// </summary>
    private void Init() {
      System.Guid eventsInterface = typeof(ISMSServiceEvents).GUID;
      m_ConnectionPointContainer.FindConnectionPoint(ref eventsInterface, out m_ConnectionPoint);
      m_aEventSinkHelpers = new System.Collections.ArrayList();
    }

    public void add_MessageReceived(ISMSServiceEvents_MessageReceivedEventHandler handler) {
      lock(this) {
        if (m_ConnectionPoint == null) {
          Init();
        }
        // Every subscription gets its own sink and cookie, so adding the same handler twice
        // advises twice and needs two removes to undo.
        ISMSServiceEvents_SinkHelper helper = new ISMSServiceEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(helper, out cookie);
        helper.m_dwCookie = cookie;
        helper.m_MessageReceivedDelegate = handler;
        m_aEventSinkHelpers.Add(helper);
      }
    }

    public void remove_MessageReceived(ISMSServiceEvents_MessageReceivedEventHandler handler) {
      lock(this) {
        // The helper list is null before the first subscription and after the last one is removed.
        if (m_aEventSinkHelpers == null) {
          return;
        }
        int count = m_aEventSinkHelpers.Count;
        int index = 0;
        if (0 < count) {
          do {
            ISMSServiceEvents_SinkHelper helper = (ISMSServiceEvents_SinkHelper) m_aEventSinkHelpers[index];
            if ((null != helper.m_MessageReceivedDelegate) && helper.m_MessageReceivedDelegate.Equals(handler)) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(helper.m_dwCookie);
              // Count was read before RemoveAt, so 1 here means the list just became empty; with
              // one MessageReceived and one OperationComplete helper, count is 2 and the
              // connection point stays.
              if (count == 1) {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
              }
              // Only the first matching helper is removed; a handler never added leaves everything
              // unchanged.
              break;
            }
            index++;
          } while (index < count);
        }
      }
    }

    public void add_OperationComplete(ISMSServiceEvents_OperationCompleteEventHandler handler) {
      lock(this) {
        if (m_ConnectionPoint == null) {
          Init();
        }
        ISMSServiceEvents_SinkHelper helper = new ISMSServiceEvents_SinkHelper();
        int cookie = 0;
        m_ConnectionPoint.Advise(helper, out cookie);
        helper.m_dwCookie = cookie;
        helper.m_OperationCompleteDelegate = handler;
        m_aEventSinkHelpers.Add(helper);
      }
    }

    public void remove_OperationComplete(ISMSServiceEvents_OperationCompleteEventHandler handler) {
      lock(this) {
        // The helper list is null before the first subscription and after the last one is removed.
        if (m_aEventSinkHelpers == null) {
          return;
        }
        int count = m_aEventSinkHelpers.Count;
        int index = 0;
        if (0 < count) {
          do {
            ISMSServiceEvents_SinkHelper helper = (ISMSServiceEvents_SinkHelper) m_aEventSinkHelpers[index];
            if ((null != helper.m_OperationCompleteDelegate) && helper.m_OperationCompleteDelegate.Equals(handler)) {
              m_aEventSinkHelpers.RemoveAt(index);
              m_ConnectionPoint.Unadvise(helper.m_dwCookie);
              // As above, the count taken before removal decides whether the shared connection
              // point is released.
              if (count == 1) {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
              }
              break;
            }
            index++;
          } while (index < count);
        }
      }
    }

    public ISMSServiceEvents_EventProvider(object ConnectionPointContainer) {
      // The cast throws InvalidCastException for an object lacking UCOMIConnectionPointContainer;
      // no connection point is looked up until the first add.
      m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer) ConnectionPointContainer;
    }

    public void Dispose() {
      // Runs the finalization logic directly, then SuppressFinalize keeps the garbage collector
      // from running it a second time.
      Finalize();
      System.GC.SuppressFinalize(this);
    }
  }
}
#pragma warning restore 1591
