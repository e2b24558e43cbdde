/*
 * Checks two separate error collectors: both start empty and read back an empty string, then join
 * reported messages with blank lines, the PHPInstallerAPI one putting the separator before each
 * message and the other after each.
 */
using Xunit;

namespace InstallerTests
{
	public class ErrorCollectorTests
	{
		[Fact]
		public void PHPInstallerAPI_errorHandler_reads_back_what_is_reported()
		{
			PHPInstallerAPI.errorHandler errors = new PHPInstallerAPI.errorHandler();
			Assert.False(errors.doErrorsExist());
			Assert.Equal("", errors.readError());

			errors.reportError("first");
			errors.reportError("second");
			Assert.True(errors.doErrorsExist());
			Assert.Equal("\n\nfirst\n\nsecond", errors.readError());
		}

		[Fact]
		public void errorHandler_errors_reads_back_what_is_reported()
		{
			errorHandler.errors errors = new errorHandler.errors();
			Assert.False(errors.doErrorsExist());
			Assert.Equal("", errors.readErrors());

			errors.reportError("first");
			errors.reportError("second");
			Assert.True(errors.doErrorsExist());
			Assert.Equal("first\n\nsecond\n\n", errors.readErrors());
		}
	}
}
