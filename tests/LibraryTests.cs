/*
 * Tests the installer's library classes directly against the local host. Zip extraction must write
 * entries relative to the current directory and throw on an entry that climbs out of it. The HTTP
 * wrapper must return response bodies and, on failure, report to the shared errorHandler and
 * return an empty string. The FTP wrapper must act on the host's files, report a file that fails
 * to upload, and throw on refused commands, a wrong login or a closed port.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using PHPInstallerAPI;
using Xunit;

namespace InstallerTests
{
	using errorHandler = PHPInstallerAPI.errorHandler;

	public class CompressionTests
	{
		/// <summary>
		/// Makes a fresh work folder, makes it the current directory and writes the zip into its
		/// parent, so an entry named ../evil.txt would land beside the zip; the process-wide
		/// directory change relies on test parallelization being disabled.
		/// </summary>
		private static string ZipInNewWorkFolder(string entryName)
		{
			string folder = Path.Combine(Path.GetTempPath(), "unzip-" + Guid.NewGuid().ToString("N"), "work");
			Directory.CreateDirectory(folder);
			Directory.SetCurrentDirectory(folder);
			using (ZipOutputStream zip = new ZipOutputStream(File.Create("../package.zip")))
			{
				zip.PutNextEntry(new ZipEntry(entryName));
				zip.Write(new byte[] { 42, 10 }, 0, 2);
			}
			return Path.GetFullPath("../package.zip");
		}

		[Fact]
		public void unzipFile_extracts_into_the_working_folder()
		{
			new compression().unzipFile(ZipInNewWorkFolder("shop/includes/a.php"));
			Assert.Equal("*\n", File.ReadAllText("shop/includes/a.php"));
		}

		[Fact]
		public void unzipFile_refuses_an_entry_outside_the_working_folder()
		{
			string zip = ZipInNewWorkFolder("../evil.txt");
			Exception error = Assert.Throws<Exception>(() => new compression().unzipFile(zip));
			Assert.Contains("outside the extraction folder", error.Message);
			Assert.False(File.Exists("../evil.txt"));
		}
	}

	public class HttpWrapperTests
	{
		[Fact]
		public void getRequest_and_postRequest_return_the_body()
		{
			File.WriteAllText(InstallerWindow.Host + "/htdocs/echo.php", "<?php echo $_SERVER['REQUEST_METHOD'], ' ', $_REQUEST['word'];");
			errorHandler errors = new errorHandler();
			httpWrapper http = new httpWrapper(errors);
			Assert.Equal("GET hello", http.getRequest("http://localhost/echo.php?word=hello"));
			Assert.Equal("POST posted", http.postRequest("http://localhost/echo.php", new NameValueCollection { { "word", "posted" } }));
			Assert.False(errors.doErrorsExist());
		}

		[Fact]
		public void A_failed_request_is_reported_and_returns_empty()
		{
			errorHandler errors = new errorHandler();
			httpWrapper http = new httpWrapper(errors);
			Assert.Equal("", http.getRequest("http://127.0.0.1:1/"));
			Assert.Contains("WebException", errors.readError());
			Assert.Equal("", http.postRequest("http://127.0.0.1:1/", new NameValueCollection()));
			// Reports accumulate in one string: splitting on WebException gives one more part than
			// there are matches, so 2 here means the GET and the POST failures were each reported
			// once.
			Assert.Equal(2, errors.readError().Split(new[] { "WebException" }, StringSplitOptions.None).Length - 1);
		}
	}

	public class FTPWrapperTests
	{
		private static FTPWrapper Connect()
		{
			errorHandler errors = new errorHandler();
			return new FTPWrapper("127.0.0.1", "ftpuser", "ftppass", "21", errors, new httpWrapper(errors));
		}

		[Fact]
		public void sendFile_changeDirectory_chmod_deleteFile_and_deleteDir_act_on_the_host()
		{
			string site = InstallerWindow.Host + "/htdocs";
			Directory.CreateDirectory(site + "/empty");
			string local = Path.GetTempFileName();
			File.WriteAllText(local, "sent");
			FTPWrapper ftp = Connect();

			// The FTP root is the host folder, so /htdocs/sent.txt is the file under the host's
			// htdocs that is checked next.
			ftp.sendFile(local, "/htdocs/sent.txt");
			Assert.Equal("sent", File.ReadAllText(site + "/sent.txt"));
			ftp.changeDirectory("/htdocs");
			ftp.chmod("sent.txt", "604");
			Assert.Equal("604\n", InstallerWindow.Run("stat", "-c %a " + site + "/sent.txt"));
			ftp.deleteFile("sent.txt");
			Assert.False(File.Exists(site + "/sent.txt"));
			ftp.deleteDir("empty");
			Assert.False(Directory.Exists(site + "/empty"));
			ftp.disconnect();
		}

		[Fact]
		public void transferDirectory_reports_a_file_that_does_not_upload()
		{
			InstallerWindow.ResetHost();
			string local = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(local);
			File.WriteAllText(local + "/GPL.txt", "text");
			// A folder sits where GPL.txt is expected to be uploaded, so that one upload fails;
			// transferDirectory must record it in errors instead of throwing.
			Directory.CreateDirectory(InstallerWindow.Host + "/htdocs/ecommerce_shopping_cart_software/GPL.txt");
			errorHandler errors = new errorHandler();
			FTPWrapper ftp = new FTPWrapper("127.0.0.1", "ftpuser", "ftppass", "21", errors, new httpWrapper(errors));
			ftp.transferDirectory(local, "htdocs", new ProgressBar());
			ftp.disconnect();
			Assert.Contains("GPL.txt", errors.readError());
		}

		[Fact]
		public void Refused_commands_a_wrong_login_and_a_closed_port_throw()
		{
			FTPWrapper ftp = Connect();
			Assert.ThrowsAny<Exception>(() => ftp.changeDirectory("/no_such_folder"));
			Assert.ThrowsAny<Exception>(() => ftp.deleteFile("/no_such_file"));
			ftp.disconnect();
			errorHandler errors = new errorHandler();
			// Both constructor calls throw, so the constructor itself connects and logs in; a
			// closed port fails the same way as a wrong password.
			Assert.ThrowsAny<Exception>(() => new FTPWrapper("127.0.0.1", "ftpuser", "wrong", "21", errors, new httpWrapper(errors)));
			Assert.ThrowsAny<Exception>(() => new FTPWrapper("127.0.0.1", "ftpuser", "ftppass", "1", errors, new httpWrapper(errors)));
		}
	}
}
