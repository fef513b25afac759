/*
 * Builds and removes Outlook command-bar UI: popup menus, sub menus, buttons and whole command
 * bars on Explorer and Inspector windows, and it releases COM wrappers. Most creation methods
 * follow a find-or-create pattern. They look up the control by tag through FindControl, or by name
 * through the Controls indexer, and call Controls.Add only when that lookup returns null or
 * throws, so repeated calls reuse one control. The Explorer methods depend on call order: button
 * and sub menu methods look up a menu by name, so CreateMenu or CreateSubMenu must already have
 * made it on the same bar. Most methods wrap failures in a new Exception whose message names the
 * method and whose InnerException holds the COM error, while the Inspector delete helpers swallow
 * errors so that missing controls are skipped. DisposeObject is the shared cleanup step, used here
 * after a throwaway mail inspector is discarded.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using System.Reflection;
using Zentetro.SMS.MessageForm;
using Zentetro.ErrorHandling;

namespace Zentetro.OutlookFunctions
{
	/// <summary>
	/// Summary description for OutlookUI.
	/// </summary>
	public class OutlookUI 
	{
		//----------------	Menus	-----------------
		
		#region Menus
		/// <summary>
		/// 
		/// Finds the popup menu on the command bar, or creates it with the
		/// given caption and tag.
		///   
		/// </summary>
        public static Microsoft.Office.Core.CommandBarPopup CreateMenu(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName)
		{
            // System.Reflection.Missing.Value fills each optional COM parameter that is left out,
            // so the Office default applies to it.
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbp;
                // FindControl takes Type, Id, Tag, Visible and Recursive, so menuName is matched
                // against the tag. The create path below sets Tag to the same string, which lets a
                // later call find this popup. FindControl returns null rather than throwing when
                // nothing matches.
                cbp = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                    .FindControl(MsoControlType.msoControlPopup,
                    oMissing,
                    menuName,
                    oMissing, oMissing);
                if (cbp == null)
                {
                    // The last argument, Temporary, is true, so Office drops the popup when the
                    // application closes and it has to be created again at each start. Before is
                    // left out, so the popup goes at the end of the bar.
                    cbp = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                        .Controls.Add(MsoControlType.msoControlPopup,
                        oMissing, oMissing, oMissing, true);
                    cbp.Caption = menuName;
                    // Tag must equal menuName so that the FindControl lookup above and DeleteMenu
                    // can find this popup later; FindControl here searches tags, not captions.
                    cbp.Tag = menuName;
                }

                return cbp;
            }
            catch (Exception x)
            {
                // The original error is kept as InnerException and the message only names the
                // method, so callers must read the inner exception to see the COM cause.
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateMenu", x);
            }
		}/* CreateMenu */

        /// <summary>
        /// Works like the overload above, but a new popup is inserted before the control at index
        /// position instead of at the end. An existing popup keeps its place.
        /// </summary>
        public static Microsoft.Office.Core.CommandBarPopup CreateMenu(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName, int position)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbp;
                cbp = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                    .FindControl(MsoControlType.msoControlPopup,
                    oMissing,
                    menuName,
                    oMissing, oMissing);
                if (cbp == null)
                {
                    // position is passed as the Before argument and applies only on this create
                    // path; a popup that was found is not moved.
                    cbp = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                        .Controls.Add(MsoControlType.msoControlPopup,
                        oMissing, oMissing, position, true);
                    cbp.Caption = menuName;
                    cbp.Tag = menuName;
                }

                return cbp;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateMenu", x);
            }
        }/* CreateMenu */

		/// <summary>
		/// 
		/// Adds a sub menu to the given menu and sets its caption and tag.
		///   
		/// </summary>
        public static Microsoft.Office.Core.CommandBarPopup CreateSubMenu(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName, string subMenuName)
		{
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbSubpop; CommandBarPopup cbpMenu;
                // Unlike CreateMenu, the parent menu is reached through the Controls indexer by
                // name, which throws if no control matches. The menu must therefore exist already,
                // and a failure here reaches the outer catch.
                cbpMenu = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                    .Controls[menuName];
                // Each call adds a new sub menu at the end of the menu, without looking for an
                // existing one with the same caption.
                cbSubpop = (CommandBarPopup)cbpMenu.Controls.Add(MsoControlType.msoControlPopup,
                    oMissing, oMissing, oMissing, true);
                // Caption and tag both take subMenuName; CreateSubMenuButton and DeleteSubMenu
                // later find the sub menu by this name through the Controls indexer.
                cbSubpop.Caption = subMenuName;
                cbSubpop.Tag = subMenuName;

                return cbSubpop;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateSubMenu", x);
            }
		}/* CreateSubMenu */
		#endregion

		//----------------	Buttons	-----------------

		#region Buttons
		/// <summary>
		/// 
		/// Finds or creates a button within the given menu of the Explorer.
		/// 
		/// </summary>
        public static Microsoft.Office.Core.CommandBarButton CreateButton(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName, string buttonName)
		{
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbpMenu;
                // The menu must already exist on this bar, because the indexer throws otherwise
                // and the outer catch wraps that error.
                cbpMenu = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                   .Controls[menuName];

                CommandBarButton cbbButton;
                // Controls[buttonName] throws when no control matches, so the inner catch is the
                // create path, and an existing button falls through and is reused.
                try
                {
                    cbbButton = (CommandBarButton)cbpMenu
                       .Controls[buttonName];
                }
                catch
                {
                    // The new button is temporary and goes at the end of the menu.
                    cbbButton = (CommandBarButton)cbpMenu.Controls
                        .Add(MsoControlType.msoControlButton, oMissing,
                        oMissing, oMissing, true);
                }
                // These four settings run for both a found and a new button, so each call resets a
                // reused button to the same caption, action, style and tag.
                cbbButton.Caption = buttonName;
                cbbButton.OnAction = "!<TestAddin.Connect>";
                cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                cbbButton.Tag = buttonName;

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateButton", x);
            }
        }/* CreateButton */

        /// <summary>
        /// Same as the overload above, except that a newly created button is inserted before index
        /// position; a reused button stays where it is.
        /// </summary>
        public static Microsoft.Office.Core.CommandBarButton CreateButton(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName, string buttonName, int position)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbpMenu;
                cbpMenu = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                   .Controls[menuName];

                CommandBarButton cbbButton;
                try
                {
                    cbbButton = (CommandBarButton)cbpMenu
                       .Controls[buttonName];
                }
                catch
                {
                    // position is the Before argument and matters only on this create path.
                    cbbButton = (CommandBarButton)cbpMenu.Controls
                        .Add(MsoControlType.msoControlButton, oMissing,
                        oMissing, position, true);
                }
                cbbButton.Caption = buttonName;
                cbbButton.OnAction = "!<TestAddin.Connect>";
                cbbButton.Tag = buttonName;
                cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateButton", x);
            }
        }/* CreateButton */

        /// <summary>
        /// Places the button directly on the named command bar rather than inside a popup menu.
        /// </summary>
        public static Microsoft.Office.Core.CommandBarButton CreateButton(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string buttonName)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarButton cbbButton;
                try
                {
                    cbbButton = (CommandBarButton)currExplorer.CommandBars[commandBar]
                        .Controls[buttonName];

                }
                catch
                {
                    // If the bar itself does not exist, CommandBars[commandBar] throws in the try
                    // above and throws again here, so the outer catch wraps that second error.
                    cbbButton = (CommandBarButton)currExplorer.CommandBars[commandBar]
                        .Controls.Add(MsoControlType.msoControlButton, oMissing,
                        oMissing, oMissing, true);

                }
                cbbButton.Caption = buttonName;
                cbbButton.OnAction = "!<TestAddIn.Connect>";
                cbbButton.Tag = buttonName;
                cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateButton", x);
            }
        }/* CreateButton */

        /// <summary>
        /// Direct-on-bar variant that inserts a newly created button before index position.
        /// </summary>
        public static Microsoft.Office.Core.CommandBarButton CreateButton(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string buttonName, int position)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarButton cbbButton;
                try
                {
                    cbbButton = (CommandBarButton)currExplorer.CommandBars[commandBar]
                        .Controls[buttonName];

                }
                catch
                {
                    cbbButton = (CommandBarButton)currExplorer.CommandBars[commandBar]
                        .Controls.Add(MsoControlType.msoControlButton, oMissing,
                        oMissing, position, true);

                }
                cbbButton.Caption = buttonName;
                cbbButton.OnAction = "!<TestAddIn.Connect>";
                cbbButton.Tag = buttonName;
                cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateButton", x);
            }
        }/* CreateButton */

        /// <summary>
        /// Works on a popup the caller already holds, such as one returned by CreateMenu or
        /// CreateSubMenu, so no bar or menu has to be looked up by name.
        /// </summary>
        public static Microsoft.Office.Core.CommandBarButton CreateButton(Microsoft.Office.Core.CommandBarPopup AlterMenu, string buttonName)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarButton cbbButton;
                try
                {
                    cbbButton = (CommandBarButton)AlterMenu.Controls[buttonName];
                }
                catch
                {
                    cbbButton = (CommandBarButton)AlterMenu.Controls.Add(
                        MsoControlType.msoControlButton, oMissing, oMissing, oMissing, true);
                }
                cbbButton.Caption = buttonName;
                cbbButton.OnAction = "!<TestAddIn.Connect>";
                cbbButton.Tag = buttonName;
                cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateButton", x);
            }
        }/* CreateButton */

        /// <summary>
        /// Popup-based variant that inserts a newly created button before index position.
        /// </summary>
        public static Microsoft.Office.Core.CommandBarButton CreateButton(Microsoft.Office.Core.CommandBarPopup AlterMenu, string buttonName, int position)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarButton cbbButton;
                try
                {
                    cbbButton = (CommandBarButton)AlterMenu.Controls[buttonName];
                }
                catch
                {
                    cbbButton = (CommandBarButton)AlterMenu.Controls.Add(
                        MsoControlType.msoControlButton, oMissing, oMissing, position, true);

                }
                cbbButton.Caption = buttonName;
                cbbButton.OnAction = "!<TestAddIn.Connect>";
                cbbButton.Tag = buttonName;
                cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateButton", x);
            }
        }/* CreateButton */
		#endregion

        //----------------	sub Menu Buttons	-----------------
        #region SubMenu Buttons
        public static Microsoft.Office.Core.CommandBarButton CreateSubMenuButton(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName, string subMenuName, string buttonName)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbpMenu; CommandBarPopup cbSubpop; CommandBarButton cbbButton;

                // The menu is reached in two steps: the Controls indexer finds the control named
                // menuName, and its Id is then passed to FindControl together with the popup type.
                // If no such menu exists the indexer throws and the outer catch wraps the error.
                cbpMenu = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                    .FindControl(MsoControlType.msoControlPopup,
                    currExplorer.CommandBars[commandBar]
                    .Controls[menuName].Id, oMissing, oMissing, oMissing);

                // The sub menu must already exist, for example from CreateSubMenu; this indexer
                // throws otherwise, and no sub menu is created here.
                cbSubpop = (CommandBarPopup)cbpMenu.Controls[subMenuName];
                try
                {
                    // A missing button makes the indexer throw, and the catch then adds a
                    // temporary button at the end of the sub menu.
                    cbbButton = (CommandBarButton)cbSubpop.Controls[buttonName];
                }
                catch
                {
                    cbbButton = (CommandBarButton)cbSubpop.Controls.Add(
                                                    MsoControlType.msoControlButton,
                                                    oMissing, oMissing, oMissing, true);
                }

                // As in the other Explorer button methods, caption, action, tag and style are
                // applied whether the button was found or created.
                cbbButton.Caption = buttonName;
                cbbButton.OnAction = "!<TestAddIn.Connect>";
                cbbButton.Tag = buttonName;
                cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateSubMenuButton", x);
            }
		}/* CreateSubMenuButton */

        
        /// <summary>
        /// Same as the overload above, but a newly created button goes before index position in the
        /// sub menu.
        /// </summary>
        public static Microsoft.Office.Core.CommandBarButton CreateSubMenuButton(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName, string subMenuName, string buttonName, int position)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbpMenu; CommandBarPopup cbSubpop; CommandBarButton cbbButton;

                cbpMenu = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                    .FindControl(MsoControlType.msoControlPopup,
                    currExplorer.CommandBars[commandBar]
                    .Controls[menuName].Id, oMissing, oMissing, oMissing);

                cbSubpop = (CommandBarPopup)cbpMenu.Controls[subMenuName];
                try
                {
                    cbbButton = (CommandBarButton)cbSubpop.Controls[buttonName];
                }
                catch
                {
                    cbbButton = (CommandBarButton)cbSubpop.Controls.Add(
                                                    MsoControlType.msoControlButton,
                                                    oMissing, oMissing, position, true);
                }

                cbbButton.Caption = buttonName;
                cbbButton.OnAction = "!<TestAddIn.Connect>";
                cbbButton.Tag = buttonName;
                cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateSubMenuButton", x);
            }
        }/* CreateSubMenuButton */
		#endregion

		//-------------------  Start Deleting esential areas  ------------------

		//-------------------  Menus  ------------------
		
		#region Delete_Menus
		/// <summary>
		/// This function deletes the Menu from the Explorer
		/// </summary>
        public static void DeleteMenu(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName)
		{
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbpMenu;
                // Finds the popup by tag, which CreateMenu sets to menuName. A popup added some
                // other way that only has a matching caption is not found.
                cbpMenu = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                .FindControl(MsoControlType.msoControlPopup,
                    oMissing,
                    menuName,
                    oMissing, oMissing);

                // FindControl returns null when nothing matches, so deleting an absent menu does
                // nothing instead of raising an error. Delete removes the popup together with its
                // sub menus and buttons.
                if (cbpMenu != null)
                    cbpMenu.Delete(System.Reflection.Missing.Value);

            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.DeleteMenu", x);
            }
		}/* DeleteMenu */

		/// <summary>
		/// This function deletes the Button from the Explorer
		/// </summary>
        public static void DeleteButton(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName, string buttonName)
		{
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbpMenu;
                // If no popup has this tag, cbpMenu is null and the next line raises an error that
                // the outer catch wraps. Buttons must therefore be deleted while their menu still
                // exists.
                cbpMenu = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                    .FindControl(MsoControlType.msoControlPopup,
                    oMissing,
                    menuName,
                    oMissing, oMissing);

                // The button is looked up by name among the popup's own controls; a missing button
                // makes the indexer throw, and that error is wrapped too.
                cbpMenu.Controls[buttonName].Delete(oMissing);
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.DeleteButton", x);
            }
		}/* DeleteButton */

		/// <summary>
		/// This function deletes the subMenu from the Explorer
		/// </summary>
        public static void DeleteSubMenu(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName, string subMenuName)
		{
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbpMenu;

                // The Type argument is left out, and the popup is found by the Id of the control
                // named menuName on the bar, the same two-step lookup that CreateSubMenuButton
                // uses.
                cbpMenu = (CommandBarPopup)currExplorer.CommandBars[commandBar]
                    .FindControl(
                oMissing,
                currExplorer.CommandBars[commandBar].Controls[menuName].Id,
                oMissing, oMissing, oMissing);

                // Deleting the sub menu also removes the buttons it holds.
                cbpMenu.Controls[subMenuName].Delete(oMissing);
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.DeleteSubMenu", x);
            }
		}/* DeleteSubMenu */

		/// <summary>
		/// This function deletes the subMenubutton from the Explorer
		/// </summary>
        public static void DeleteSubMenuButton(Microsoft.Office.Interop.Outlook.Explorer currExplorer, string commandBar, string menuName, string subMenuName, string buttonName)
		{
			try
			{

				CommandBarPopup cbpMenu; CommandBarPopup cbSubpop;

				// Walks from bar to menu to sub menu by name through the Controls indexers. A
				// missing level at any step throws, and the catch below rethrows with a hint that
				// the button may not exist.
				cbpMenu = (CommandBarPopup) currExplorer.CommandBars[commandBar]
					.Controls[menuName];
				cbSubpop = (CommandBarPopup) cbpMenu.Controls[subMenuName];

				cbSubpop.Controls[buttonName].Delete(System.Reflection.Missing.Value);
			}
			catch(System.Exception x)
			{
				throw new System.Exception("Zentetro.OutlookFunctions.OutlookUI.DeleteMenu\nDoes the button exist?", x);
			}
		}/* DeleteSubMenuButton */
		#endregion

		//-------------------  Inspectors  ------------------

        #region Inspectors
        //-------- Inspector Buttons --------
        //by position
        public static Microsoft.Office.Core.CommandBarButton CreateButton(Microsoft.Office.Interop.Outlook.Inspector currInspector, string commandBar, string buttonName, int position)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarButton cbbButton;
                // Inspector buttons are looked up by tag through FindControl rather than by
                // caption. FindControl returns null when nothing matches, so no inner try is
                // needed here.
                cbbButton = (CommandBarButton)currInspector.CommandBars[commandBar]
                    .FindControl(MsoControlType.msoControlButton,
                    oMissing, buttonName,
                    oMissing, oMissing);

                if (cbbButton == null)
                {
                    // The Temporary argument is left out here, unlike in the Explorer methods, so
                    // the button is not marked temporary. position is the Before index for the new
                    // button.
                    cbbButton = (CommandBarButton)currInspector.CommandBars[commandBar].Controls.Add(
                        MsoControlType.msoControlButton,
                        oMissing, oMissing, position, oMissing);

                    // Caption, tag and style are set only on a newly created button. A found
                    // button is returned unchanged, and the Inspector methods set no OnAction.
                    cbbButton.Caption = buttonName;
                    cbbButton.Tag = buttonName;
                    cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                }

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateButton", x);
            }
        }/* CreateButton */

        //add to end
        public static Microsoft.Office.Core.CommandBarButton CreateButton(Microsoft.Office.Interop.Outlook.Inspector currInspector, string commandBar, string buttonName)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarButton cbbButton;
                cbbButton = (CommandBarButton)currInspector.CommandBars[commandBar]
                    .FindControl(MsoControlType.msoControlButton,
                    oMissing,
                    buttonName,
                    oMissing,
                    oMissing);

                if (cbbButton == null)
                {
                    // Same as the position overload, but the new button is appended at the end of
                    // the bar.
                    cbbButton = (CommandBarButton)currInspector.CommandBars[commandBar].Controls.Add(
                        MsoControlType.msoControlButton,
                        oMissing, oMissing, oMissing, oMissing);

                    cbbButton.Caption = buttonName;
                    cbbButton.Style = MsoButtonStyle.msoButtonIconAndCaption;
                    cbbButton.Tag = buttonName;
                }

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateButton", x);
            }
        }/* CreateButton */

        //icon and caption or just caption
        public static Microsoft.Office.Core.CommandBarButton CreateButton(Microsoft.Office.Interop.Outlook.Inspector currInspector, 
            string commandBar, string buttonName, bool ViewTag)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarButton cbbButton;
                cbbButton = (CommandBarButton)currInspector.CommandBars[commandBar]
                    .FindControl(MsoControlType.msoControlButton,
                    oMissing,
                    buttonName,
                    oMissing,
                    oMissing);

                if (cbbButton == null)
                {
                    cbbButton = (CommandBarButton)currInspector.CommandBars[commandBar].Controls.Add(
                        MsoControlType.msoControlButton,
                        oMissing, oMissing, oMissing, oMissing);

                    cbbButton.Caption = buttonName;
                    // ViewTag chooses the style of a new button only: true gives icon and caption,
                    // false gives caption alone. An existing button keeps its style.
                    cbbButton.Style = ((ViewTag) ?
                        MsoButtonStyle.msoButtonIconAndCaption : MsoButtonStyle.msoButtonCaption);
                    cbbButton.Tag = buttonName;
                }

                return cbbButton;
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.CreateButton", x);
            }
        }/* CreateButton */

        
        //-------- delete Inspector Buttons --------
		public static void DeleteInspector_Button(Microsoft.Office.Interop.Outlook.Inspector otlInspector,
			string btnTag)
		{
			// The bar name is fixed to "Standard" here; the overload below takes the bar name from
			// the caller.
			try
			{
				System.Object Missing = System.Reflection.Missing.Value;
				CommandBarButton OtlButton;
				// The Controls indexer throws when no control has this name, so a missing button
				// lands in the empty catch and the call does nothing.
				OtlButton = (CommandBarButton) otlInspector.CommandBars["Standard"].Controls[btnTag];
				if(OtlButton != null)
					OtlButton.Delete(Missing);
				// Clearing the local only drops this method's reference; the COM wrapper is not
				// released here.
				OtlButton = null;
			}
            catch
            {
            }
		}
          
        public static void DeleteInspector_Button(Microsoft.Office.Interop.Outlook.Inspector otlInspector,
            string cmdBarName, string btnTag)
        {
            try
            {
                CommandBarButton OtlButton;
                // Same as above with the bar named by the caller; a missing bar or button is
                // ignored.
                OtlButton = (CommandBarButton)otlInspector.CommandBars[cmdBarName].Controls[btnTag];  
                if (OtlButton != null)
                    OtlButton.Delete(Missing.Value);
                OtlButton = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function deletes the Send As SMS button from the new mail inspector
        /// </summary>
        public static void DeleteMail_SMSButton()
        {
            System.Object Missing = System.Reflection.Missing.Value;

            // A new mail item is created only to reach the command bars of its inspector; the item
            // is never displayed or saved.
            MailItem oMailItem = (MailItem)Init.OtlApplication.CreateItem(
                                OlItemType.olMailItem);
            Inspector oInspector = oMailItem.GetInspector;
            // Both this inner catch and DeleteInspector_Button's own catch swallow errors, so a
            // missing bar or button never stops the cleanup in finally.
            try
            {
                    try
                    {
                        DeleteInspector_Button(oMailItem.GetInspector,
                            "EmailSMS CommandBar", "Send As SMS");
                    }
                    catch
                    { }
            }
            finally
            {
                // The inspector and then the item are closed with olDiscard, so the throwaway
                // draft is dropped without saving, and each wrapper is then released through
                // DisposeObject.
                oInspector.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                OutlookUI.DisposeObject(oInspector);
                oMailItem.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                OutlookUI.DisposeObject(oMailItem);

                // This field is cleared even when the deletion failed. If CreateItem or
                // GetInspector throw, the try is never entered and this finally does not run.
                Init.NewMail_SMSBtn = null;
            }
        }
        //-------- Inspector Taskbars --------
        public static Microsoft.Office.Core.CommandBar CreateTaskBar_Inspector(
            Microsoft.Office.Interop.Outlook.Inspector OtlInspector, string CommandbarName)
        {
            CommandBar cbrOtlTaskBar;
			System.Object Missing = System.Reflection.Missing.Value;
            try
            {
                // The CommandBars indexer throws when no bar has this name, so the catch is the
                // create path. There a bar is added at the top of the window with Temporary false,
                // so it stays after Outlook closes.
                cbrOtlTaskBar = OtlInspector.CommandBars[CommandbarName];
            }
            catch
            {
                //add TaskBar
                cbrOtlTaskBar = OtlInspector.CommandBars.Add(CommandbarName, MsoBarPosition.msoBarTop, Missing, false);
            }
            // These settings run on both paths, so the bar, found or new, is made visible, placed
            // at left 1 and named again. Errors here are not wrapped, so callers see the raw COM
            // exception.
            cbrOtlTaskBar.Visible = true;
            cbrOtlTaskBar.Left = 1;
            cbrOtlTaskBar.Name = CommandbarName;
            return cbrOtlTaskBar;
        }
        //explorer
        public static Microsoft.Office.Core.CommandBar CreateTaskBar_Inspector(
            Microsoft.Office.Interop.Outlook.Explorer OtlExplorer, string CommandbarName)
        {
            CommandBar cbrOtlTaskBar;
			System.Object Missing = System.Reflection.Missing.Value;

            try
            {
                // Same find-or-create as the Inspector overload above, applied to an Explorer's
                // command bars.
                cbrOtlTaskBar = OtlExplorer.CommandBars[CommandbarName];
            }
            catch
            {
                //add TaskBar
                cbrOtlTaskBar = OtlExplorer.CommandBars.Add(CommandbarName, MsoBarPosition.msoBarTop, Missing, false);
             }
            cbrOtlTaskBar.Visible = true;
            cbrOtlTaskBar.Left = 1;
            cbrOtlTaskBar.Name = CommandbarName;
            return cbrOtlTaskBar;
       }

		public static void DeleteInspector_CommandBar(Microsoft.Office.Interop.Outlook.Inspector OtlInspector,
			string CommandbarName)
		{
			CommandBar cbrOtlTaskBar;
			Object missing = System.Reflection.Missing.Value;
			
			try
			{
				// A missing bar makes the indexer throw, and the empty catch turns that into a
				// no-op; a failing Delete is ignored in the same way.
				cbrOtlTaskBar = OtlInspector.CommandBars[CommandbarName];
				cbrOtlTaskBar.Delete();
			}
			catch {}
		}
        public static void DeleteInspector_CommandBar(Microsoft.Office.Interop.Outlook.Explorer OtlExplorer,
            string CommandbarName)
        {
            CommandBar cbrOtlTaskBar;
            Object missing = System.Reflection.Missing.Value;

            try
            {
                // Explorer counterpart of the method above: it deletes the named bar and ignores
                // any failure.
                cbrOtlTaskBar = OtlExplorer.CommandBars[CommandbarName];
                cbrOtlTaskBar.Delete();
            }
            catch { }
        }

        #endregion

        #region Remove_Options_Menu
        //----------------	Remove Options Menu  -----------------

        /// <summary>
        /// This function removes the add-in's menu from Outlook's menu bar
        /// </summary>
        public static void DeleteDalvedor_MainMenu(Microsoft.Office.Interop.Outlook.Application OtlApplication)
        {
            object oMissing = System.Reflection.Missing.Value;
            try
            {
                CommandBarPopup cbp;
                // Looks in the active Explorer's menu bar for a popup whose tag equals the literal
                // below. CreateMenu sets the tag to menuName, so the literal must match the name
                // used there. If Outlook has no active Explorer, the call fails and the error is
                // wrapped.
                cbp = 
                (CommandBarPopup)OtlApplication.ActiveExplorer().CommandBars["Menu Bar"]
                    .FindControl(MsoControlType.msoControlPopup,
                    oMissing,
                    "Tel&co EmailSMS",
                    oMissing, oMissing);

                // A missing menu is skipped, and deleting the popup removes everything under it.
                if (cbp != null)
                    cbp.Delete(System.Reflection.Missing.Value);

            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.DeleteMenu", x);
            }
        }/* DeleteDalvedor_MainMenu */

        #endregion
        //-------------------  End Deleting esential areas  ------------------

        #region Public Methods

        public static void DisposeObject(object obj)
        {
            int iRef = 0;

            try
            {
                if (obj == null)
                    return;
                // Only a COM object's wrapper can be released; a managed object, such as a
                // stand-in's on a host without COM, has nothing to release.
                if (!Marshal.IsComObject(obj))
                    return;

                // ReleaseComObject returns the wrapper's remaining reference count, and the loop
                // repeats until that count reaches zero. For a count of 3 the calls return 2, then
                // 1, then 0, and the loop ends. After this, no other managed variable holding the
                // same wrapper can be used to call into Outlook.
                iRef = Marshal.ReleaseComObject(obj);
                while (iRef > 0)
                {
                    iRef = Marshal.ReleaseComObject(obj);
                }
            }
            catch (Exception x)
            {
                throw new Exception("Zentetro.OutlookFunctions.OutlookUI.DisposeObject", x);
            }
            finally
            {
                // Assigning null here clears only the parameter, so the caller's own variable
                // still holds the released wrapper.
                obj = null;
            }
        }/* DisposeObject */

        #endregion

	}/* OutlookUI */
}/* Zentetro.OutlookFunctions */
