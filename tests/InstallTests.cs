/*
 * Drives the installer window end to end against the local web host and its database. Window tests
 * check the title and that an empty required field stops the install with a red message.
 * FullInstall resets the host, runs one complete install and keeps the message texts, work folder
 * and server log lines written meanwhile; the InstallTests facts only inspect that result. A wrong
 * database password must end in an error message with configure.php left unfilled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Xunit;

namespace InstallerTests
{
	public class WindowTests
	{
		[Fact]
		public void Main_opens_the_installer_window()
		{
			InstallerWindow window = new InstallerWindow();
			Assert.True(window.Form.Visible);
			Assert.Equal("Ecommerce Shopping Cart Software Windows Installer For Unix", window.Form.Text);
			window.Close();
		}

		[Fact]
		public void An_empty_required_field_is_named_in_red_and_nothing_is_sent()
		{
			InstallerWindow.ResetHost();
			InstallerWindow window = new InstallerWindow();
			window.Fill("FTPPasswordInput", "");
			window.ClickInstall();
			// WaitFor polls until its delegate returns non-null, so the label text is read only
			// after the label has turned red.
			InstallerWindow.WaitFor(() => window["infoLabel"].ForeColor == Color.Red ? window : null);
			Assert.Equal("Please enter your FTP Password.", window["infoLabel"].Text);
			Assert.False(File.Exists(InstallerWindow.Host + "/find_document_root.php"));
			window.Close();
		}
	}

	/// <summary>One full install from the window to the local web host, shared by the checks below.</summary>
	public class FullInstall
	{
		public readonly string Site = InstallerWindow.Host + "/htdocs/ecommerce_shopping_cart_software";
		public readonly string SecureSite = InstallerWindow.Host + "/httpsdocs/ecommerce_shopping_cart_software";
		public readonly List<string> Messages;
		public readonly string WorkFolder;
		public readonly string ServerLogs = "";

		public FullInstall()
		{
			InstallerWindow.ResetHost();
			string[] logs = { "/var/lib/webhost/http.log", "/var/lib/webhost/https.log" };
			// Log lengths are taken before the install, so the Substring below keeps only the text
			// appended during this run.
			long[] logStarts = Array.ConvertAll(logs, log => new FileInfo(log).Length);
			InstallerWindow window = new InstallerWindow();
			WorkFolder = window.WorkFolder;
			window.Fill();
			window.ClickInstall();
			window.ClickInstall();
			Messages = window.AnswerMessagesUntil("Installation");
			window.Close();
			for (int i = 0; i < logs.Length; i++)
				ServerLogs += File.ReadAllText(logs[i]).Substring((int)logStarts[i]);
		}
	}

	/// <summary>
	/// IClassFixture makes xUnit build one FullInstall for the class, so the install runs once and
	/// both facts inspect the same result.
	/// </summary>
	public class InstallTests : IClassFixture<FullInstall>
	{
		private readonly FullInstall install;

		public InstallTests(FullInstall install)
		{
			this.install = install;
		}

		[Fact]
		public void Install_puts_the_store_on_the_web_host()
		{
			// Each message is cut to its first 24 characters, the length of "Installation
			// Successful!", so exactly one box, starting with that text, must have appeared.
			Assert.Equal(new[] { "Installation Successful!" }, install.Messages.ConvertAll(m => m.Substring(0, 24)));
			Assert.Contains("define('DB_SERVER_PASSWORD', 'secret');", File.ReadAllText(install.Site + "/includes/configure.php"));
			Assert.Contains("define('DB_DATABASE', 'ecommerce_shopping_cart_software');", File.ReadAllText(install.Site + "/admin/includes/configure.php"));
			// stat -c %a prints each path's octal mode on its own line, in argument order: 444 for
			// both configure.php files, then 777 for images.
			Assert.Equal("444\n444\n777\n", InstallerWindow.Run("stat", "-c %a " + install.Site + "/includes/configure.php "
				+ install.Site + "/admin/includes/configure.php " + install.Site + "/images"));
			// mysql -N -B prints tab-separated rows without a header line, and ORDER BY 1 fixes
			// the row order so the expected text is stable.
			Assert.Equal("EMAIL_FROM\tann@example.com\nSTORE_COUNTRY\t223\nSTORE_NAME\tCorner Shop & Deli\nSTORE_NAME_ADDRESS\t1 High Street #2\n"
				+ "STORE_OWNER\tAnn Owner\nSTORE_OWNER_EMAIL_ADDRESS\tann@example.com\nSTORE_ZONE\t57\n",
				InstallerWindow.Sql("SELECT * FROM ecommerce_shopping_cart_software.configuration ORDER BY 1"));
			Assert.DoesNotContain("db_password", install.ServerLogs);
			Assert.False(Directory.Exists(install.Site + "/install"));
			Assert.False(File.Exists(install.Site + "/installation_instructions.txt"));
			Assert.False(File.Exists(install.Site + "/GPL.txt"));
			Assert.False(File.Exists(InstallerWindow.Host + "/htdocs/find_document_root.php"));
			Assert.False(File.Exists(InstallerWindow.Host + "/httpsdocs/find_document_root.php"));
			// InstallerWindow creates these Windows profile folders inside the work folder, so the
			// shortcut files land under it.
			string shortcuts = install.WorkFolder + "/c:/documents and settings/all users/";
			Assert.Contains("URL=http://localhost/ecommerce_shopping_cart_software/admin/index.php\n",
				File.ReadAllText(shortcuts + "start menu/programs/Ecommerce Shopping Cart Software/Ecommerce Shopping Cart Software Admin.url"));
			Assert.Contains("URL=http://localhost/ecommerce_shopping_cart_software/index.php\n",
				File.ReadAllText(shortcuts + "desktop/Ecommerce Shopping Cart Software Catalog.url"));
		}

		[Fact]
		public void Install_also_sets_up_the_https_sites_own_folder()
		{
			Assert.Contains("define('DB_SERVER_USERNAME', 'shop');", File.ReadAllText(install.SecureSite + "/includes/configure.php"));
			Assert.Contains("define('DB_SERVER_USERNAME', 'shop');", File.ReadAllText(install.SecureSite + "/admin/includes/configure.php"));
			Assert.True(File.Exists(install.SecureSite + "/images/index.html"));
			Assert.False(Directory.Exists(install.SecureSite + "/install"));
			Assert.False(File.Exists(install.SecureSite + "/GPL.txt"));
		}
	}

	public class WrongDatabaseTests
	{
		[Fact]
		public void Wrong_database_details_stop_the_install_before_configure_php_is_written()
		{
			InstallerWindow.ResetHost();
			InstallerWindow window = new InstallerWindow();
			window.Fill("databasePasswordInput", "wrong");
			window.ClickInstall();
			// Collection stops at the first box containing Exception; configure.php exists but
			// keeps an empty DB_SERVER, so the entered settings were never written into it.
			List<string> messages = window.AnswerMessagesUntil("Exception");
			window.Close();
			Assert.Contains("Database connection error.", messages[messages.Count - 1]);
			Assert.Contains("define('DB_SERVER', '');", File.ReadAllText(InstallerWindow.Host + "/htdocs/ecommerce_shopping_cart_software/includes/configure.php"));
		}
	}
}
