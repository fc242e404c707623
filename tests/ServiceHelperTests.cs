using System;
using System.IO;
using Xunit;
using _belbenexLanguageDownloader;

namespace Tests {
	/// <summary>
	/// SetServiceStartupType through the WMI stand-in, each test with its own services folder
	/// </summary>
	public class ServiceHelperTests : IDisposable {
		private readonly string services = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public ServiceHelperTests() {
			Directory.CreateDirectory(services);
			// xUnit builds a new instance per test, so each test points the helper at its own
			// folder.
			Environment.SetEnvironmentVariable("WMI_SERVICES", services);
		}

		public void Dispose() {
			Directory.Delete(services, true);
		}

		private string AddService(string name) {
			string file = Path.Combine(services, name);
			// Every service starts Disabled, so a later Automatic or Manual proves a write
			// happened.
			File.WriteAllText(file, "Disabled");
			return file;
		}

		[Fact]
		public void SetsAutomaticOrManual() {
			string file = AddService("Spooler");
			Assert.True(ServiceHelper.SetServiceStartupType("Spooler", true));
			Assert.Equal("Automatic", File.ReadAllText(file));
			Assert.True(ServiceHelper.SetServiceStartupType("Spooler", false));
			Assert.Equal("Manual", File.ReadAllText(file));
			// A direct call with Auto must answer false and leave the mode untouched.
			Assert.False(ServiceHelper.changeServiceStartMode(Environment.MachineName, "Spooler", "Auto"));
			Assert.Equal("Manual", File.ReadAllText(file));
		}

		[Fact]
		public void QuoteAndBackslashInNameAreEscaped() {
			string quote = AddService("a'b");
			string backslash = AddService("c\\d");
			Assert.True(ServiceHelper.SetServiceStartupType("a'b", true));
			Assert.True(ServiceHelper.SetServiceStartupType("c\\d", false));
			Assert.Equal("Automatic", File.ReadAllText(quote));
			Assert.Equal("Manual", File.ReadAllText(backslash));
		}

		[Fact]
		public void UnknownOrNullServiceAnswersFalse() {
			Assert.False(ServiceHelper.SetServiceStartupType("NoSuchService", true));
			// A null name answers false instead of throwing.
			Assert.False(ServiceHelper.SetServiceStartupType(null, true));
		}
	}
}
