using System;
using System.IO;
using Xunit;
using _belbenexLanguageDownloader;

namespace Tests {
	public class SetFullControlHelperTests {
		[Fact]
		public void MissingQuotedFolderAnswersFalse() {
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			// Quotes around a missing folder must still answer false, not throw.
			Assert.False(SetFullControlHelper.SetPermissions("\"" + dir + "\""));
		}
	}
}
