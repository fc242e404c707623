using System;
using System.Diagnostics;
using System.IO;
using System.Management;

namespace _belbenexLanguageDownloader {
	public static class ServiceHelper {

		/// <summary>
		/// Installs a service with installutil
		/// </summary>
		/// <param name="filepath">Full path to the service exe</param>
		/// <param name="serviceName">Name of the service</param>
		/// <returns>True if successful</returns>
		public static bool InstallService(String filepath, String serviceName) {
			string win = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
			// The system folder's parent is the Windows folder, e.g. C:\Windows\System32 gives
			// C:\Windows\Microsoft.NET\Framework\.
			win = Path.GetDirectoryName(win) + @"\Microsoft.NET\Framework\";
			// The 2.0 folder is tried first; other folders are scanned only when it has no
			// installutil.
			String installutil = win + @"v2.0.50727\installutil.exe";
			if(!File.Exists(installutil)) {
				String[] dirs = Directory.GetDirectories(win);
				for(int i = 0; i < dirs.Length; i++) {
					// Only names that start with "v" and contain a dot qualify, and of those only
					// v3 or v4. The first in GetDirectories order that holds installutil wins.
					if(Path.GetFileName(dirs[i]).ToLower().StartsWith("v") && Path.GetFileName(dirs[i]).IndexOf(".") >= 0) {
						if(Path.GetFileName(dirs[i]).ToLower().StartsWith("v3") || Path.GetFileName(dirs[i]).ToLower().StartsWith("v4")) {
							installutil = Path.Combine(dirs[i], "installutil.exe");
							if(File.Exists(installutil)) {
								break;
							}
						}
					}
				}
			}
			// Returns false before launching anything when no installutil was found.
			if(!File.Exists(installutil)) {
				return false;
			}
			Process proc = new Process();
			// Quoting keeps paths with spaces as one argument.
			proc.StartInfo.FileName = "\"" + installutil + "\"";
			proc.StartInfo.Arguments = "\"" + filepath + "\"";
			proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			proc.Start();
			// Waiting lets installutil register the service before net tries to start it.
			proc.WaitForExit();
			// The service is started either way, but only installutil's exit code 0 counts as success.
			bool installed = (proc.ExitCode == 0);
			proc.Dispose();
			return StartService(serviceName) && installed;
		}

		/// <summary>
		/// Uninstalls a service by using installutil
		/// </summary>
		/// <param name="filepath">Full path to the servicefile</param>
		/// <returns>True if successful</returns>
		public static bool UninstallService(String filepath) {
			string win = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
			win = Path.GetDirectoryName(win) + @"\Microsoft.NET\Framework\";
			String installutil = win + @"v2.0.50727\installutil.exe";
			if(!File.Exists(installutil)) {
				String[] dirs = Directory.GetDirectories(win);
				for(int i = 0; i < dirs.Length; i++) {
					if(Path.GetFileName(dirs[i]).ToLower().StartsWith("v") && Path.GetFileName(dirs[i]).IndexOf(".") >= 0) {
						if(Path.GetFileName(dirs[i]).ToLower().StartsWith("v3") || Path.GetFileName(dirs[i]).ToLower().StartsWith("v4")) {
							installutil = Path.Combine(dirs[i], "installutil.exe");
							if(File.Exists(installutil)) {
								break;
							}
						}
					}
				}
			}
			if(!File.Exists(installutil)) {
				return false;
			}
			Process proc = new Process();
			proc.StartInfo.FileName = "\"" + installutil + "\"";
			// -u makes installutil uninstall; only exit code 0 counts as success.
			proc.StartInfo.Arguments = "-u \"" + filepath + "\"";
			proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			proc.Start();
			proc.WaitForExit();
			bool uninstalled = (proc.ExitCode == 0);
			proc.Dispose();
			return uninstalled;
		}

		/// <summary>
		/// Starts a service by using the net tool
		/// </summary>
		/// <param name="serviceName">Name of the service</param>
		/// <returns>Always true</returns>
		public static bool StartService(String serviceName) {
			Process proc = new Process();
			proc.StartInfo.FileName = "\"" + System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + @"\net.exe""";
			proc.StartInfo.Arguments = "start \"" + serviceName + "\"";
			proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			proc.Start();
			proc.WaitForExit();
			proc.Dispose();
			return true;
		}

		/// <summary>
		/// Stops a service by using the net tool
		/// </summary>
		/// <param name="serviceName">Name of the service</param>
		/// <returns>Always true</returns>
		public static bool StopService(String serviceName) {
			Process proc = new Process();
			proc.StartInfo.FileName = "\"" + System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + @"\net.exe""";
			proc.StartInfo.Arguments = "stop \"" + serviceName + "\"";
			proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
			proc.Start();
			proc.WaitForExit();
			proc.Dispose();
			return true;
		}

		/// <summary>
		/// Sets the startup of a service to automatic or manual
		/// </summary>
		/// <param name="serviceName">Name of the service</param>
		/// <param name="automatic">True, if the startup should be automatic, otherwise manual</param>
		/// <returns>True, if successful</returns>
		public static bool SetServiceStartupType(String serviceName, bool automatic) {
			bool retval = true;
			String mode = "Manual";
			if(automatic)
				mode = "Automatic";

			// Always targets the local machine by its name.
			retval = changeServiceStartMode(Environment.MachineName, serviceName, mode);
			if(!retval)
				return false;

			return retval;
		}

		/// <summary>
		/// Changes the service startup mode
		/// </summary>
		/// <param name="hostname">The hostname of the system</param>
		/// <param name="serviceName">The name of the service</param>
		/// <param name="startMode">String: Manual or Automatic</param>
		/// <returns>false on managementexception or a nonzero ReturnValue</returns>
		public static bool changeServiceStartMode(string hostname, string serviceName, string startMode) {
			// A ManagementException or a nonzero ReturnValue (e.g. 2, access denied) maps to false; any
			// other exception reaches the caller.
			try {
				String path = @"\\" + hostname + @"\root\cimv2";
				// Backslashes and single quotes are escaped so the name stays inside the quoted
				// key, e.g. a'b becomes a\'b. A null name becomes an empty name.
				ManagementObject service = new ManagementObject(path, "Win32_Service.Name='" + (serviceName ?? "").Replace("\\", "\\\\").Replace("'", "\\'") + "\'", null);
				ManagementBaseObject args = service.GetMethodParameters("ChangeStartMode");
				args["StartMode"] = startMode;
				ManagementBaseObject result = service.InvokeMethod("ChangeStartMode", args, null);
				return (uint)result["ReturnValue"] == 0;
			} catch(ManagementException) {
				return false;
			}
		}
	}
}
