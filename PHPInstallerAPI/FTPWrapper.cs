using System; 
using System.Collections; 
using System.IO; 
using System.Windows.Forms; 
using System.Text.RegularExpressions; 
using Rebex.Net; 
using System.Threading; 
using ICSharpCode.SharpZipLib.Zip; 

namespace PHPInstallerAPI 
{ 
	/// <summary> 
	/// Summary description for FTPWrapper. 
	/// </summary> 
	public class FTPWrapper 
	{ 
		/// <summary>
		/// Used only by findRelativeDocumentRoot to request the probe page.
		/// </summary>
		private httpWrapper http; 
		private errorHandler errors; 
		private Ftp ftp; 

		// Members below were added to save connection information: 
		// This additional private information is used to reestablish the 
		// ftp connection on an error... 
		private string ftpAddress = null; 
		private string ftpUsername = null; 
		private string ftpPassword = null; 
		private string ftpPort = null; 

		/// <summary>
		/// Connects and logs in straight away, so construction throws if the host or credentials
		/// fail; a failed login closes the connection first. An empty port means 21.
		/// </summary>
		public FTPWrapper( string inFtpAddress, 
			               string inFtpUsername, 
		                   string inFtpPassword, 
		                   string inFtpPort, 
		                   errorHandler inErrors, 
		                   httpWrapper inHttp ) 
		{ 
			ftp = new Ftp(); 
			ftpAddress = inFtpAddress; 
			ftpUsername = inFtpUsername; 
			ftpPassword = inFtpPassword; 
			if ( inFtpPort != String.Empty && 
				 inFtpPort != null ) 
			{ 
				ftpPort = inFtpPort; 
			} 
			else 
			{ 
				ftpPort = "21"; 
			} 

			errors = inErrors; 
			http = inHttp; 
			// Timeout is in milliseconds: 600000 is ten minutes.
			ftp.Timeout = 600000;
			ftp.Connect ( ftpAddress, Int32.Parse ( ftpPort ) ) ; 
			try
			{
				ftp.Login ( ftpUsername, ftpPassword ) ; 
			}
			catch
			{
				ftp.Disconnect ( ) ; 
				throw; 
			}
				
		} 

		public void transferDirectory(string inputDirectory, string documentRoot, ProgressBar progressBar) 
		{ 
			try
			{
				// If the document root is missing, the shop folder is created in the login
				// directory instead.
				ftp . ChangeDirectory ( "/" + documentRoot ) ; 
			}
			catch
			{
							// do nothing and go onto creating it...
			}
			try
			{
				// Creation fails when the folder already exists, which is expected on a repeat
				// upload.
				ftp.CreateDirectory("ecommerce_shopping_cart_software"); 
			}
			catch
			{
				// nothing, just fail and go on... 
			}

			ftp.ChangeDirectory("ecommerce_shopping_cart_software"); 
			recurseDir ( inputDirectory, progressBar ) ; 
		} 

