// Stand-in for the native-popup plugin: the phone's dialog is printed, and its action runs as it closes.
using System;

namespace TheNextFlow.UnityPlugins
{
	public static class MobileNativePopups
	{
		public static void OpenAlertDialog(string title, string message, string cancel, Action onCancel)
		{
			Console.WriteLine("dialog: " + title + " " + message + " [" + cancel + "]");
			onCancel();
		}
	}
}
