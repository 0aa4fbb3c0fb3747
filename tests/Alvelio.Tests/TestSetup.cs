using System.IO;

namespace Alvelio.Tests
{
	/// <summary>The work and log folders that ItiApp.Main prepares before anything runs.</summary>
	internal static class TestSetup
	{
		static TestSetup()
		{
			ItiApp.WorkPath = Path.Combine(Path.GetTempPath(), "alvelio-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(ItiApp.WorkPath);
			ItiApp.LogPath = ItiApp.WorkPath;
		}

		public static void Init()
		{
		}
	}
}