		/// <summary>
		/// Precondition: the remote current directory matches sDir. On return the remote directory
		/// has moved up one level, so each call must be entered with a matching ChangeDirectory.
		/// </summary>
		public void recurseDir(string sDir, ProgressBar progressBar) 
		{ 
			string subDir = null; 
			string remoteDir = ftp.GetCurrentDirectory ( ) ; 
			DirectoryInfo di = new DirectoryInfo(sDir); 
			FileInfo[] files = di.GetFiles(); 
			foreach (FileInfo f in files) 
			{
			try
			{

				if ( ftp.State != FtpState.Disconnected )
				{
					// Now test the file types here... 
					if ( f.Name.EndsWith ( ".sql" ) 
						|| f.Name.EndsWith ( ".php" ) 
						|| f.Name.EndsWith ( ".html" ) 
						|| f.Name.EndsWith ( ".inc" ) 
						|| f.Name.EndsWith ( ".txt" ) 
						|| f.Name.EndsWith ( ".htaccess" ) 
						|| f.Name.EndsWith ( ".css" ) 
						|| f.Name.EndsWith ( ".js" ) 
					   ) 
					{ 
						// Text files go as ASCII so the server can convert line endings.
						ftp.SetTransferType ( FtpTransferType.Ascii ); 
					} 
					else if ( f.Name.EndsWith ( ".jpg" ) 
						   || f.Name.EndsWith ( ".jpeg" ) 
						   || f.Name.EndsWith ( ".gif" ) 
						   ) 
					{ 
						ftp.SetTransferType ( FtpTransferType.Binary ); 
					} 
					else 
					{ 
						ftp.SetTransferType ( FtpTransferType.Binary ); 
					} 
				}
				ftp . PutFile ( f.FullName, f.Name ) ; 
				progressBar.Invoke(new MethodInvoker(progressBar.PerformStep)); 
			}
			catch( Exception ex )
			{
					// Only a connection time-out triggers one reconnect and retry; any other failure
					// is reported and the file is skipped.
					if ( ex.ToString().IndexOf ( "A connection attempt failed because the connected party did not properly respond after a period of time, or established connection failed because connected host has failed to respond" ) >= 0 )
					{
						ftp.Disconnect(); 
						Thread.Sleep(1000); 
						// After reconnecting, the session is back in the login directory, so it
						// returns to the folder being uploaded.
						ftp.Connect (ftpAddress, Int32.Parse ( ftpPort ) ); 
						ftp.Login(ftpUsername, ftpPassword); 
						ftp.ChangeDirectory ( remoteDir ) ; 
						Thread.Sleep(1000); 


						// Now test the file types here... 
						if ( ftp.State != FtpState.Disconnected )
						{
							if ( f.Name.EndsWith ( ".sql" ) 
								|| f.Name.EndsWith ( ".php" ) 
								|| f.Name.EndsWith ( ".html" ) 
								|| f.Name.EndsWith ( ".inc" ) 
								|| f.Name.EndsWith ( ".txt" ) 
								|| f.Name.EndsWith ( ".htaccess" ) 
								|| f.Name.EndsWith ( ".css" ) 
								|| f.Name.EndsWith ( ".js" ) 
								) 
							{ 
								ftp.SetTransferType ( FtpTransferType.Ascii ); 
							} 
							else if ( f.Name.EndsWith ( ".jpg" ) 
								|| f.Name.EndsWith ( ".jpeg" ) 
								|| f.Name.EndsWith ( ".gif" ) 
								) 
							{ 
								ftp.SetTransferType ( FtpTransferType.Binary ); 
							} 
							else 
							{ 
								ftp.SetTransferType ( FtpTransferType.Binary ); 
							} 
						} // end if 
						ftp . PutFile ( f.FullName, f.Name ) ; 
						progressBar . Invoke ( new MethodInvoker ( progressBar.PerformStep ) ) ; 
					} // end if ("connection timeout") 
					else
					{
						errors.reportError ( "Could not upload " + f.FullName + ": " + ex.ToString ( ) ) ; 
					}
			} // end catch
		} // end foreach 

		string[] dirs = Directory.GetDirectories(sDir); 
		foreach (string sd in dirs) 
		{ 
			di = new DirectoryInfo(sd); 
			subDir = di.Name; 
			try 
			{ 
				ftp.CreateDirectory(subDir); 
			} 
			catch 
			{ 

			} 
			ftp.ChangeDirectory(subDir); 
			recurseDir(sd, progressBar); 
		}  // end foreach 
		// Balances the ChangeDirectory made by the caller before recursing.
		ftp.ChangeDirectory(".."); 
	} // end recurseDir 

	/// <summary>
	/// Order matters: each folder is emptied and removed before its parent, since FTP removes only
	/// empty directories.
	/// </summary>
	public void recurseDirDelete(string relativeDocumentRoot) 
	{ 
		ArrayList arrayList = new ArrayList ( ) ; 

		// prestore all of the directory objects & strings so they can 
		//  be easily deleted... 
		arrayList.Add 
			( relativeDocumentRoot 
				+ "/ecommerce_shopping_cart_software/install/images/layout"); 
		arrayList.Add 
			( relativeDocumentRoot 
				+ "/ecommerce_shopping_cart_software/install/images"); 
		arrayList.Add 
			( relativeDocumentRoot 
				+ "/ecommerce_shopping_cart_software/install/includes/functions"); 
		arrayList.Add 
			( relativeDocumentRoot 
				+ "/ecommerce_shopping_cart_software/install/includes"); 
		arrayList.Add 
			( relativeDocumentRoot 
				+ "/ecommerce_shopping_cart_software/install/templates/main_page"); 
		arrayList.Add 
			( relativeDocumentRoot 
				+ "/ecommerce_shopping_cart_software/install/templates/pages"); 
		arrayList.Add 
			( relativeDocumentRoot 
				+ "/ecommerce_shopping_cart_software/install/templates"); 

		// Go through each of the directories and delete files before removing 
		// directories... 
		foreach ( string location in arrayList ) 
		{ 
			// Absolute paths are used, so the current directory at entry does not matter for these
			// folders.
			ftp . ChangeDirectory ( location ) ; 
			FtpList lst = ftp.GetList() ; 
			foreach ( FtpItem item in lst ) 
			{ 
				if ( item . IsFile ) 
				{ 
					ftp.DeleteFile(item.Name); 
				} 
			} 
			ftp . ChangeDirectory ( ".." ) ; 
			ftp . RemoveDirectory ( location ) ; 
		} 
		// Now go in and get all files and delete them... 
		FtpList installList = ftp.GetList() ; 
		foreach ( FtpItem item in installList ) 
		{ 
			if ( item . IsFile ) 
			{ 
				ftp.DeleteFile(item.Name); 
			} 
		} 
		ftp.RemoveDirectory(relativeDocumentRoot + "/ecommerce_shopping_cart_software/install"); 
	} 

