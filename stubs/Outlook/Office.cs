// Stand-in for Office's command bars (Microsoft.Office.Core) and the add-in interface
// (Extensibility), not the real libraries: the members the project calls, with Office's own enum
// values. A button's Execute() is what a user's click does: it raises Click.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
	public enum MsoControlType
	{
		msoControlButton = 1,
		msoControlPopup = 10
	}

	public enum MsoButtonStyle
	{
		msoButtonCaption = 2,
		msoButtonIconAndCaption = 3
	}

	public enum MsoButtonState
	{
		msoButtonDown = -1,
		msoButtonUp = 0
	}

	public enum MsoBarPosition
	{
		msoBarTop = 1
	}

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	public class CommandBars : IEnumerable
	{
		private readonly List<CommandBar> bars = new List<CommandBar>();

		internal CommandBars(params string[] names)
		{
			foreach (string name in names)
				bars.Add(new CommandBar(this) { Name = name, Visible = true });
		}

		/// <summary>The bar of that name; a missing one throws, as Office's does.</summary>
		public CommandBar this[object Index]
		{
			get
			{
				CommandBar bar = bars.Find(b => b.Name == (string)Index);
				if (bar == null)
					throw new ArgumentException("The command bar " + Index + " does not exist.");
				return bar;
			}
		}

		/// <summary>
		/// Position, MenuBar and Temporary are ignored here: the bar is only named and appended,
		/// where Office places it where Position asks and drops a temporary bar when the
		/// application closes.
		/// </summary>
		public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
		{
			CommandBar bar = new CommandBar(this) { Name = (string)Name };
			bars.Add(bar);
			return bar;
		}

		internal void Remove(CommandBar bar)
		{
			bars.Remove(bar);
		}

		public IEnumerator GetEnumerator()
		{
			return bars.ToArray().GetEnumerator();
		}
	}

	public class CommandBar
	{
		private readonly CommandBars bars;

		internal CommandBar(CommandBars bars)
		{
			this.bars = bars;
			Controls = new CommandBarControls();
		}

		public string Name { get; set; }

		public bool Visible { get; set; }

		public int Left { get; set; }

		public CommandBarControls Controls { get; private set; }

		/// <summary>The first control, searching popups too, whose type, id and tag match those given; null when none does.</summary>
		public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
		{
			// Visible and Recursive are ignored, so this stub always searches inside popups, where
			// Office does so only when Recursive is true.
			return Controls.Find(Type as MsoControlType?, Id as int?, Tag as string);
		}

		public void Delete()
		{
			bars.Remove(this);
		}
	}

	public class CommandBarControls : IEnumerable
	{
		private static int nextId = 1;
		private readonly List<CommandBarControl> controls = new List<CommandBarControl>();

		public int Count
		{
			get { return controls.Count; }
		}

		/// <summary>By caption or 1-based position; a missing one throws, as Office's does.</summary>
		public CommandBarControl this[object Index]
		{
			get
			{
				CommandBarControl control = (Index is int) ? controls[(int)Index - 1] : controls.Find(c => c.Caption == (string)Index);
				if (control == null)
					throw new ArgumentException("The control " + Index + " does not exist.");
				return control;
			}
		}

		public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
		{
			CommandBarControl control = (Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup) ? (CommandBarControl)new CommandBarPopup() : new CommandBarButton();
			control.Id = nextId++;
			control.owner = this;
			if (Before is int && (int)Before >= 1 && (int)Before <= controls.Count)
				controls.Insert((int)Before - 1, control);
			else
				controls.Add(control);
			return control;
		}

		internal CommandBarControl Find(MsoControlType? type, int? id, string tag)
		{
			foreach (CommandBarControl control in controls)
			{
				if ((type == null || control.Type == type) && (id == null || control.Id == id) && (tag == null || control.Tag == tag))
					return control;
				CommandBarPopup popup = control as CommandBarPopup;
				CommandBarControl inside = (popup == null) ? null : popup.Controls.Find(type, id, tag);
				if (inside != null)
					return inside;
			}
			return null;
		}

		internal void Remove(CommandBarControl control)
		{
			controls.Remove(control);
		}

		public IEnumerator GetEnumerator()
		{
			return controls.ToArray().GetEnumerator();
		}
	}

	public abstract class CommandBarControl
	{
		internal CommandBarControls owner;

		internal CommandBarControl()
		{
			Parameter = "";
		}

		internal abstract MsoControlType Type { get; }

		public int Id { get; internal set; }

		public string Caption { get; set; }

		public string Tag { get; set; }

		public string Parameter { get; set; }

		public void Delete(object Temporary)
		{
			owner.Remove(this);
		}
	}

	public class CommandBarPopup : CommandBarControl
	{
		internal CommandBarPopup()
		{
			Controls = new CommandBarControls();
		}

		internal override MsoControlType Type
		{
			get { return MsoControlType.msoControlPopup; }
		}

		public CommandBarControls Controls { get; private set; }
	}

	public class CommandBarButton : CommandBarControl
	{
		internal override MsoControlType Type
		{
			get { return MsoControlType.msoControlButton; }
		}

		public string OnAction { get; set; }

		public MsoButtonStyle Style { get; set; }

		public MsoButtonState State { get; set; }

		public event _CommandBarButtonEvents_ClickEventHandler Click;

		/// <summary>What a user's click does.</summary>
		public void Execute()
		{
			bool cancelDefault = false;
			// Only the Click handlers run here, and CancelDefault is then dropped, where Office's
			// Execute also runs the control's OnAction macro or its built-in action.
			if (Click != null)
				Click(this, ref cancelDefault);
		}
	}
}

namespace Extensibility
{
	public enum ext_ConnectMode
	{
		ext_cm_AfterStartup = 0,
		ext_cm_Startup = 1,
		ext_cm_External = 2,
		ext_cm_CommandLine = 3
	}

	public enum ext_DisconnectMode
	{
		ext_dm_HostShutdown = 0,
		ext_dm_UserClosed = 1
	}

	public interface IDTExtensibility2
	{
		void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);

		void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);

		void OnAddInsUpdate(ref Array custom);

		void OnStartupComplete(ref Array custom);

		void OnBeginShutdown(ref Array custom);
	}
}
