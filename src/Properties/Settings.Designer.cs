using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Configuration;
using System.CodeDom.Compiler;
namespace _belbenexLanguageDownloader.Properties
{
	[CompilerGeneratedAttribute(), GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
	internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings()));
		public static Settings Default {
			get {
				return defaultInstance;
			}
		}
		[DefaultSettingValueAttribute(""), UserScopedSettingAttribute(), DebuggerNonUserCodeAttribute()]
		public string Setting {
			get {
				return (string)(this["Setting"]);
			}
			set {
				this["Setting"] = value;
			}
		}
	}
}
