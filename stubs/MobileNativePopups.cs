// Stand-in for TheNextFlow's MobileNativePopups, the device's native dialogs: prints each dialog and
// runs the action of the button that the host presses by its label.
using System;
using System.Collections.Generic;

namespace TheNextFlow.UnityPlugins
{
	public static class MobileNativePopups
	{
		static Dictionary<string, Action> buttons = new Dictionary<string, Action>();

		public static void OpenAlertDialog(string title, string message, string ok, Action okAction) =>
			Open(title, message, new Dictionary<string, Action> { [ok] = okAction });

		public static void OpenAlertDialog(string title, string message, string ok, string cancel, Action okAction, Action cancelAction) =>
			Open(title, message, new Dictionary<string, Action> { [ok] = okAction, [cancel] = cancelAction });

		static void Open(string title, string message, Dictionary<string, Action> dialogButtons)
		{
			buttons = dialogButtons;
			Console.WriteLine("Dialog \"" + title + "\": " + message + " [" + string.Join("] [", buttons.Keys) + "]");
		}

		/// <summary>Presses a button of the open dialog, which closes it.</summary>
		public static void Press(string label)
		{
			Action action = buttons[label];
			buttons = new Dictionary<string, Action>();
			action();
		}
	}
}
