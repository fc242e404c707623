using System;
using System.Security.AccessControl;
using System.Security.Principal;

namespace _belbenexLanguageDownloader {
	public class SetFullControlHelper {
		public static bool SetPermissions(string dir) {
			try {
				dir = dir.Replace("\"", ""); // Workaround

				System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(dir);
				DirectorySecurity security = info.GetAccessControl();

				// Let everyone acces
				SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

				bool ignoreme;
				// Set replaces any Allow rule for Everyone. With no inheritance flags, the rule
				// covers only this folder, not its contents.
				security.ModifyAccessRule(AccessControlModification.Set,
					new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow),
					out ignoreme);
				info.SetAccessControl(security);
				return true;
			} catch(Exception ex) {
				// Any failure is printed and reported as false.
				Console.WriteLine(ex.ToString());
				return false;
			}
		}
	}
}