	/// <summary>
	/// With deleteFiles false, puts the probe page in the current directory and in every listed
	/// top-level folder, then reads the web address back; with true, removes the copies from those
	/// folders and returns null.
	/// </summary>
	public string findRelativeDocumentRoot ( string webSiteAddress, string localRootPath, bool deleteFiles ) 
	{ 
			// copy the file to every dir we find 
			// send a request to find the file -- get the directory it is all found on... 
		string localFilePath = localRootPath + @"\find_document_root.php"; 
		try 
		{ 
			ftp . PutFile ( localFilePath, "find_document_root.php" ); 
		} 
		catch 
		{ 
		} 

			// Now put the files via FTP in all the directories... 
		FtpList lst = ftp.GetList(); 
		// Names are used as absolute paths from the FTP root, so this assumes the listing is of
		// the root.
		string[] dirs = lst.GetFiles("*"); 
		foreach ( string remoteDir in dirs ) 
		{ 
			try 
			{ 
				try 
				{ 
					ftp . ChangeDirectory ( "/" + remoteDir ); 

					if ( deleteFiles ) 
					{ 
						ftp . DeleteFile ( "find_document_root.php" ); 
					} 
					else 
					{ 
						ftp . PutFile ( localFilePath, "find_document_root.php" ); 
					} 
				} 
				catch 
				{ 
				} // end catch 
			} 
			finally 
			{ 
				// Runs even when the change or transfer fails, so the directory can end one level
				// above where the loop expects.
				ftp.ChangeDirectory ( ".." ); 
			} // end finally 
		} // end foreach 


			// also don't upload on last run... 
			string httpSafeDirName = null; 
			if ( !deleteFiles ) 
			{ 
				// follow the link to get at the dynamically generated page and see 
				// where the user's document root is located... 

				// Find the folder... 
				string returnedStringHtmlPage = http.getRequest ( webSiteAddress + "/" 
				                                                  + "find_document_root.php" ); 
				// The probe page is expected to print the path between two %%% markers; with no
				// match the result is an empty string.
				Regex regex = new Regex ( "%%%"  +  "(.*)" + "%%%" 
				                          , RegexOptions . Compiled 
				                          | RegexOptions . Multiline ) ; 
				Match match = regex . Match ( returnedStringHtmlPage ) ; 

				httpSafeDirName = match.Value.Replace("%%%", ""); 
			} // end if 


			return httpSafeDirName ; 

		} // end findRelativeDocumentRoot 

		public void deleteDir(string dir) 
		{ 
			ftp.RemoveDirectory ( dir ); 
		} 

		public void chmod ( string file, string mask ) 
		{ 
			// Line breaks are stripped so a value cannot end the SITE command and start a new FTP
			// command.
			ftp . Site ( "chmod " + stripLineBreaks ( mask ) + " " + stripLineBreaks ( file ) ); 
		} 

		private static string stripLineBreaks ( string value ) 
		{ 
			if ( value == null ) 
			{ 
				return value; 
			} 
			return value.Replace ( "\r", "" ).Replace ( "\n", "" ); 
		} 

		public void deleteFile ( string file ) 
		{ 
			ftp . DeleteFile ( file ); 
		} 

		public void disconnect ( ) 
		{ 
			ftp . Disconnect ( ); 
		} 

		public void sendFile ( string localPath, string remotePath ) 
		{ 
			ftp.PutFile(localPath, remotePath); 
		} 

		public void changeDirectory ( string remotePath ) 
		{ 
			ftp.ChangeDirectory(remotePath); 
		} 

	} 
} 
