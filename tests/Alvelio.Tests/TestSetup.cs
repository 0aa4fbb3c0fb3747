/*
 * Points the application's work and log paths at a temporary folder named by the process id. The
 * static constructor creates that folder once, and calling the empty Init is what runs it.
 * CloseMessages returns a started timer that dismisses message boxes and records their text.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Alvelio.Tests
{
	/// <summary>The work and log folders that ItiApp.Main prepares before anything runs.</summary>
	internal static class TestSetup
	{
		static TestSetup()
		{
			// The process id keeps separate test processes in separate folders.
			ItiApp.WorkPath = Path.Combine(Path.GetTempPath(), "alvelio-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(ItiApp.WorkPath);
			ItiApp.LogPath = ItiApp.WorkPath;
		}

		public static void Init()
		{
		}

		/// <summary>Closes each message box that shows and notes its text.</summary>
		internal static System.Windows.Forms.Timer CloseMessages(List<string> listMessage)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// ToArray copies the list first because closing a form changes OpenForms during
				// the loop.
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray())
					if (form.GetType().Name == "MessageBoxForm" && form.Visible)
					{
						// msgbox_text is a private field of the message box form, read by
						// reflection.
						listMessage.Add((string)form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form));
						form.Close();
					}
			};
			timer.Start();
			return timer;
		}
	}
}
