using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EcommerceShoppingCartSoftwareInstallerUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InstallerTests
{
	/// <summary>
	/// Starts the installer as Main starts it, on a thread of its own, in a fresh working folder that holds
	/// the package zip and the Windows profile folders; fills the form, clicks Install and answers the
	/// message boxes as a user would, reading each one's text.
	/// </summary>
	public class InstallerWindow
	{
		public const string Host = "/srv/webhost";
		public readonly string WorkFolder;
		public readonly Form Form;

		public InstallerWindow()
		{
			WorkFolder = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(WorkFolder + "/c:/documents and settings/all users/start menu/programs/Ecommerce Shopping Cart Software");
			Directory.CreateDirectory(WorkFolder + "/c:/documents and settings/all users/desktop");
			File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/ecommerce_shopping_cart_software_0_8_0.zip", WorkFolder + "/ecommerce_shopping_cart_software_0_8_0.zip");
			Directory.SetCurrentDirectory(WorkFolder);

			Thread ui = new Thread(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "\"" + WorkFolder + "\"" } }));
			ui.SetApartmentState(ApartmentState.STA);
			ui.IsBackground = true;
			ui.Start();
			Form = (Form)WaitFor(() => OpenForm(f => f is Form1));
		}

		/// <summary>Empties the web host's sites and FTP root and drops the store's database.</summary>
		public static void ResetHost()
		{
			foreach (string site in new[] { Host + "/htdocs", Host + "/httpsdocs" })
			{
				if (Directory.Exists(site))
					Directory.Delete(site, true);
				Directory.CreateDirectory(site);
			}
			File.Delete(Host + "/find_document_root.php");
			Sql("DROP DATABASE IF EXISTS ecommerce_shopping_cart_software");
		}

		public static string Sql(string statement)
		{
			return Run("mysql", "-N -B", statement);
		}

		public static string Run(string program, string arguments, string input = "")
		{
			var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(program, arguments)
				{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false });
			process.StandardInput.Write(input);
			process.StandardInput.Close();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return output;
		}

		public Control this[string name]
		{
			get { return Form.Controls[name]; }
		}

		/// <summary>Fills every field for the local web host; overrides name a field and its text.</summary>
		public void Fill(params string[] overrides)
		{
			var fields = new Dictionary<string, string>
			{
				{ "FTPServerInput", "127.0.0.1" }, { "FTPUsernameInput", "ftpuser" }, { "FTPPasswordInput", "ftppass" },
				{ "webSiteAddressInput", "http://localhost/" }, { "databaseNameInput", "ecommerce_shopping_cart_software" },
				{ "databaseUsernameInput", "shop" }, { "databasePasswordInput", "secret" }, { "databaseServerInput", "localhost" },
				{ "storeNameInput", "Corner Shop & Deli" }, { "storeOwnerInput", "Ann Owner" }, { "storeOwnerEmailInput", "ann@example.com" },
				{ "storeAddressInput", "1 High Street #2" }, { "storeCountryInput", "United States" }, { "storeZoneInput", "Texas" },
			};
			for (int i = 0; i < overrides.Length; i += 2)
				fields[overrides[i]] = overrides[i + 1];
			OnWindow(() =>
			{
				foreach (var field in fields)
				{
					if (this[field.Key] is ComboBox combo)
						combo.SelectedItem = field.Value;
					else
						this[field.Key].Text = field.Value;
				}
			});
		}

		public void ClickInstall()
		{
			OnWindow(((Button)this["button1"]).PerformClick);
		}

		/// <summary>Answers each message box with OK until one holds the text that ends the install.</summary>
		public List<string> AnswerMessagesUntil(string last)
		{
			var texts = new List<string>();
			FieldInfo textField = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
				.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			while (texts.Count == 0 || !texts[texts.Count - 1].Contains(last))
			{
				Form box = (Form)WaitFor(() => OpenForm(f => f.GetType().Name == "MessageBoxForm" && f.Visible), 120);
				texts.Add((string)textField.GetValue(box));
				box.Invoke(new MethodInvoker(box.Close));
				WaitFor(() => box.Visible ? null : box);
			}
			return texts;
		}

		public void Close()
		{
			OnWindow(Form.Close);
		}

		public void OnWindow(MethodInvoker action)
		{
			Form.Invoke(action);
		}

		public static object WaitFor(Func<object> found, int seconds = 20)
		{
			for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
			{
				object result = found();
				if (result != null)
					return result;
			}
			throw new TimeoutException("waited " + seconds + " s in vain");
		}

		private static Form OpenForm(Predicate<Form> match)
		{
			// The collection may change under the loop while another thread opens or closes a form.
			try
			{
				foreach (Form form in Application.OpenForms)
				{
					if (match(form))
						return form;
				}
			}
			catch (InvalidOperationException)
			{
			}
			return null;
		}
	}
}
