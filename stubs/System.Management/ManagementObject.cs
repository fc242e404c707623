// A plain stand-in for WMI, for Mono on Linux, which has none. It serves only the local
// machine's Win32_Service instances, from the folder named by WMI_SERVICES (unset: "services"):
// one file a service, named after the service, whose text is the service's StartMode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace System.Management {
	/// <summary>
	/// An object or a method's parameters: named values
	/// </summary>
	public class ManagementBaseObject {
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		/// <summary>
		/// A named value; null when it was never set
		/// </summary>
		public object this[string propertyName] {
			get {
				object value;
				properties.TryGetValue(propertyName, out value);
				return value;
			}
			set {
				properties[propertyName] = value;
			}
		}
	}

	/// <summary>
	/// A Win32_Service instance, kept as a file in the services folder
	/// </summary>
	public class ManagementObject : ManagementBaseObject {
		private const string KeyPrefix = "Win32_Service.Name='";
		private readonly string file;

		/// <summary>
		/// Reads the key Win32_Service.Name='…', where \\ stands for \ and \' for '
		/// </summary>
		/// <param name="scopeString">The namespace, e.g. \\host\root\cimv2; not checked</param>
		/// <param name="pathString">The object's path</param>
		/// <param name="options">Not used</param>
		public ManagementObject(string scopeString, string pathString, ObjectGetOptions options) {
			if(pathString == null || !pathString.StartsWith(KeyPrefix, StringComparison.Ordinal))
				throw new ManagementException("Invalid object path");
			StringBuilder name = new StringBuilder();
			for(int i = KeyPrefix.Length; i < pathString.Length; i++) {
				char c = pathString[i];
				if(c == '\'' && i == pathString.Length - 1) {
					file = Path.Combine(Environment.GetEnvironmentVariable("WMI_SERVICES") ?? "services", name.ToString());
					return;
				}
				if(c == '\\' && i + 1 < pathString.Length && (pathString[i + 1] == '\\' || pathString[i + 1] == '\''))
					c = pathString[++i];
				else if(c == '\\' || c == '\'')
					break;
				name.Append(c);
			}
			throw new ManagementException("Invalid object path");
		}

		/// <summary>
		/// Binds the object and gives the empty parameters of a method
		/// </summary>
		/// <param name="methodName">Only ChangeStartMode is served</param>
		/// <returns>The parameters to fill in</returns>
		public ManagementBaseObject GetMethodParameters(string methodName) {
			if(!File.Exists(file))
				throw new ManagementException("Not found");
			if(methodName != "ChangeStartMode")
				throw new ManagementException("Invalid method");
			return new ManagementBaseObject();
		}

		/// <summary>
		/// ChangeStartMode: writes the parameter StartMode, Automatic, Manual or Disabled, into the service's file
		/// </summary>
		/// <param name="methodName">Only ChangeStartMode is served</param>
		/// <param name="inParameters">The parameters from GetMethodParameters</param>
		/// <param name="options">Not used</param>
		/// <returns>ReturnValue 0, or 21 (invalid parameter) for any other StartMode, which is not written</returns>
		public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options) {
			GetMethodParameters(methodName);
			ManagementBaseObject result = new ManagementBaseObject();
			string startMode = (string)inParameters["StartMode"];
			result["ReturnValue"] = (uint)21;
			if(startMode == "Automatic" || startMode == "Manual" || startMode == "Disabled") {
				File.WriteAllText(file, startMode);
				result["ReturnValue"] = (uint)0;
			}
			return result;
		}
	}

	/// <summary>
	/// Options for getting an object; none are served
	/// </summary>
	public class ObjectGetOptions {
	}

	/// <summary>
	/// Options for invoking a method; none are served
	/// </summary>
	public class InvokeMethodOptions {
	}

	/// <summary>
	/// A WMI error
	/// </summary>
	public class ManagementException : SystemException {
		/// <summary>
		/// An error with its message
		/// </summary>
		public ManagementException(string message) : base(message) {
		}
	}
}
