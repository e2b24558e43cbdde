/*
 * Runs a Windows Forms installer that collects FTP, web site, database and store details, then
 * uploads a bundled store package to a remote web server and completes its setup there. Clicking
 * Install starts doWork on a background thread. doWork validates the form on the UI thread, copies
 * the fields into private strings, extracts the local zip, finds the remote document root (and an
 * https one if it differs), uploads the tree, and posts to PHP scripts under install/ to test the
 * database and write the configure files and store settings. It then deletes installer files and
 * sets file modes over FTP, disconnects, and writes .url shortcuts. The FTP and HTTP wrappers
 * record problems in one shared errorHandler, which is polled after most steps and shown in
 * message boxes; the failures that throw end the run through doWork's catch.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Collections.Specialized;
using System.Threading;
using PHPInstallerAPI;



namespace EcommerceShoppingCartSoftwareInstallerUI
{
	/// <summary>
	/// One form is both the input screen and the owner of the install run: the worker thread reads
	/// its private fields and, in places, its controls.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label infoLabel;
		/// <summary>
		/// Passed into FTPWrapper.transferDirectory, which receives the bar so the upload can
		/// advance it alongside this class's own incrementProgressBar calls.
		/// </summary>
		public System.Windows.Forms.ProgressBar progressBar2;
		private System.Windows.Forms.Label entireInstallationProgress;
		private System.Windows.Forms.TextBox FTPServerInput;
		private System.Windows.Forms.TextBox FTPUsernameInput;
		private System.Windows.Forms.TextBox FTPPasswordInput;
		private System.Windows.Forms.TextBox webSiteAddressInput;
		private System.Windows.Forms.TextBox databaseNameInput;
		private System.Windows.Forms.TextBox databaseUsernameInput;
		private System.Windows.Forms.TextBox databasePasswordInput;
		private System.Windows.Forms.TextBox databaseServerInput;

		/// <summary>
		/// getInput fills these from the text boxes before any network step. The FTP, HTTP and
		/// path-building code reads these copies, not the controls, except writeStoreSettings,
		/// which reads the store controls directly.
		/// </summary>
		private string FTPServer = null;
		private string FTPUsername = null;
		private string FTPPassword = null;
		/// <summary>
		/// Base URL with at most one trailing slash removed by cleanInput. Every PHP call and
		/// shortcut appends a path that starts with "/", so keeping the slash would produce "//" in
		/// those URLs.
		/// </summary>
		private string webSiteAddress = null;
		private string databaseName = null;
		private string databaseUsername = null;
		private string databasePassword = null;
		private string databaseServer = null;

		/// <summary>
		/// Store details captured by getInput; emailFrom is filled from the same owner email box as
		/// storeOwnerEmail.
		/// </summary>
		private string storeName = null;
		private string storeOwner = null;
		private string storeOwnerEmail = null;
		private string emailFrom = null;
		private string storeCountry = null;
		private string storeZone = null;
		private string storeNameAddress = null;
		
		/// <summary>
		/// First command-line argument, or null when none was given; getESCSDirectory uses it, with
		/// quotes stripped, in place of the current directory.
		/// </summary>
		private string targetDirectory = null;

		/// <summary>
		/// Remote path prefix returned by FTPWrapper.findRelativeDocumentRoot; the chmod and delete
		/// helpers build paths as "/" + this value + "/ecommerce_shopping_cart_software/...".
		/// </summary>
		private string relativeDocumentRoot = null;
		/// <summary>
		/// Text found between %%% markers in the https reply of find_document_root.php, or null
		/// when that request fails. Every secure step runs only when this is non-null, non-empty
		/// and different from relativeDocumentRoot.
		/// </summary>
		private string secureRelativeDocumentRoot = null;
		
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox storeNameInput;
		private System.Windows.Forms.TextBox storeOwnerInput;
		private System.Windows.Forms.TextBox storeOwnerEmailInput;
		private System.Windows.Forms.TextBox storeAddressInput;
		private System.Windows.Forms.ComboBox storeCountryInput;
		private System.Data.DataTable list;
		private System.Windows.Forms.ComboBox storeZoneInput;
		
		/// <summary>
		/// Created anew in each run and handed to both wrappers, so doErrorsExist and readError
		/// report what those wrappers recorded during the current run.
		/// </summary>
		private errorHandler errors;
		/// <summary>
		/// Null until a run reaches the FTP step; doWork's catch tests it before disconnecting,
		/// because an exception can occur earlier.
		/// </summary>
		private FTPWrapper ftp;
		private httpWrapper http;
		/// <summary>
		/// Thread of the current run; button1_Click checks IsAlive on it so that a second Install
		/// click does nothing while a run is in progress.
		/// </summary>
		private Thread installProcess = null;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Receives the arguments from Main; only the first one is used.
		/// </summary>
		public Form1(string[] args)
		{
			InitializeComponent();
			// With no arguments, args[0] throws IndexOutOfRangeException. The empty catch swallows
			// it, leaving targetDirectory null so the current directory is used.
			try 
			{
				// read the target directory if it was passed in
				this.targetDirectory = args[0]; 
			}
			catch{}
		}

		/// <summary>
		/// Standard form disposal: the designer's component container is disposed only when
		/// disposing is true, then the base class releases the window.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds all controls, their positions and tab order, and fills both drop-down lists. The
		/// item strings must stay identical to the names getCountry and getZone compare against,
		/// since the selected text is mapped to an ID by exact match.
		/// </summary>
		private void InitializeComponent()
		{
			this.FTPServerInput = new System.Windows.Forms.TextBox();
			this.FTPUsernameInput = new System.Windows.Forms.TextBox();
			this.FTPPasswordInput = new System.Windows.Forms.TextBox();
			this.webSiteAddressInput = new System.Windows.Forms.TextBox();
			this.databaseNameInput = new System.Windows.Forms.TextBox();
			this.databaseUsernameInput = new System.Windows.Forms.TextBox();
			this.databasePasswordInput = new System.Windows.Forms.TextBox();
			this.databaseServerInput = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.infoLabel = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.progressBar2 = new System.Windows.Forms.ProgressBar();
			this.entireInstallationProgress = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.storeNameInput = new System.Windows.Forms.TextBox();
			this.storeOwnerInput = new System.Windows.Forms.TextBox();
			this.storeOwnerEmailInput = new System.Windows.Forms.TextBox();
			this.storeAddressInput = new System.Windows.Forms.TextBox();
			this.storeCountryInput = new System.Windows.Forms.ComboBox();
			this.list = new System.Data.DataTable();
			this.storeZoneInput = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.list)).BeginInit();
			this.SuspendLayout();
			// 
			// FTPServerInput
			// 
			this.FTPServerInput.Location = new System.Drawing.Point(120, 128);
			this.FTPServerInput.Name = "FTPServerInput";
			this.FTPServerInput.Size = new System.Drawing.Size(216, 20);
			this.FTPServerInput.TabIndex = 0;
			this.FTPServerInput.Text = "";
			// 
			// FTPUsernameInput
			// 
			this.FTPUsernameInput.Location = new System.Drawing.Point(120, 160);
			this.FTPUsernameInput.Name = "FTPUsernameInput";
			this.FTPUsernameInput.Size = new System.Drawing.Size(216, 20);
			this.FTPUsernameInput.TabIndex = 1;
			this.FTPUsernameInput.Text = "";
			// 
			// FTPPasswordInput
			// 
			this.FTPPasswordInput.Location = new System.Drawing.Point(120, 192);
			this.FTPPasswordInput.Name = "FTPPasswordInput";
			this.FTPPasswordInput.Size = new System.Drawing.Size(216, 20);
			this.FTPPasswordInput.TabIndex = 2;
			this.FTPPasswordInput.Text = "";
			// 
			// webSiteAddressInput
			// 
			this.webSiteAddressInput.Location = new System.Drawing.Point(120, 224);
			this.webSiteAddressInput.Name = "webSiteAddressInput";
			this.webSiteAddressInput.Size = new System.Drawing.Size(216, 20);
			this.webSiteAddressInput.TabIndex = 3;
			this.webSiteAddressInput.Text = "http://";
			// 
			// databaseNameInput
			// 
			this.databaseNameInput.Location = new System.Drawing.Point(120, 256);
			this.databaseNameInput.Name = "databaseNameInput";
			this.databaseNameInput.Size = new System.Drawing.Size(216, 20);
			this.databaseNameInput.TabIndex = 4;
			this.databaseNameInput.Text = "ecommerce_shopping_cart_software";
			// 
			// databaseUsernameInput
			// 
			this.databaseUsernameInput.Location = new System.Drawing.Point(120, 288);
			this.databaseUsernameInput.Name = "databaseUsernameInput";
			this.databaseUsernameInput.Size = new System.Drawing.Size(216, 20);
			this.databaseUsernameInput.TabIndex = 5;
			this.databaseUsernameInput.Text = "";
			// 
			// databasePasswordInput
			// 
			this.databasePasswordInput.Location = new System.Drawing.Point(120, 320);
			this.databasePasswordInput.Name = "databasePasswordInput";
			this.databasePasswordInput.Size = new System.Drawing.Size(216, 20);
			this.databasePasswordInput.TabIndex = 6;
			this.databasePasswordInput.Text = "";
			// 
			// databaseServerInput
			// 
			this.databaseServerInput.Location = new System.Drawing.Point(120, 352);
			this.databaseServerInput.Name = "databaseServerInput";
			this.databaseServerInput.Size = new System.Drawing.Size(216, 20);
			this.databaseServerInput.TabIndex = 7;
			this.databaseServerInput.Text = "localhost";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(496, 23);
			this.label1.TabIndex = 8;
			this.label1.Text = "Ecommerce Shopping Cart Software Windows Installer For Unix";
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point(8, 32);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(672, 80);
			this.infoLabel.TabIndex = 9;
			this.infoLabel.Text = "Please fill in the following fields and click install to install Ecommerce Shopping Cart Software to your remote unix or linux web server (may work with Windows(R) servers - not tested).  If you don\'t know any of this information, your web host can give it to you.  Y" +
				"ou\'ll need to create the database and database user before running this program.  Your web host can help with this as well.  You need 10 Megabytes free on your web server to install this program.  Installation takes about 30 minutes on a DSL line, and about 2 hours on a dial up line.  To visit your online store and online store administration, use the \"Start Menu->Ecommerce Shopping Cart Software\" shortcuts.  Your admin username and password are the same as the database username and password you enter here.";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(592, 392);
			this.button1.Name = "button1";
			this.button1.TabIndex = 10;
			this.button1.Text = "Install";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 128);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 11;
			this.label3.Text = "FTP Server:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 160);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 12;
			this.label4.Text = "FTP Username:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 192);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 13;
			this.label5.Text = "FTP Password:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 224);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(104, 16);
			this.label6.TabIndex = 14;
			this.label6.Text = "Web Site Address:";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 256);
			this.label7.Name = "label7";
			this.label7.TabIndex = 15;
			this.label7.Text = "Database Name:";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 288);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 23);
			this.label8.TabIndex = 16;
			this.label8.Text = "Database Username:";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 320);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 23);
			this.label9.TabIndex = 17;
			this.label9.Text = "Database Password:";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 352);
			this.label10.Name = "label10";
			this.label10.TabIndex = 18;
			this.label10.Text = "Database Server:";
			// 
			// progressBar2
			// 
			this.progressBar2.Location = new System.Drawing.Point(8, 456);
			this.progressBar2.Name = "progressBar2";
			this.progressBar2.Size = new System.Drawing.Size(664, 23);
			this.progressBar2.TabIndex = 20;
			// 
			// entireInstallationProgress
			// 
			this.entireInstallationProgress.Location = new System.Drawing.Point(8, 432);
			this.entireInstallationProgress.Name = "entireInstallationProgress";
			this.entireInstallationProgress.Size = new System.Drawing.Size(144, 16);
			this.entireInstallationProgress.TabIndex = 22;
			this.entireInstallationProgress.Text = "Entire Installation Progress:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(384, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 23;
			this.label2.Text = "Store Name";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(384, 160);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(100, 16);
			this.label11.TabIndex = 24;
			this.label11.Text = "Store Owner";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(384, 192);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(100, 16);
			this.label12.TabIndex = 25;
			this.label12.Text = "Store Owner Email";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(384, 224);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(100, 16);
			this.label13.TabIndex = 26;
			this.label13.Text = "Store Country";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(384, 256);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(100, 16);
			this.label14.TabIndex = 27;
			this.label14.Text = "Store Zone";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(384, 288);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(100, 16);
			this.label15.TabIndex = 28;
			this.label15.Text = "Store Address";
			// 
			// storeNameInput
			// 
			this.storeNameInput.Location = new System.Drawing.Point(496, 128);
			this.storeNameInput.Name = "storeNameInput";
			this.storeNameInput.Size = new System.Drawing.Size(176, 20);
			this.storeNameInput.TabIndex = 29;
			this.storeNameInput.Text = "";
			// 
			// storeOwnerInput
			// 
			this.storeOwnerInput.Location = new System.Drawing.Point(496, 160);
			this.storeOwnerInput.Name = "storeOwnerInput";
			this.storeOwnerInput.Size = new System.Drawing.Size(176, 20);
			this.storeOwnerInput.TabIndex = 30;
			this.storeOwnerInput.Text = "";
			// 
			// storeOwnerEmailInput
			// 
			this.storeOwnerEmailInput.Location = new System.Drawing.Point(496, 192);
			this.storeOwnerEmailInput.Name = "storeOwnerEmailInput";
			this.storeOwnerEmailInput.Size = new System.Drawing.Size(176, 20);
			this.storeOwnerEmailInput.TabIndex = 31;
			this.storeOwnerEmailInput.Text = "";
			// 
			// storeAddressInput
			// 
			this.storeAddressInput.Location = new System.Drawing.Point(496, 288);
			this.storeAddressInput.Name = "storeAddressInput";
			this.storeAddressInput.Size = new System.Drawing.Size(176, 20);
			this.storeAddressInput.TabIndex = 32;
			this.storeAddressInput.Text = "";
			// 
			// storeCountryInput
			// 
			this.storeCountryInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.storeCountryInput.Items.AddRange(new object[] {
																   "United States",
																   "Afghanistan",
																   "Albania",
																   "Algeria",
																   "American Samoa",
																   "Andorra",
																   "Angola",
																   "Anguilla",
																   "Antarctica",
																   "Antigua and Barbuda",
																   "Argentina",
																   "Armenia",
																   "Aruba",
																   "Australia",
																   "Austria",
																   "Azerbaijan",
																   "Bahamas",
																   "Bahrain",
																   "Bangladesh",
																   "Barbados",
																   "Belarus",
																   "Belgium",
																   "Belize",
																   "Benin",
																   "Bermuda",
																   "Bhutan",
																   "Bolivia",
																   "Bosnia and Herzegowina",
																   "Botswana",
																   "Bouvet Island",
																   "Brazil",
																   "British Indian Ocean Territory",
																   "Brunei Darussalam",
																   "Bulgaria",
																   "Burkina Faso",
																   "Burundi",
																   "Cambodia",
																   "Cameroon",
																   "Canada",
																   "Cape Verde",
																   "Cayman Islands",
																   "Central African Republic",
																   "Chad",
																   "Chile",
																   "China",
																   "Christmas Island",
																   "Cocos (Keeling) Islands",
																   "Colombia",
																   "Comoros",
																   "Congo",
																   "Cook Islands",
																   "Costa Rica",
																   "Cote D\'Ivoire",
																   "Croatia",
																   "Cuba",
																   "Cyprus",
																   "Czech Republic",
																   "Denmark",
																   "Djibouti",
																   "Dominica",
																   "Dominican Republic",
																   "East Timor",
																   "Ecuador",
																   "Egypt",
																   "El Salvador",
																   "Equatorial Guinea",
																   "Eritrea",
																   "Estonia",
																   "Ethiopia",
																   "Falkland Islands (Malvinas)",
																   "Faroe Islands",
																   "Fiji",
																   "Finland",
																   "France",
																   "France, Metropolitan",
																   "French Guiana",
																   "French Polynesia",
																   "French Southern Territories",
																   "Gabon",
																   "Gambia",
																   "Georgia",
																   "Germany",
																   "Ghana",
																   "Gibraltar",
																   "Greece",
																   "Greenland",
																   "Grenada",
																   "Guadeloupe",
																   "Guam",
																   "Guatemala",
																   "Guinea",
																   "Guinea-bissau",
																   "Guyana",
																   "Haiti",
																   "Heard and Mc Donald Islands",
																   "Honduras",
																   "Hong Kong",
																   "Hungary",
																   "Iceland",
																   "India",
																   "Indonesia",
																   "Iran (Islamic Republic of)",
																   "Iraq",
																   "Ireland",
																   "Israel",
																   "Italy",
																   "Jamaica",
																   "Japan",
																   "Jordan",
																   "Kazakhstan",
																   "Kenya",
																   "Kiribati",
																   "Korea, Democratic People\'s Republic of",
																   "Korea, Republic of",
																   "Kuwait",
																   "Kyrgyzstan",
																   "Lao People\'s Democratic Republic",
																   "Latvia",
																   "Lebanon",
																   "Lesotho",
																   "Liberia",
																   "Libyan Arab Jamahiriya",
																   "Liechtenstein",
																   "Lithuania",
																   "Luxembourg",
																   "Macau",
																   "Macedonia, The Former Yugoslav Republic of",
																   "Madagascar",
																   "Malawi",
																   "Malaysia",
																   "Maldives",
																   "Mali",
																   "Malta",
																   "Marshall Islands",
																   "Martinique",
																   "Mauritania",
																   "Mauritius",
																   "Mayotte",
																   "Mexico",
																   "Micronesia, Federated States of",
																   "Moldova, Republic of",
																   "Monaco",
																   "Mongolia",
																   "Montserrat",
																   "Morocco",
																   "Mozambique",
																   "Myanmar",
																   "Namibia",
																   "Nauru",
																   "Nepal",
																   "Netherlands",
																   "Netherlands Antilles",
																   "New Caledonia",
																   "New Zealand",
																   "Nicaragua",
																   "Niger",
																   "Nigeria",
																   "Niue",
																   "Norfolk Island",
																   "Northern Mariana Islands",
																   "Norway",
																   "Oman",
																   "Pakistan",
																   "Palau",
																   "Panama",
																   "Papua New Guinea",
																   "Paraguay",
																   "Peru",
																   "Philippines",
																   "Pitcairn",
																   "Poland",
																   "Portugal",
																   "Puerto Rico",
																   "Qatar",
																   "Reunion",
																   "Romania",
																   "Russian Federation",
																   "Rwanda",
																   "Saint Kitts and Nevis",
																   "Saint Lucia",
																   "Saint Vincent and the Grenadines",
																   "Samoa",
																   "San Marino",
																   "Sao Tome and Principe",
																   "Saudi Arabia",
																   "Senegal",
																   "Seychelles",
																   "Sierra Leone",
																   "Singapore",
																   "Slovakia (Slovak Republic)",
																   "Slovenia",
																   "Solomon Islands",
																   "Somalia",
																   "South Africa",
																   "South Georgia and the South Sandwich Islands",
																   "Spain",
																   "Sri Lanka",
																   "St. Helena",
																   "St. Pierre and Miquelon",
																   "Sudan",
																   "Suriname",
																   "Svalbard and Jan Mayen Islands",
																   "Swaziland",
																   "Sweden",
																   "Switzerland",
																   "Syrian Arab Republic",
																   "Taiwan",
																   "Tajikistan",
																   "Tanzania, United Republic of",
																   "Thailand",
																   "Togo",
																   "Tokelau",
																   "Tonga",
																   "Trinidad and Tobago",
																   "Tunisia",
																   "Turkey",
																   "Turkmenistan",
																   "Turks and Caicos Islands",
																   "Tuvalu",
																   "Uganda",
																   "Ukraine",
																   "United Arab Emirates",
																   "United Kingdom",
																   "United States Minor Outlying Islands",
																   "Uruguay",
																   "Uzbekistan",
																   "Vanuatu",
																   "Vatican City State (Holy See)",
																   "Venezuela",
																   "Viet Nam",
																   "Virgin Islands (British)",
																   "Virgin Islands (U.S.)",
																   "Wallis and Futuna Islands",
																   "Western Sahara",
																   "Yemen",
																   "Yugoslavia",
																   "Zaire",
																   "Zambia",
																   "Zimbabwe"});
			this.storeCountryInput.Location = new System.Drawing.Point(496, 224);
			this.storeCountryInput.Name = "storeCountryInput";
			this.storeCountryInput.Size = new System.Drawing.Size(176, 21);
			this.storeCountryInput.TabIndex = 35;
			// 
			// storeZoneInput
			// 
			this.storeZoneInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.storeZoneInput.Items.AddRange(new object[] {
																"Alabama",
																"Alaska",
																"American Samoa",
																"Arizona",
																"Arkansas",
																"Armed Forces Africa",
																"Armed Forces Americas",
																"Armed Forces Canada",
																"Armed Forces Europe",
																"Armed Forces Middle East",
																"Armed Forces Pacific",
																"California",
																"Colorado",
																"Connecticut",
																"Delaware",
																"District of Columbia",
																"Federated States Of Micronesia",
																"Florida",
																"Georgia",
																"Guam",
																"Hawaii",
																"Idaho",
																"Illinois",
																"Indiana",
																"Iowa",
																"Kansas",
																"Kentucky",
																"Louisiana",
																"Maine",
																"Marshall Islands",
																"Maryland",
																"Massachusetts",
																"Michigan",
																"Minnesota",
																"Mississippi",
																"Missouri",
																"Montana",
																"Nebraska",
																"Nevada",
																"New Hampshire",
																"New Jersey",
																"New Mexico",
																"New York",
																"North Carolina",
																"North Dakota",
																"Northern Mariana Islands",
																"Ohio",
																"Oklahoma",
																"Oregon",
																"Palau",
																"Pennsylvania",
																"Puerto Rico",
																"Rhode Island",
																"South Carolina",
																"South Dakota",
																"Tennessee",
																"Texas",
																"Utah",
																"Vermont",
																"Virgin Islands",
																"Virginia",
																"Washington",
																"West Virginia",
																"Wisconsin",
																"Wyoming",
																"Alberta",
																"British Columbia",
																"Manitoba",
																"Newfoundland",
																"New Brunswick",
																"Nova Scotia",
																"Northwest Territories",
																"Nunavut",
																"Ontario",
																"Prince Edward Island",
																"Quebec",
																"Saskatchewan",
																"Yukon Territory",
																"Niedersachsen",
																"Baden-Württemberg",
																"Bayern",
																"Berlin",
																"Brandenburg",
																"Bremen",
																"Hamburg",
																"Hessen",
																"Mecklenburg-Vorpommern",
																"Nordrhein-Westfalen",
																"Rheinland-Pfalz",
																"Saarland",
																"Sachsen",
																"Sachsen-Anhalt",
																"Schleswig-Holstein",
																"Thüringen",
																"Wien",
																"Niederösterreich",
																"Oberösterreich",
																"Salzburg",
																"Kärnten",
																"Steiermark",
																"Tirol",
																"Burgenland",
																"Voralberg",
																"Aargau",
																"Appenzell Innerrhoden",
																"Appenzell Ausserrhoden",
																"Bern",
																"Basel-Landschaft",
																"Basel-Stadt",
																"Freiburg",
																"Genf",
																"Glarus",
																"Graubünden",
																"Jura",
																"Luzern",
																"Neuenburg",
																"Nidwalden",
																"Obwalden",
																"St. Gallen",
																"Schaffhausen",
																"Solothurn",
																"Schwyz",
																"Thurgau",
																"Tessin",
																"Uri",
																"Waadt",
																"Wallis",
																"Zug",
																"Zürich",
																"A Coruña",
																"Alava",
																"Albacete",
																"Alicante",
																"Almeria",
																"Asturias",
																"Avila",
																"Badajoz",
																"Baleares",
																"Barcelona",
																"Burgos",
																"Caceres",
																"Cadiz",
																"Cantabria",
																"Castellon",
																"Ceuta",
																"Ciudad Real",
																"Cordoba",
																"Cuenca",
																"Girona",
																"Granada",
																"Guadalajara",
																"Guipuzcoa",
																"Huelva",
																"Huesca",
																"Jaen",
																"La Rioja",
																"Las Palmas",
																"Leon",
																"Lleida",
																"Lugo",
																"Madrid",
																"Malaga",
																"Melilla",
																"Murcia",
																"Navarra",
																"Ourense",
																"Palencia",
																"Pontevedra",
																"Salamanca",
																"Santa Cruz de Tenerife",
																"Segovia",
																"Sevilla",
																"Soria",
																"Tarragona",
																"Teruel",
																"Toledo",
																"Valencia",
																"Valladolid",
																"Vizcaya",
																"Zamora",
																"Zaragoza"});
			this.storeZoneInput.Location = new System.Drawing.Point(496, 256);
			this.storeZoneInput.Name = "storeZoneInput";
			this.storeZoneInput.Size = new System.Drawing.Size(176, 21);
			this.storeZoneInput.TabIndex = 36;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(680, 477);
			this.Controls.Add(this.storeZoneInput);
			this.Controls.Add(this.storeCountryInput);
			this.Controls.Add(this.storeAddressInput);
			this.Controls.Add(this.storeOwnerEmailInput);
			this.Controls.Add(this.storeOwnerInput);
			this.Controls.Add(this.storeNameInput);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.label13);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.entireInstallationProgress);
			this.Controls.Add(this.progressBar2);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.databaseServerInput);
			this.Controls.Add(this.databasePasswordInput);
			this.Controls.Add(this.databaseUsernameInput);
			this.Controls.Add(this.databaseNameInput);
			this.Controls.Add(this.webSiteAddressInput);
			this.Controls.Add(this.FTPPasswordInput);
			this.Controls.Add(this.FTPUsernameInput);
			this.Controls.Add(this.FTPServerInput);
			this.Name = "Form1";
			this.Text = "Ecommerce Shopping Cart Software Windows Installer For Unix";
			((System.ComponentModel.ISupportInitialize)(this.list)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Windows Forms requires a single-threaded apartment on the UI thread; the install thread
		/// started later is an ordinary worker and reaches controls through Invoke.
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			// Runs the message loop until the form closes, passing the command-line arguments to
			// the constructor.
			Application.Run(new Form1(args));
		}


		//==============================
		// button handlers:
		//==============================

		private void button1_Click(object sender, System.EventArgs e)
		{
			// one installation at a time: a click while one runs is ignored
			if(installProcess != null && installProcess.IsAlive)
				return;

			// change label
			infoLabel.Text = "Please fill in the following fields and click install to install Ecommerce Shopping Cart Software to your remote unix or linux web server (may work with Windows(R) servers - not tested).  If you don\'t know any of this information, your web host can give it to you.  " +
				"You\'ll need to create the database and database user before running this program.  Your web host can help with this as well.  You need 10 Megabytes free on your web server to install this program.  Installation takes about 30 minutes on a DSL line, and about 2 hours on a dial up line.  To visit your online store and online store administration, use the \"Start Menu->Ecommerce Shopping Cart Software\" shortcuts.  Your admin username and password are the same as the database username and password you enter here.";

			// initialize threaded installation process:
			installProcess = new Thread(new ThreadStart(doWork));


			// initialize progress bar:
			progressBar2.Visible = true;
			// Minimum 1 with Value 1 shows an empty bar at the start of each run, including a
			// repeat run after one that finished full.
			progressBar2.Minimum = 1;
			// Budget of 3350 steps. The fixed increments in this file add up to 900 (950 with a
			// secure root), and the rest is left for transferDirectory. ProgressBar.PerformStep
			// stops at Maximum, so overshooting only holds the bar full.
			progressBar2.Maximum = 100 * 33 + 50;
			progressBar2.Step = 1;
			progressBar2.Value = 1;

			// start only once the progress bar is set up
			installProcess.Start();
		}

		/// <summary>
		/// Whole install sequence, run on the worker thread; order matters because later steps
		/// depend on earlier ones: files must be on the server before the PHP scripts can answer,
		/// and configure files are set to 777 before writing and 444 after.
		/// </summary>
		private void doWork()
		{
			// One try surrounds the entire run, so an exception from any helper ends it in the
			// catch below. This includes the secure-root calls, which have no local catch.
			try 
			{
				// the form is read and marked on the window's own thread
				if((bool)this.Invoke(new Func<bool>(this.validateInput)) == true)
				{
					//==================
					// get all form input:
					//==================
					this.incrementProgressBar(50);


					// Runs only after validateInput returned true, so every checked box is
					// non-empty here; the database password may still be empty because it is not
					// checked.
					this.getInput();
					this.incrementProgressBar(50);

					// Must come before any URL is built from webSiteAddress, so the trailing slash
					// is gone before the probes and posts.
					this.cleanInput();


					//==================
					// get classes ready:
					//==================
					
					this.incrementProgressBar(50);


					// The handler must exist before the wrappers are built, because both receive
					// it in their constructors and record into it.
					errors = new errorHandler();
					http = new httpWrapper(errors);
					// Used only for the one unzip below.
					compression c = new compression();
					


					//==================
					// set up local installation directory:
					//==================


					// unzip everything to the proper directory

					// instance of FTPWrapper does not depend on localized files, so 
					// we can initialize after unzipping
					string escsDirectory = this.getESCSDirectory();
					// Removes any existing folder at escsDirectory, with all its contents, before
					// the zip is extracted and later uploaded from there.
					if(System.IO.Directory.Exists(escsDirectory) == true)
					{
						// directory already exists, so delete it
						System.IO.Directory.Delete(escsDirectory, true);
					}
					// The zip is looked up in the current directory, whereas escsDirectory may sit
					// under the directory passed on the command line.
					c.unzipFile(System.Environment.CurrentDirectory + "\\ecommerce_shopping_cart_software_0_8_0.zip");



					//==================
					// transfer files to web host:
					//==================
					
					this.ftp = new FTPWrapper(this.FTPServer, this.FTPUsername, this.FTPPassword, "21", errors, http);

					// print out any errors from last section:
					if(this.errors.doErrorsExist() == true)
						MessageBox.Show(this.errors.readError());

					// here, we detect the remote server's relative document root
					// so that we know where to upload our files
					relativeDocumentRoot = ftp.findRelativeDocumentRoot(webSiteAddress, escsDirectory, false);

					// Fixed 150 steps for the root probing, whatever number of directories the
					// wrapper actually tried.
					incrementProgressBar(50 * 3); // (enough time for 3 dirs to be tested)

					// Problems from the probe are only shown here; the run continues with whatever
					// relativeDocumentRoot was returned.
					if(this.errors.doErrorsExist() == true)
					{
						MessageBox.Show(errors.readError());
					}

					// find the relative document root, if any, of the secure web site
					this.secureRelativeDocumentRoot = this.findSecureRelativeDocumentRoot();

					// These 50 steps cover the https probe. Next, when a distinct secure root was
					// found, the maximum grows by 23 x 50 x 2 = 2300 (3350 becomes 5650) to make
					// room for the second upload. The change goes through Invoke because the bar
					// belongs to the UI thread.
					incrementProgressBar(50);

					// if there is a secure relative document root, it will take some time to upload:
					if(secureRelativeDocumentRoot != relativeDocumentRoot
						&& this.secureRelativeDocumentRoot != String.Empty
						&& this.secureRelativeDocumentRoot != null)
						progressBar2.Invoke(new MethodInvoker(delegate { progressBar2.Maximum += (23 * 50) * 2; }));

					//==================
					// transfer all files:
					//==================

					
					// go through and create all directories first:
					ftp.findRelativeDocumentRoot(webSiteAddress, escsDirectory, true);
					// The call just above passes true and discards its result, so
					// relativeDocumentRoot keeps the value from the first probe; any error it
					// recorded is shown and the run goes on.
					if(this.errors.doErrorsExist() == true)
					{
						MessageBox.Show(errors.readError());
					}
					// Another fixed 150 steps, matching the first probe.
					incrementProgressBar(50 * 3);
					


					// Uploads the extracted tree under relativeDocumentRoot and advances
					// progressBar2 itself. Unlike the steps before it, a recorded error here stops
					// the run.
					ftp.transferDirectory(escsDirectory, relativeDocumentRoot, progressBar2);
					// a file that did not upload stops the installation
					if(this.errors.doErrorsExist() == true)
					{
						// Throwing sends control to the outer catch, which disconnects and shows
						// the text; the database test and everything after it are skipped.
						throw new Exception(errors.readError());
					}

					//==================
					// create database:
					//==================
					this.testDatabase();











					//==================
					// transfer the secure versions of
					// all the configure.php files:
					//==================

					// TRANSFER THE SECURE CONFIGURES
					if(this.secureRelativeDocumentRoot != this.relativeDocumentRoot
						&& this.secureRelativeDocumentRoot != String.Empty
						&& this.secureRelativeDocumentRoot != null)
					{
						// Second upload of the same local tree, this time under the secure root;
						// the guard is the same three-part test used by every secure step.
						ftp.transferDirectory(escsDirectory, this.secureRelativeDocumentRoot, progressBar2);
					}
					// Errors from the secure upload also stop the run; with no secure root this
					// only sees errors left unread by the previous step.
					if(this.errors.doErrorsExist() == true)
					{
						throw new Exception(errors.readError());
					}



					// now write the configures and import the database schema:
					//==================
					// fill in configure.php:
					//==================
					writeConfiguresAndImportData();




					// write basic store information to the newly created database:
					//==================
					// write store settings:
					//==================
					this.writeStoreSettings();






					// delete the installer directory.
					try
					{
						// Deletion is first tried with "/" + relativeDocumentRoot; any exception
						// falls back to an empty path.
						this.ftp.recurseDirDelete("/" + relativeDocumentRoot);
					}
					catch
					{
						// try the non-document-root version
						try
						{
							// Fallback with an empty path, for servers where the root-prefixed
							// path fails.
							this.ftp.recurseDirDelete("");
						}
						catch(Exception ex)
						{
							// A second failure is only reported; the run continues with the chmod
							// steps.
							System.Windows.Forms.MessageBox.Show("deleting install directory second attempt failed: " + ex.ToString());
						}
					}

					// delete from secure relative document root:
					if(this.secureRelativeDocumentRoot != this.relativeDocumentRoot
						&& this.secureRelativeDocumentRoot != String.Empty
						&& this.secureRelativeDocumentRoot != null)
					{
						// No fallback and no local catch for the secure copy: an exception here
						// ends the run through the outer catch.
						this.ftp.recurseDirDelete("/" + this.secureRelativeDocumentRoot);
					}

					// Shows errors the wrapper recorded without throwing during both deletions.
					if(this.errors.doErrorsExist() == true)
					{
						MessageBox.Show(errors.readError());
					}
			
					//==================
					// chmod configures to 444:
					//==================

					this.incrementProgressBar(50);

					// Runs after writeConfiguresAndImportData and writeStoreSettings. The
					// configure files were set to 777 before the write script ran, and this sets
					// them to 444.
					this.chmodConfigures();







					// chmod images to 777
					this.chmodImagesDirectory();






					
					


					
					//==================
					// delete extraneous files:
					//==================
					this.deleteInstallerFiles();

					// Reports errors recorded while deleting the instruction and GPL files.
					if(this.errors.doErrorsExist() == true)
					{
						MessageBox.Show(errors.readError());
					}

					
					// Final fixed increment before disconnecting; the bar is then set to Maximum
					// once the shortcuts are written.
					this.incrementProgressBar(50);

					// The connection is closed before the local shortcut step, which needs no
					// network.
					this.ftp.disconnect();

					// print all error messages:
					if(this.errors.doErrorsExist() == true)
					{
						MessageBox.Show(errors.readError());
					}


					//==================
					// create menu shortcuts
					// (check to make sure they don't exist first)
					//==================
					this.createWindowsShortcuts();
				


					//==================
					// complete:
					//==================
					progressBar2.Invoke(new MethodInvoker(delegate { progressBar2.Value = progressBar2.Maximum; }));
					// Runs on the worker thread, which stays blocked until the box is dismissed;
					// the URLs repeat the paths used by the shortcuts.
					MessageBox.Show("Installation Successful!  Visit " + this.webSiteAddress + "/ecommerce_shopping_cart_software/admin/index.php to administrate your online store and visit " + this.webSiteAddress + "/ecommerce_shopping_cart_software/index.php to see your online store's catalog.  These links are available in your start menu as well.  Use your database username and database password to login to the admin.");
				}
			}
			catch (Exception ex)
			{
				// whatever step failed, the FTP connection is closed
				if(this.ftp != null)
					this.ftp.disconnect();
				// Shows the full exception text, including stack, and the bar stays wherever the
				// failing step left it.
				MessageBox.Show(ex.ToString());
			}








		}



		/// <summary>
		/// Called through Invoke from doWork, so it runs on the UI thread. It checks the fields in
		/// screen order and stops at the first one missing, putting a red hint in infoLabel. A
		/// false result makes doWork return without any further step, leaving the bar at its
		/// starting value.
		/// </summary>
		private bool validateInput()
		{
			if(this.FTPServerInput.Text == String.Empty || this.FTPServerInput.Text == null)
			{
				infoLabel.Text = "Please enter your FTP Server Address.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			if(this.FTPUsernameInput.Text == String.Empty || this.FTPUsernameInput.Text == null)
			{
				infoLabel.Text = "Please enter your FTP Username.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			if(this.FTPPasswordInput.Text == String.Empty || this.FTPPasswordInput.Text == null)
			{
				infoLabel.Text = "Please enter your FTP Password.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			if(this.webSiteAddressInput.Text == String.Empty || this.webSiteAddressInput.Text == null)
			{
				infoLabel.Text = "Please enter your web site address.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			if(this.databaseNameInput.Text == String.Empty || this.databaseNameInput.Text == null)
			{
				infoLabel.Text = "Please enter the database name you wish to use for storing Ecommerce Shopping Cart Software data.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			if(this.databaseUsernameInput.Text == String.Empty || this.databaseUsernameInput.Text == null)
			{
				infoLabel.Text = "Please enter your database username.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			// Database server defaults to "localhost"; a port can be appended after a colon, as
			// the error text in testDatabase describes.
			if(this.databaseServerInput.Text == String.Empty || this.databaseServerInput.Text == null)
			{
				infoLabel.Text = "Please enter your database server.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			if(this.storeNameInput.Text == String.Empty || this.storeNameInput.Text == null)
			{
				infoLabel.Text = "Please enter your store name.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			if(this.storeOwnerInput.Text == String.Empty || this.storeOwnerInput.Text == null)
			{
				infoLabel.Text = "Please enter your store owner's name.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			if(this.storeOwnerEmailInput.Text == String.Empty || this.storeOwnerEmailInput.Text == null)
			{
				infoLabel.Text = "Please enter your store owner's email address.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			// With DropDownList style the user cannot type, so a null SelectedItem means no
			// country was picked yet.
			if(this.storeCountryInput.SelectedItem == null)
			{
				infoLabel.Text = "Please choose your store country.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			// Zone is required, picked from one fixed list regardless of the chosen country.
			if(this.storeZoneInput.SelectedItem == null)
			{
				infoLabel.Text = "Please choose your store zone.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			if(this.storeAddressInput.Text == String.Empty || this.storeAddressInput.Text == null)
			{
				infoLabel.Text = "Please enter your store's address.";
				infoLabel.ForeColor = Color.Red;
				return false;
			}

			// All checked fields are present; the database password is the only text box not
			// checked.
			return true;
		}


		/// <summary>
		/// Copies the control values into fields on the calling thread, the worker in doWork; these
		/// copies feed cleanInput, the probes and the database posts.
		/// </summary>
		private void getInput()
		{
			this.FTPServer = this.FTPServerInput.Text;
			this.FTPUsername = this.FTPUsernameInput.Text;
			this.FTPPassword = this.FTPPasswordInput.Text;
			this.webSiteAddress = this.webSiteAddressInput.Text;
			this.databaseName = this.databaseNameInput.Text;
			this.databaseUsername = this.databaseUsernameInput.Text;
			this.databasePassword = this.databasePasswordInput.Text;
			this.databaseServer = this.databaseServerInput.Text;

			this.storeName = this.storeNameInput.Text;
			this.storeOwner = this.storeOwnerInput.Text;
			this.storeOwnerEmail = this.storeOwnerEmailInput.Text;
			// The same email box feeds both emailFrom and storeOwnerEmail.
			this.emailFrom = this.storeOwnerEmailInput.Text;
			this.storeCountry = Convert.ToString(this.storeCountryInput.SelectedValue);
			this.storeZone = Convert.ToString(this.storeZoneInput.SelectedValue);
			this.storeNameAddress = this.storeAddressInput.Text;
		}


		/// <summary>
		/// Removes at most one trailing slash: an address ending in "/" loses it, while one ending
		/// in "//" keeps a single slash.
		/// </summary>
		private void cleanInput()
		{
			// make sure document root doesn't end in / and if it does, take it off
			if(this.webSiteAddress.EndsWith("/") == true)
				this.webSiteAddress = this.webSiteAddress.Remove(this.webSiteAddress.Length - 1, 1);
		}


		/// <summary>
		/// Performs j single steps, each a separate blocking Invoke of PerformStep on the UI
		/// thread; with Step 1, a call with 150 adds 150 to Value, capped at Maximum.
		/// </summary>
		private void incrementProgressBar(int j)
		{
			for(int i = 0; i < j; i++)
				progressBar2.Invoke(new MethodInvoker(progressBar2.PerformStep));
		}


		/// <summary>
		/// Returns the local folder that holds the extracted package. For example, an argument of
		/// "C:\Apps\Shop" in quotes gives C:\Apps\Shop\ecommerce_shopping_cart_software; with no
		/// argument, the current directory is the base.
		/// </summary>
		private string getESCSDirectory()
		{
			// This local hides the field of the same name; "this.targetDirectory" below is the
			// command-line value.
			string targetDirectory = null;

			if(this.targetDirectory != null)
			{
				// Every double quote is removed, not only the outer ones.
				targetDirectory = this.targetDirectory.Replace("\"", "");
			}
			else
			{
				targetDirectory = System.Environment.CurrentDirectory;
			}

			// Joined with a backslash and no check for one already ending the base, so a base
			// ending in "\" yields a doubled separator.
			return targetDirectory + "\\ecommerce_shopping_cart_software";
		}


		/// <summary>
		/// Writes four Internet shortcut (.url) files, two in an all-users Start Menu folder and
		/// two on the all-users desktop, pointing at admin/index.php and index.php under
		/// webSiteAddress. A file that already exists is left as is, so a rerun with a different
		/// address keeps the old target.
		/// </summary>
		private void createWindowsShortcuts()
		{
			// start menu links:
			if(System.IO.Directory.Exists("c:\\documents and settings\\all users\\start menu\\programs\\Ecommerce Shopping Cart Software") == false)
				System.IO.Directory.CreateDirectory("c:\\documents and settings\\all users\\start menu\\programs\\Ecommerce Shopping Cart Software");

			// The Start Menu folder was created just above if it was missing; the desktop folder
			// is assumed to exist.
			if(System.IO.File.Exists("c:\\documents and settings\\all users\\start menu\\programs\\Ecommerce Shopping Cart Software\\Ecommerce Shopping Cart Software Admin.url") == false)
			{
				System.IO.StreamWriter tw = new System.IO.StreamWriter("c:\\documents and settings\\all users\\start menu\\programs\\Ecommerce Shopping Cart Software\\Ecommerce Shopping Cart Software Admin.url");
				// Same INI-style content for each shortcut: a [DEFAULT] BASEURL and an
				// [InternetShortcut] URL with one target, lines separated by "\n".
				tw.Write("[DEFAULT]\nBASEURL=" + this.webSiteAddress + "/ecommerce_shopping_cart_software/admin/index.php\n[InternetShortcut]\nURL=" + this.webSiteAddress + "/ecommerce_shopping_cart_software/admin/index.php\nModified=3028D9E8D684C40138");
				tw.Close();
			}

			if(System.IO.File.Exists("c:\\documents and settings\\all users\\start menu\\programs\\Ecommerce Shopping Cart Software\\Ecommerce Shopping Cart Software Catalog.url") == false)
			{
				System.IO.StreamWriter tw = new System.IO.StreamWriter("c:\\documents and settings\\all users\\start menu\\programs\\Ecommerce Shopping Cart Software\\Ecommerce Shopping Cart Software Catalog.url");
				tw.Write("[DEFAULT]\nBASEURL=" + this.webSiteAddress + "/ecommerce_shopping_cart_software/index.php\n[InternetShortcut]\nURL=" + this.webSiteAddress + "/ecommerce_shopping_cart_software/index.php\nModified=3028D9E8D684C40138");
				tw.Close();
			}

			// desktop links:
			if(System.IO.File.Exists("c:\\documents and settings\\all users\\desktop\\Ecommerce Shopping Cart Software Admin.url") == false)
			{
				// Desktop copy of the admin shortcut, written only if no file of that name exists.
				System.IO.StreamWriter tw = new System.IO.StreamWriter("c:\\documents and settings\\all users\\desktop\\Ecommerce Shopping Cart Software Admin.url");
				tw.Write("[DEFAULT]\nBASEURL=" + this.webSiteAddress + "/ecommerce_shopping_cart_software/admin/index.php\n[InternetShortcut]\nURL=" + this.webSiteAddress + "/ecommerce_shopping_cart_software/admin/index.php\nModified=3028D9E8D684C40138");
				tw.Close();
			}

			if(System.IO.File.Exists("c:\\documents and settings\\all users\\desktop\\Ecommerce Shopping Cart Software Catalog.url") == false)
			{
				System.IO.StreamWriter tw = new System.IO.StreamWriter("c:\\documents and settings\\all users\\desktop\\Ecommerce Shopping Cart Software Catalog.url");
				tw.Write("[DEFAULT]\nBASEURL=" + this.webSiteAddress + "/ecommerce_shopping_cart_software/index.php\n[InternetShortcut]\nURL=" + this.webSiteAddress + "/ecommerce_shopping_cart_software/index.php\nModified=3028D9E8D684C40138");
				tw.Close();
			}
		}




		/// <summary>
		/// Deletes installation_instructions.txt and GPL.txt from the uploaded tree. Each file is
		/// tried first with the root-prefixed path and, if that throws, without the prefix. The
		/// secure copies have no fallback, so an exception from them propagates to doWork's catch.
		/// </summary>
		private void deleteInstallerFiles()
		{
			

			//==================
			// delete the installation instructions from the web host:
			//==================

			try
			{
				// Primary path: "/" + relativeDocumentRoot + the file path inside the package.
				this.ftp.deleteFile("/" + this.relativeDocumentRoot + "/ecommerce_shopping_cart_software/installation_instructions.txt");
			}
			catch
			{
				// try without document root prefix
				try
				{
					// Fallback for servers where the package sits directly under the FTP login
					// directory.
					this.ftp.deleteFile("/ecommerce_shopping_cart_software/installation_instructions.txt");
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("Error deleting installation instructions on second attempt: " + ex.ToString());
				}
			}
			// if we deleted script it on the current production server, 
			// we don't need to hear about errors deleting it on the secure server'
			// (which won't exist.)

			if(this.relativeDocumentRoot != this.secureRelativeDocumentRoot
				&& this.secureRelativeDocumentRoot != String.Empty
				&& this.secureRelativeDocumentRoot != null)
			{
				// Secure copy, attempted only when a distinct secure root was detected.
				this.ftp.deleteFile("/" + this.secureRelativeDocumentRoot + "/ecommerce_shopping_cart_software/installation_instructions.txt");
			}

			if(errors.doErrorsExist() == true)
			{
				MessageBox.Show(errors.readError());
			}

			
			// 50 steps after the first file; the GPL deletion adds none of its own.
			incrementProgressBar(50);
			


			try
			{
				// Same two-attempt pattern as the instructions file.
				this.ftp.deleteFile("/" + this.relativeDocumentRoot + "/ecommerce_shopping_cart_software/GPL.txt");
			}
			catch
			{
				// try without document root prefix
				try
				{
					this.ftp.deleteFile("/ecommerce_shopping_cart_software/GPL.txt");
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("Error deleting GPL.txt on second attempt: " + ex.ToString());
				}
			}

			// if we deleted script it on the current production server, 
			// we don't need to hear about errors deleting it on the secure server'
			// (which won't exist.)

			if(this.relativeDocumentRoot != this.secureRelativeDocumentRoot
				&& this.secureRelativeDocumentRoot != String.Empty
				&& this.secureRelativeDocumentRoot != null)
			{
				this.ftp.deleteFile("/" + this.secureRelativeDocumentRoot + "/ecommerce_shopping_cart_software/GPL.txt");
			}
		}



		private string findSecureRelativeDocumentRoot()
		{
			// Stays null unless the request and read succeed, which is how callers tell that no
			// https site answered.
			string relativePath = null;

			try
			{
				// this will get the name of the directory that corresponds
				// to the https:// version of our installation
				// or will generate an error if there is no secure version

				string callTarget = 
					this.webSiteAddress.Replace("http://", "https://")
					+ "/find_document_root.php";

				// An https URL gives an HTTP request; the GET is sent when GetResponse is called
				// below.
				System.Net.WebRequest req = System.Net.WebRequest.Create(callTarget); 
				req.Method="GET";

				// GetResponse throws WebException for error status codes and connection failures,
				// which the outer empty catch turns into a null result.
				System.IO.StreamReader reader = new System.IO.StreamReader(req.GetResponse().GetResponseStream());
				try
				{
					relativePath = reader.ReadToEnd(); 
				}
				finally
				{
					// Closing the reader also closes the underlying response stream.
					reader.Close(); // close the datastream (and the response), also on a failed read
				}

				
				// split off everything past the %%%.  What is left is our document root
				System.Text.RegularExpressions.Regex rxTest = new System.Text.RegularExpressions.Regex("%%%(.*)%%%", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);
				// The pattern is greedy and "." excludes newlines, so both markers must be on one
				// line; "%%%a%%%b%%%" matches as a whole and becomes "ab" after the replace.
				System.Text.RegularExpressions.Match testMatch;

				// An unsuccessful Match has Value "", so a reply without markers yields an empty
				// string rather than null.
				testMatch = rxTest.Match(relativePath);

				// Removes every %%% occurrence, leaving only the text between the markers.
				relativePath = testMatch.Value.Replace("%%%", "");
			}
			catch{}
			// Either null, empty, or the marked text; each secure-step guard checks all three
			// cases.
			return relativePath;
		}

		
		// The database details (also the admin login) are posted in the request body, encoded,
		// so that they stay out of addresses and server logs.
		private NameValueCollection getDatabaseSettings()
		{
			// A new collection each call, so writeStoreSettings can add its store keys without
			// those keys reaching the other posts.
			NameValueCollection settings = new NameValueCollection();
			settings.Add("db_server", this.databaseServer);
			settings.Add("db_username", this.databaseUsername);
			settings.Add("db_password", this.databasePassword);
			settings.Add("db_database", this.databaseName);
			return settings;
		}


		/// <summary>
		/// Posts the database settings to test_database.php, which only works once the package is
		/// uploaded. The reply counts as success only if it contains "successful" (case-sensitive)
		/// anywhere. Otherwise this throws, ending the run with files on the server but no
		/// configure file written.
		/// </summary>
		private void testDatabase()
		{
			// actually, this function will test the database and create it if needed
			string dbActive = this.http.postRequest(
				this.webSiteAddress
				+ "/ecommerce_shopping_cart_software/install/test_database.php",
				this.getDatabaseSettings());

			// Transport errors are only shown here; the text check below decides whether the run
			// continues.
			if(errors.doErrorsExist() == true)
			{
				MessageBox.Show(errors.readError());
			}

			// Plain substring search for the word; Multiline changes nothing because the pattern
			// has no ^ or $.
			System.Text.RegularExpressions.Regex rxTest = new System.Text.RegularExpressions.Regex("successful", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);

			// The exception message becomes the message box text in doWork's catch, so it carries
			// all the guidance the user sees.
			if(rxTest.IsMatch(dbActive) == false)
				throw new Exception("Database connection error.  Possibly database does not exist, or  possibly your database username, database password or database server were entered wrong.  \n\nIf you need a specific port to use for your database, you can append the port number following a colon following your database server address, like this: localhost:8031\n\nCould not automatically create database. You will need to create a database called 'ecommerce_shopping_cart_software' or another name you choose.  Your web host will help you with this.  Make sure to write down the database name, username and password that you use to create the database and use them later in this form.");

			// 50 steps once the database test has passed.
			incrementProgressBar(50);
		}




		/// <summary>
		/// Sets both configure.php files to 777, posts to write_configures_and_import_data.php, and
		/// requires "successful" in the reply. When a distinct secure root exists, it repeats this
		/// for the secure copies through the https address and the _ssl script. A failed reply
		/// throws and ends the run.
		/// </summary>
		private void writeConfiguresAndImportData()
		{
			// chmod 777 the configures:
			try
			{
				// Root-prefixed path first; any exception falls back to the unprefixed path, and a
				// second failure is only reported before the write post goes ahead.
				this.ftp.chmod("/" + this.relativeDocumentRoot + "/ecommerce_shopping_cart_software/includes/configure.php", "777");
			}
			catch
			{
				try
				{
					// Fallback without the document-root prefix, mirroring the delete helpers.
					this.ftp.chmod("/ecommerce_shopping_cart_software/includes/configure.php", "777");
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("second attempt to chmod configure.php failed: " + ex.ToString());
				}
			}
			// Errors recorded by the wrapper without an exception are shown here and do not stop
			// the step.
			if(errors.doErrorsExist() == true)
			{
				MessageBox.Show(errors.readError());
			}

			try
			{
				this.ftp.chmod("/" + this.relativeDocumentRoot + "/ecommerce_shopping_cart_software/admin/includes/configure.php", "777");
			}
			catch
			{
				try
				{
					this.ftp.chmod("/ecommerce_shopping_cart_software/admin/includes/configure.php", "777");
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("second attempt to chmod admin/configure.php failed: " + ex.ToString());
				}
			}
			if(errors.doErrorsExist() == true)
			{
				MessageBox.Show(errors.readError());
			}

			// get result of writing configure files:
			string writeConfiguresResult = this.http.postRequest(this.webSiteAddress
				+ "/ecommerce_shopping_cart_software/install/write_configures_and_import_data.php",
				this.getDatabaseSettings());

			if(errors.doErrorsExist() == true)
			{
				MessageBox.Show(errors.readError());
			}

			// Line breaks are removed before the check, and the same flattened text is appended to
			// the exception message on failure.
			writeConfiguresResult = writeConfiguresResult.Replace("\n", "");
			writeConfiguresResult = writeConfiguresResult.Replace("\r", "");

			// This one pattern object is reused for the secure reply below.
			System.Text.RegularExpressions.Regex rxTest1 = new System.Text.RegularExpressions.Regex("successful", System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);

			// Failure here leaves the configure files at 777, because chmodConfigures is never
			// reached.
			if(rxTest1.IsMatch(writeConfiguresResult) == false)
				throw new Exception("Error writing configuration settings or importing database schema.  More information may be available in the following text:" + writeConfiguresResult);

			// 50 steps for the plain site; the secure branch adds another 50, which is covered by
			// the raised maximum.
			this.incrementProgressBar(50);



			// write the secure versions:
			if(secureRelativeDocumentRoot != this.relativeDocumentRoot
				&& this.secureRelativeDocumentRoot != String.Empty
				&& this.secureRelativeDocumentRoot != null)
			{
				// chmod 777 the configures:
				this.ftp.chmod("/" + this.secureRelativeDocumentRoot + "/ecommerce_shopping_cart_software/includes/configure.php", "777");
				if(errors.doErrorsExist() == true)
				{
					MessageBox.Show(errors.readError());
				}
				// The secure chmods have no try/catch, so an exception propagates straight to
				// doWork's catch.
				this.ftp.chmod("/" + this.secureRelativeDocumentRoot + "/ecommerce_shopping_cart_software/admin/includes/configure.php", "777");
				if(errors.doErrorsExist() == true)
				{
					MessageBox.Show(errors.readError());
				}
				
				// get result of writing configure files:
				string writeConfiguresResult1 = this.http.postRequest(this.webSiteAddress.Replace("http://", "https://")
					+ "/ecommerce_shopping_cart_software/install/write_configures_and_import_data_ssl.php",
					this.getDatabaseSettings());

				if(errors.doErrorsExist() == true)
				{
					MessageBox.Show(errors.readError());
				}

				writeConfiguresResult1 = writeConfiguresResult1.Replace("\n", "");
				writeConfiguresResult1 = writeConfiguresResult1.Replace("\r", "");

				// Same success test as for the plain site, applied to the flattened _ssl reply.
				if(rxTest1.IsMatch(writeConfiguresResult1) == false)
					throw new Exception("Error writing configuration settings or importing database schema.  More information may be available in the following text:" + writeConfiguresResult1);

				// Second 50-step increment, reached only when a secure root exists.
				this.incrementProgressBar(50);
			}
		}



		/// <summary>
		/// Starts from the database settings and adds store fields, converting country and zone
		/// names to numeric ID strings. The reply text is ignored; only errors recorded by
		/// httpWrapper are shown.
		/// </summary>
		private void writeStoreSettings()
		{
			// The database credentials travel with the store data, so the script receives them in
			// the same POST body.
			NameValueCollection settings = this.getDatabaseSettings();
			settings.Add("store_name", this.storeNameInput.Text);
			settings.Add("store_owner", this.storeOwnerInput.Text);
			settings.Add("store_owner_email", this.storeOwnerEmailInput.Text);
			settings.Add("email_from", this.storeOwnerEmailInput.Text);
			// For a DropDownList combo, Text is the selected item, so "Canada" is sent as "38"; a
			// name with no match is sent as null.
			settings.Add("store_country", this.getCountry(this.storeCountryInput.Text));
			// Zone is converted independently of the country; "Ontario", for example, is sent as
			// "74".
			settings.Add("store_zone", this.getZone(this.storeZoneInput.Text));
			settings.Add("store_name_address", this.storeAddressInput.Text);
			// The return value is not examined, unlike the database test and configure write.
			this.http.postRequest(this.webSiteAddress
				+ "/ecommerce_shopping_cart_software/install/store_settings.php", settings);

			if(errors.doErrorsExist() == true)
			{
				MessageBox.Show(errors.readError());
			}

			this.incrementProgressBar(50);
		}


		/// <summary>
		/// Sets both configure.php files to 444, each with the root-prefixed path first and the
		/// unprefixed path as fallback. The secure copies get one attempt each, with exceptions
		/// shown rather than thrown, so this method does not end the run.
		/// </summary>
		private void chmodConfigures()
		{
			try
			{
				// Mode 444 is read-only for all users, set after the write script has filled the
				// file.
				this.ftp.chmod("/" + this.relativeDocumentRoot + "/ecommerce_shopping_cart_software/includes/configure.php", "444");
			}
			catch
			{
				try
				{
					this.ftp.chmod("/ecommerce_shopping_cart_software/includes/configure.php", "444");
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("second attempt to chmod configure to 444 failed: " + ex.ToString());
				}
			}



			try
			{
				this.ftp.chmod("/" + this.relativeDocumentRoot + "/ecommerce_shopping_cart_software/admin/includes/configure.php", "444");
			}
			catch
			{
				try
				{
					this.ftp.chmod("/ecommerce_shopping_cart_software/admin/includes/configure.php", "444");
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("second attempt to chmod admin configure to 444 failed: " + ex.ToString());
				}
			}


			if(errors.doErrorsExist() == true)
			{
				MessageBox.Show(errors.readError());
			}

			// 50 steps after the plain-site pair; the secure pairs add none.
			this.incrementProgressBar(50);

			// chmod secure configure.php's:
			if(secureRelativeDocumentRoot != this.relativeDocumentRoot 
				&& this.secureRelativeDocumentRoot != String.Empty
				&& this.secureRelativeDocumentRoot != null)
			{
				// Unlike the plain site, a failure here is caught and reported, and the run goes
				// on.
				try
				{
					this.ftp.chmod("/" + this.secureRelativeDocumentRoot + "/ecommerce_shopping_cart_software/includes/configure.php", "444");
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("error chmodding 444 secure configure.php: " + ex.ToString());
				}
				
				if(errors.doErrorsExist() == true)
				{
					MessageBox.Show(errors.readError());
				}
			}




			// chmod secure admin configure.php's:
			if(secureRelativeDocumentRoot != this.relativeDocumentRoot 
				&& this.secureRelativeDocumentRoot != String.Empty
				&& this.secureRelativeDocumentRoot != null)
			{
				try
				{
					this.ftp.chmod("/" + this.secureRelativeDocumentRoot + "/ecommerce_shopping_cart_software/admin/includes/configure.php", "444");
				}
				catch(Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("error chmodding 444 secure admin/configure.php: " + ex.ToString());
				}
				
				if(errors.doErrorsExist() == true)
				{
					MessageBox.Show(errors.readError());
				}
			}
		}


		/// <summary>
		/// Sets the images directory to 777 on the plain site, with the usual unprefixed fallback,
		/// and on the secure site when one exists. Every exception is caught and shown, so this
		/// step never ends the run.
		/// </summary>
		private void chmodImagesDirectory()
		{
			//==================
			// CHMOD the images directories to 777:
			//==================
			try
			{
				// Mode 777 gives read, write and execute to everyone on that directory.
				this.ftp.chmod("/" + this.relativeDocumentRoot + "/ecommerce_shopping_cart_software/images", "777");
			}
			catch
			{
				try
				{
					this.ftp.chmod("/ecommerce_shopping_cart_software/images", "777");
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("error chmodding 777 images directory on second attempt: " + ex.ToString());
				}
			}

			// Same three-part guard as every other secure step.
			if(secureRelativeDocumentRoot != this.relativeDocumentRoot 
				&& this.secureRelativeDocumentRoot != String.Empty
				&& this.secureRelativeDocumentRoot != null)
			{
				try
				{
					this.ftp.chmod("/" + this.secureRelativeDocumentRoot + "/ecommerce_shopping_cart_software/images", "777");
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("Error chmodding 777 the secure images directory: " + ex.ToString());
				}
			}
			

			if(this.errors.doErrorsExist() == true)
			{
				MessageBox.Show(this.errors.readError());
			}

			// 50 steps once both directories have been attempted.
			this.incrementProgressBar(50);
		}








		/// <summary>
		/// Maps a country name from storeCountryInput to a numeric ID string by exact,
		/// case-sensitive comparison. Every test runs with no early return, but the names are
		/// distinct, so at most one matches. IDs follow alphabetical order from "Afghanistan" = "1"
		/// to "Zimbabwe" = "239"; any other text returns null.
		/// </summary>
		private string getCountry(string country)
		{
			// Remains null when nothing matches, including for an empty string.
			string returnValue = null;

			if(country == "Afghanistan")
				returnValue = "1";
			if(country == "Albania")
				returnValue = "2";
			if(country == "Algeria")
				returnValue = "3";
			if(country == "American Samoa")
				returnValue = "4";
			if(country == "Andorra")
				returnValue = "5";
			if(country == "Angola")
				returnValue = "6";
			if(country == "Anguilla")
				returnValue = "7";
			if(country == "Antarctica")
				returnValue = "8";
			if(country == "Antigua and Barbuda")
				returnValue = "9";
			if(country == "Argentina")
				returnValue = "10";
			if(country == "Armenia")
				returnValue = "11";
			if(country == "Aruba")
				returnValue = "12";
			if(country == "Australia")
				returnValue = "13";
			if(country == "Austria")
				returnValue = "14";
			if(country == "Azerbaijan")
				returnValue = "15";
			if(country == "Bahamas")
				returnValue = "16";
			if(country == "Bahrain")
				returnValue = "17";
			if(country == "Bangladesh")
				returnValue = "18";
			if(country == "Barbados")
				returnValue = "19";
			if(country == "Belarus")
				returnValue = "20";
			if(country == "Belgium")
				returnValue = "21";
			if(country == "Belize")
				returnValue = "22";
			if(country == "Benin")
				returnValue = "23";
			if(country == "Bermuda")
				returnValue = "24";
			if(country == "Bhutan")
				returnValue = "25";
			if(country == "Bolivia")
				returnValue = "26";
			if(country == "Bosnia and Herzegowina")
				returnValue = "27";
			if(country == "Botswana")
				returnValue = "28";
			if(country == "Bouvet Island")
				returnValue = "29";
			if(country == "Brazil")
				returnValue = "30";
			if(country == "British Indian Ocean Territory")
				returnValue = "31";
			if(country == "Brunei Darussalam")
				returnValue = "32";
			if(country == "Bulgaria")
				returnValue = "33";
			if(country == "Burkina Faso")
				returnValue = "34";
			if(country == "Burundi")
				returnValue = "35";
			if(country == "Cambodia")
				returnValue = "36";
			if(country == "Cameroon")
				returnValue = "37";
			if(country == "Canada")
				returnValue = "38";
			if(country == "Cape Verde")
				returnValue = "39";
			if(country == "Cayman Islands")
				returnValue = "40";
			if(country == "Central African Republic")
				returnValue = "41";
			if(country == "Chad")
				returnValue = "42";
			if(country == "Chile")
				returnValue = "43";
			if(country == "China")
				returnValue = "44";
			if(country == "Christmas Island")
				returnValue = "45";
			if(country == "Cocos (Keeling) Islands")
				returnValue = "46";
			if(country == "Colombia")
				returnValue = "47";
			if(country == "Comoros")
				returnValue = "48";
			if(country == "Congo")
				returnValue = "49";
			if(country == "Cook Islands")
				returnValue = "50";
			if(country == "Costa Rica")
				returnValue = "51";
			if(country == "Cote D'Ivoire")
				returnValue = "52";
			if(country == "Croatia")
				returnValue = "53";
			if(country == "Cuba")
				returnValue = "54";
			if(country == "Cyprus")
				returnValue = "55";
			if(country == "Czech Republic")
				returnValue = "56";
			if(country == "Denmark")
				returnValue = "57";
			if(country == "Djibouti")
				returnValue = "58";
			if(country == "Dominica")
				returnValue = "59";
			if(country == "Dominican Republic")
				returnValue = "60";
			if(country == "East Timor")
				returnValue = "61";
			if(country == "Ecuador")
				returnValue = "62";
			if(country == "Egypt")
				returnValue = "63";
			if(country == "El Salvador")
				returnValue = "64";
			if(country == "Equatorial Guinea")
				returnValue = "65";
			if(country == "Eritrea")
				returnValue = "66";
			if(country == "Estonia")
				returnValue = "67";
			if(country == "Ethiopia")
				returnValue = "68";
			if(country == "Falkland Islands (Malvinas)")
				returnValue = "69";
			if(country == "Faroe Islands")
				returnValue = "70";
			if(country == "Fiji")
				returnValue = "71";
			if(country == "Finland")
				returnValue = "72";
			if(country == "France")
				returnValue = "73";
			if(country == "France, Metropolitan")
				returnValue = "74";
			if(country == "French Guiana")
				returnValue = "75";
			if(country == "French Polynesia")
				returnValue = "76";
			if(country == "French Southern Territories")
				returnValue = "77";
			if(country == "Gabon")
				returnValue = "78";
			if(country == "Gambia")
				returnValue = "79";
			if(country == "Georgia")
				returnValue = "80";
			if(country == "Germany")
				returnValue = "81";
			if(country == "Ghana")
				returnValue = "82";
			if(country == "Gibraltar")
				returnValue = "83";
			if(country == "Greece")
				returnValue = "84";
			if(country == "Greenland")
				returnValue = "85";
			if(country == "Grenada")
				returnValue = "86";
			if(country == "Guadeloupe")
				returnValue = "87";
			if(country == "Guam")
				returnValue = "88";
			if(country == "Guatemala")
				returnValue = "89";
			if(country == "Guinea")
				returnValue = "90";
			if(country == "Guinea-bissau")
				returnValue = "91";
			if(country == "Guyana")
				returnValue = "92";
			if(country == "Haiti")
				returnValue = "93";
			if(country == "Heard and Mc Donald Islands")
				returnValue = "94";
			if(country == "Honduras")
				returnValue = "95";
			if(country == "Hong Kong")
				returnValue = "96";
			if(country == "Hungary")
				returnValue = "97";
			if(country == "Iceland")
				returnValue = "98";
			if(country == "India")
				returnValue = "99";
			if(country == "Indonesia")
				returnValue = "100";
			if(country == "Iran (Islamic Republic of)")
				returnValue = "101";
			if(country == "Iraq")
				returnValue = "102";
			if(country == "Ireland")
				returnValue = "103";
			if(country == "Israel")
				returnValue = "104";
			if(country == "Italy")
				returnValue = "105";
			if(country == "Jamaica")
				returnValue = "106";
			if(country == "Japan")
				returnValue = "107";
			if(country == "Jordan")
				returnValue = "108";
			if(country == "Kazakhstan")
				returnValue = "109";
			if(country == "Kenya")
				returnValue = "110";
			if(country == "Kiribati")
				returnValue = "111";
			if(country == "Korea, Democratic People's Republic of")
				returnValue = "112";
			if(country == "Korea, Republic of")
				returnValue = "113";
			if(country == "Kuwait")
				returnValue = "114";
			if(country == "Kyrgyzstan")
				returnValue = "115";
			if(country == "Lao People's Democratic Republic")
				returnValue = "116";
			if(country == "Latvia")
				returnValue = "117";
			if(country == "Lebanon")
				returnValue = "118";
			if(country == "Lesotho")
				returnValue = "119";
			if(country == "Liberia")
				returnValue = "120";
			if(country == "Libyan Arab Jamahiriya")
				returnValue = "121";
			if(country == "Liechtenstein")
				returnValue = "122";
			if(country == "Lithuania")
				returnValue = "123";
			if(country == "Luxembourg")
				returnValue = "124";
			if(country == "Macau")
				returnValue = "125";
			if(country == "Macedonia, The Former Yugoslav Republic of")
				returnValue = "126";
			if(country == "Madagascar")
				returnValue = "127";
			if(country == "Malawi")
				returnValue = "128";
			if(country == "Malaysia")
				returnValue = "129";
			if(country == "Maldives")
				returnValue = "130";
			if(country == "Mali")
				returnValue = "131";
			if(country == "Malta")
				returnValue = "132";
			if(country == "Marshall Islands")
				returnValue = "133";
			if(country == "Martinique")
				returnValue = "134";
			if(country == "Mauritania")
				returnValue = "135";
			if(country == "Mauritius")
				returnValue = "136";
			if(country == "Mayotte")
				returnValue = "137";
			if(country == "Mexico")
				returnValue = "138";
			if(country == "Micronesia, Federated States of")
				returnValue = "139";
			if(country == "Moldova, Republic of")
				returnValue = "140";
			if(country == "Monaco")
				returnValue = "141";
			if(country == "Mongolia")
				returnValue = "142";
			if(country == "Montserrat")
				returnValue = "143";
			if(country == "Morocco")
				returnValue = "144";
			if(country == "Mozambique")
				returnValue = "145";
			if(country == "Myanmar")
				returnValue = "146";
			if(country == "Namibia")
				returnValue = "147";
			if(country == "Nauru")
				returnValue = "148";
			if(country == "Nepal")
				returnValue = "149";
			if(country == "Netherlands")
				returnValue = "150";
			if(country == "Netherlands Antilles")
				returnValue = "151";
			if(country == "New Caledonia")
				returnValue = "152";
			if(country == "New Zealand")
				returnValue = "153";
			if(country == "Nicaragua")
				returnValue = "154";
			if(country == "Niger")
				returnValue = "155";
			if(country == "Nigeria")
				returnValue = "156";
			if(country == "Niue")
				returnValue = "157";
			if(country == "Norfolk Island")
				returnValue = "158";
			if(country == "Northern Mariana Islands")
				returnValue = "159";
			if(country == "Norway")
				returnValue = "160";
			if(country == "Oman")
				returnValue = "161";
			if(country == "Pakistan")
				returnValue = "162";
			if(country == "Palau")
				returnValue = "163";
			if(country == "Panama")
				returnValue = "164";
			if(country == "Papua New Guinea")
				returnValue = "165";
			if(country == "Paraguay")
				returnValue = "166";
			if(country == "Peru")
				returnValue = "167";
			if(country == "Philippines")
				returnValue = "168";
			if(country == "Pitcairn")
				returnValue = "169";
			if(country == "Poland")
				returnValue = "170";
			if(country == "Portugal")
				returnValue = "171";
			if(country == "Puerto Rico")
				returnValue = "172";
			if(country == "Qatar")
				returnValue = "173";
			if(country == "Reunion")
				returnValue = "174";
			if(country == "Romania")
				returnValue = "175";
			if(country == "Russian Federation")
				returnValue = "176";
			if(country == "Rwanda")
				returnValue = "177";
			if(country == "Saint Kitts and Nevis")
				returnValue = "178";
			if(country == "Saint Lucia")
				returnValue = "179";
			if(country == "Saint Vincent and the Grenadines")
				returnValue = "180";
			if(country == "Samoa")
				returnValue = "181";
			if(country == "San Marino")
				returnValue = "182";
			if(country == "Sao Tome and Principe")
				returnValue = "183";
			if(country == "Saudi Arabia")
				returnValue = "184";
			if(country == "Senegal")
				returnValue = "185";
			if(country == "Seychelles")
				returnValue = "186";
			if(country == "Sierra Leone")
				returnValue = "187";
			if(country == "Singapore")
				returnValue = "188";
			if(country == "Slovakia (Slovak Republic)")
				returnValue = "189";
			if(country == "Slovenia")
				returnValue = "190";
			if(country == "Solomon Islands")
				returnValue = "191";
			if(country == "Somalia")
				returnValue = "192";
			if(country == "South Africa")
				returnValue = "193";
			if(country == "South Georgia and the South Sandwich Islands")
				returnValue = "194";
			if(country == "Spain")
				returnValue = "195";
			if(country == "Sri Lanka")
				returnValue = "196";
			if(country == "St. Helena")
				returnValue = "197";
			if(country == "St. Pierre and Miquelon")
				returnValue = "198";
			if(country == "Sudan")
				returnValue = "199";
			if(country == "Suriname")
				returnValue = "200";
			if(country == "Svalbard and Jan Mayen Islands")
				returnValue = "201";
			if(country == "Swaziland")
				returnValue = "202";
			if(country == "Sweden")
				returnValue = "203";
			if(country == "Switzerland")
				returnValue = "204";
			if(country == "Syrian Arab Republic")
				returnValue = "205";
			if(country == "Taiwan")
				returnValue = "206";
			if(country == "Tajikistan")
				returnValue = "207";
			if(country == "Tanzania, United Republic of")
				returnValue = "208";
			if(country == "Thailand")
				returnValue = "209";
			if(country == "Togo")
				returnValue = "210";
			if(country == "Tokelau")
				returnValue = "211";
			if(country == "Tonga")
				returnValue = "212";
			if(country == "Trinidad and Tobago")
				returnValue = "213";
			if(country == "Tunisia")
				returnValue = "214";
			if(country == "Turkey")
				returnValue = "215";
			if(country == "Turkmenistan")
				returnValue = "216";
			if(country == "Turks and Caicos Islands")
				returnValue = "217";
			if(country == "Tuvalu")
				returnValue = "218";
			if(country == "Uganda")
				returnValue = "219";
			if(country == "Ukraine")
				returnValue = "220";
			if(country == "United Arab Emirates")
				returnValue = "221";
			if(country == "United Kingdom")
				returnValue = "222";
			// First entry of the drop-down but ID 223 here, because IDs follow alphabetical
			// position, not list order.
			if(country == "United States")
				returnValue = "223";
			if(country == "United States Minor Outlying Islands")
				returnValue = "224";
			if(country == "Uruguay")
				returnValue = "225";
			if(country == "Uzbekistan")
				returnValue = "226";
			if(country == "Vanuatu")
				returnValue = "227";
			if(country == "Vatican City State (Holy See)")
				returnValue = "228";
			if(country == "Venezuela")
				returnValue = "229";
			if(country == "Viet Nam")
				returnValue = "230";
			if(country == "Virgin Islands (British)")
				returnValue = "231";
			if(country == "Virgin Islands (U.S.)")
				returnValue = "232";
			if(country == "Wallis and Futuna Islands")
				returnValue = "233";
			if(country == "Western Sahara")
				returnValue = "234";
			if(country == "Yemen")
				returnValue = "235";
			if(country == "Yugoslavia")
				returnValue = "236";
			if(country == "Zaire")
				returnValue = "237";
			if(country == "Zambia")
				returnValue = "238";
			if(country == "Zimbabwe")
				returnValue = "239";

			// The value is posted as store_country by writeStoreSettings.
			return returnValue;
		}




		/// <summary>
		/// Maps a zone name to a numeric ID string by exact match, returning null when none
		/// matches. IDs run in drop-down order in contiguous ranges: Alabama to Wyoming 1 to 65,
		/// Alberta to Yukon Territory 66 to 78, Niedersachsen to Thüringen 79 to 94, Wien to
		/// Voralberg 95 to 103, Aargau to Zürich 104 to 129, and A Coruña to Zaragoza 130 to 181.
		/// </summary>
		private string getZone(string zone)
		{
			string returnValue = null;

			if(zone == "Alabama")
				returnValue = "1";
			if(zone == "Alaska")
				returnValue = "2";
			if(zone == "American Samoa")
				returnValue = "3";
			if(zone == "Arizona")
				returnValue = "4";
			if(zone == "Arkansas")
				returnValue = "5";
			if(zone == "Armed Forces Africa")
				returnValue = "6";
			if(zone == "Armed Forces Americas")
				returnValue = "7";
			if(zone == "Armed Forces Canada")
				returnValue = "8";
			if(zone == "Armed Forces Europe")
				returnValue = "9";
			if(zone == "Armed Forces Middle East")
				returnValue = "10";
			if(zone == "Armed Forces Pacific")
				returnValue = "11";
			if(zone == "California")
				returnValue = "12";
			if(zone == "Colorado")
				returnValue = "13";
			if(zone == "Connecticut")
				returnValue = "14";
			if(zone == "Delaware")
				returnValue = "15";
			if(zone == "District of Columbia")
				returnValue = "16";
			if(zone == "Federated States Of Micronesia")
				returnValue = "17";
			if(zone == "Florida")
				returnValue = "18";
			if(zone == "Georgia")
				returnValue = "19";
			if(zone == "Guam")
				returnValue = "20";
			if(zone == "Hawaii")
				returnValue = "21";
			if(zone == "Idaho")
				returnValue = "22";
			if(zone == "Illinois")
				returnValue = "23";
			if(zone == "Indiana")
				returnValue = "24";
			if(zone == "Iowa")
				returnValue = "25";
			if(zone == "Kansas")
				returnValue = "26";
			if(zone == "Kentucky")
				returnValue = "27";
			if(zone == "Louisiana")
				returnValue = "28";
			if(zone == "Maine")
				returnValue = "29";
			if(zone == "Marshall Islands")
				returnValue = "30";
			if(zone == "Maryland")
				returnValue = "31";
			if(zone == "Massachusetts")
				returnValue = "32";
			if(zone == "Michigan")
				returnValue = "33";
			if(zone == "Minnesota")
				returnValue = "34";
			if(zone == "Mississippi")
				returnValue = "35";
			if(zone == "Missouri")
				returnValue = "36";
			if(zone == "Montana")
				returnValue = "37";
			if(zone == "Nebraska")
				returnValue = "38";
			if(zone == "Nevada")
				returnValue = "39";
			if(zone == "New Hampshire")
				returnValue = "40";
			if(zone == "New Jersey")
				returnValue = "41";
			if(zone == "New Mexico")
				returnValue = "42";
			if(zone == "New York")
				returnValue = "43";
			if(zone == "North Carolina")
				returnValue = "44";
			if(zone == "North Dakota")
				returnValue = "45";
			if(zone == "Northern Mariana Islands")
				returnValue = "46";
			if(zone == "Ohio")
				returnValue = "47";
			if(zone == "Oklahoma")
				returnValue = "48";
			if(zone == "Oregon")
				returnValue = "49";
			if(zone == "Palau")
				returnValue = "50";
			if(zone == "Pennsylvania")
				returnValue = "51";
			if(zone == "Puerto Rico")
				returnValue = "52";
			if(zone == "Rhode Island")
				returnValue = "53";
			if(zone == "South Carolina")
				returnValue = "54";
			if(zone == "South Dakota")
				returnValue = "55";
			if(zone == "Tennessee")
				returnValue = "56";
			if(zone == "Texas")
				returnValue = "57";
			if(zone == "Utah")
				returnValue = "58";
			if(zone == "Vermont")
				returnValue = "59";
			if(zone == "Virgin Islands")
				returnValue = "60";
			if(zone == "Virginia")
				returnValue = "61";
			if(zone == "Washington")
				returnValue = "62";
			if(zone == "West Virginia")
				returnValue = "63";
			if(zone == "Wisconsin")
				returnValue = "64";
			if(zone == "Wyoming")
				returnValue = "65";
			if(zone == "Alberta")
				returnValue = "66";
			if(zone == "British Columbia")
				returnValue = "67";
			if(zone == "Manitoba")
				returnValue = "68";
			if(zone == "Newfoundland")
				returnValue = "69";
			if(zone == "New Brunswick")
				returnValue = "70";
			if(zone == "Nova Scotia")
				returnValue = "71";
			if(zone == "Northwest Territories")
				returnValue = "72";
			if(zone == "Nunavut")
				returnValue = "73";
			if(zone == "Ontario")
				returnValue = "74";
			if(zone == "Prince Edward Island")
				returnValue = "75";
			if(zone == "Quebec")
				returnValue = "76";
			if(zone == "Saskatchewan")
				returnValue = "77";
			if(zone == "Yukon Territory")
				returnValue = "78";
			if(zone == "Niedersachsen")
				returnValue = "79";
			// Names with non-ASCII letters must match the drop-down text character for character,
			// so both literals need the same encoding in source.
			if(zone == "Baden-Württemberg")
				returnValue = "80";
			if(zone == "Bayern")
				returnValue = "81";
			if(zone == "Berlin")
				returnValue = "82";
			if(zone == "Brandenburg")
				returnValue = "83";
			if(zone == "Bremen")
				returnValue = "84";
			if(zone == "Hamburg")
				returnValue = "85";
			if(zone == "Hessen")
				returnValue = "86";
			if(zone == "Mecklenburg-Vorpommern")
				returnValue = "87";
			if(zone == "Nordrhein-Westfalen")
				returnValue = "88";
			if(zone == "Rheinland-Pfalz")
				returnValue = "89";
			if(zone == "Saarland")
				returnValue = "90";
			if(zone == "Sachsen")
				returnValue = "91";
			if(zone == "Sachsen-Anhalt")
				returnValue = "92";
			if(zone == "Schleswig-Holstein")
				returnValue = "93";
			if(zone == "Thüringen")
				returnValue = "94";
			if(zone == "Wien")
				returnValue = "95";
			if(zone == "Niederösterreich")
				returnValue = "96";
			if(zone == "Oberösterreich")
				returnValue = "97";
			if(zone == "Salzburg")
				returnValue = "98";
			if(zone == "Kärnten")
				returnValue = "99";
			if(zone == "Steiermark")
				returnValue = "100";
			if(zone == "Tirol")
				returnValue = "101";
			if(zone == "Burgenland")
				returnValue = "102";
			if(zone == "Voralberg")
				returnValue = "103";
			if(zone == "Aargau")
				returnValue = "104";
			if(zone == "Appenzell Innerrhoden")
				returnValue = "105";
			if(zone == "Appenzell Ausserrhoden")
				returnValue = "106";
			if(zone == "Bern")
				returnValue = "107";
			if(zone == "Basel-Landschaft")
				returnValue = "108";
			if(zone == "Basel-Stadt")
				returnValue = "109";
			if(zone == "Freiburg")
				returnValue = "110";
			if(zone == "Genf")
				returnValue = "111";
			if(zone == "Glarus")
				returnValue = "112";
			if(zone == "Graubünden")
				returnValue = "113";
			if(zone == "Jura")
				returnValue = "114";
			if(zone == "Luzern")
				returnValue = "115";
			if(zone == "Neuenburg")
				returnValue = "116";
			if(zone == "Nidwalden")
				returnValue = "117";
			if(zone == "Obwalden")
				returnValue = "118";
			if(zone == "St. Gallen")
				returnValue = "119";
			if(zone == "Schaffhausen")
				returnValue = "120";
			if(zone == "Solothurn")
				returnValue = "121";
			if(zone == "Schwyz")
				returnValue = "122";
			if(zone == "Thurgau")
				returnValue = "123";
			if(zone == "Tessin")
				returnValue = "124";
			if(zone == "Uri")
				returnValue = "125";
			if(zone == "Waadt")
				returnValue = "126";
			if(zone == "Wallis")
				returnValue = "127";
			if(zone == "Zug")
				returnValue = "128";
			if(zone == "Zürich")
				returnValue = "129";
			if(zone == "A Coruña")
				returnValue = "130";
			if(zone == "Alava")
				returnValue = "131";
			if(zone == "Albacete")
				returnValue = "132";
			if(zone == "Alicante")
				returnValue = "133";
			if(zone == "Almeria")
				returnValue = "134";
			if(zone == "Asturias")
				returnValue = "135";
			if(zone == "Avila")
				returnValue = "136";
			if(zone == "Badajoz")
				returnValue = "137";
			if(zone == "Baleares")
				returnValue = "138";
			if(zone == "Barcelona")
				returnValue = "139";
			if(zone == "Burgos")
				returnValue = "140";
			if(zone == "Caceres")
				returnValue = "141";
			if(zone == "Cadiz")
				returnValue = "142";
			if(zone == "Cantabria")
				returnValue = "143";
			if(zone == "Castellon")
				returnValue = "144";
			if(zone == "Ceuta")
				returnValue = "145";
			if(zone == "Ciudad Real")
				returnValue = "146";
			if(zone == "Cordoba")
				returnValue = "147";
			if(zone == "Cuenca")
				returnValue = "148";
			if(zone == "Girona")
				returnValue = "149";
			if(zone == "Granada")
				returnValue = "150";
			if(zone == "Guadalajara")
				returnValue = "151";
			if(zone == "Guipuzcoa")
				returnValue = "152";
			if(zone == "Huelva")
				returnValue = "153";
			if(zone == "Huesca")
				returnValue = "154";
			if(zone == "Jaen")
				returnValue = "155";
			if(zone == "La Rioja")
				returnValue = "156";
			if(zone == "Las Palmas")
				returnValue = "157";
			if(zone == "Leon")
				returnValue = "158";
			if(zone == "Lleida")
				returnValue = "159";
			if(zone == "Lugo")
				returnValue = "160";
			if(zone == "Madrid")
				returnValue = "161";
			if(zone == "Malaga")
				returnValue = "162";
			if(zone == "Melilla")
				returnValue = "163";
			if(zone == "Murcia")
				returnValue = "164";
			if(zone == "Navarra")
				returnValue = "165";
			if(zone == "Ourense")
				returnValue = "166";
			if(zone == "Palencia")
				returnValue = "167";
			if(zone == "Pontevedra")
				returnValue = "168";
			if(zone == "Salamanca")
				returnValue = "169";
			if(zone == "Santa Cruz de Tenerife")
				returnValue = "170";
			if(zone == "Segovia")
				returnValue = "171";
			if(zone == "Sevilla")
				returnValue = "172";
			if(zone == "Soria")
				returnValue = "173";
			if(zone == "Tarragona")
				returnValue = "174";
			if(zone == "Teruel")
				returnValue = "175";
			if(zone == "Toledo")
				returnValue = "176";
			if(zone == "Valencia")
				returnValue = "177";
			if(zone == "Valladolid")
				returnValue = "178";
			if(zone == "Vizcaya")
				returnValue = "179";
			if(zone == "Zamora")
				returnValue = "180";
			if(zone == "Zaragoza")
				returnValue = "181";
	
			// Posted as store_zone by writeStoreSettings; a name added to the drop-down without a
			// test here would be sent as null.
			return returnValue;
		}
	}
}
