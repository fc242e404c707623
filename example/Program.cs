using System;
using _belbenexLanguageDownloader;

namespace Example {
	public static class Program {
		/// <summary>
		/// Sets a service's startup to automatic and gives Everyone full control of a folder
		/// </summary>
		/// <param name="args">The service's name and the folder</param>
		public static void Main(string[] args) {
			Console.WriteLine("Startup of " + args[0] + " set to automatic: " + ServiceHelper.SetServiceStartupType(args[0], true));
			Console.WriteLine("Full control of " + args[1] + " for Everyone: " + SetFullControlHelper.SetPermissions(args[1]));
		}
	}
}
