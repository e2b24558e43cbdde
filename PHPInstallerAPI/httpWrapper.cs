using System; 
using System.Collections.Specialized; 
using System.IO; 
using System.Net; 
using System.Text; 

namespace PHPInstallerAPI 
{ 
	/// <summary> 
	/// Summary description for httpWrapper. 
	/// </summary> 
	public class httpWrapper 
	{ 
		// This is an instance of the error class... 
		// Right now, the constructor requires a non-NULL error instance to pass 
		// any errors to... 
		private errorHandler errors; 

		public httpWrapper ( errorHandler inErrors ) 
		{ 
			errors = inErrors; 
			// Certificates are accepted only when they validate without problems... 
			System.Net.ServicePointManager.CertificatePolicy = new TrustAllCertificatePolicy(); 
		} 

		/// <summary>
		/// Never throws: on failure the error is reported and an empty string is returned.
		/// </summary>
		public string getRequest(string url) 
		{ 
			// Read the http page into a stream (StreamReader)... 
			// The eventual string we will be returning... 
			string buffer = ""; 

			try 
			{ 
				// Request and Response 
				WebRequest reqGET = WebRequest.Create(url); 
				reqGET.Method = "GET"; 

				// Read the html text stream in 
				StreamReader streamReader = new StreamReader ( reqGET.GetResponse ( ) . GetResponseStream ( )  ); 

				// Save it in a tempoary buffer so we don't return an empty instance 
				// on an error... Closing the reader also releases the response.
				try
				{
					buffer = streamReader . ReadToEnd ( ); 
				}
				finally
				{
					streamReader.Close ( ) ; 
				}
			} 
			catch ( Exception ex ) 
			{ 
				errors.reportError ( ex.ToString ( ) ); 
			} 

			return buffer; 
		} 
		/// <summary>
		/// Returns an empty string on failure; the body is decoded as ASCII, so non-ASCII bytes
		/// turn into question marks.
		/// </summary>
		public string postRequest(string url, NameValueCollection nvCollection) 
		{ 
			string returnData = ""; 
			try 
			{ 
				WebClient client = new WebClient ( ) ; 

				byte[] response = client.UploadValues
														( url, "POST", nvCollection ) ; 
				returnData = 
					Encoding.ASCII.GetString ( response ); 
			} // end try 
			catch ( Exception ex ) 
			{ 
				errors.reportError ( ex . ToString ( ) ); 
			} // end catch 
			return returnData; 

		} // end postRequest 

	} // end class 

	/// <summary>
	/// Replaces the process-wide certificate policy for every request once an httpWrapper is built.
	/// </summary>
	public class TrustAllCertificatePolicy : System.Net.ICertificatePolicy 
	{ 
		public TrustAllCertificatePolicy() {} 
		public bool CheckValidationResult(ServicePoint sp, System.Security.Cryptography.X509Certificates.X509Certificate cert, 
			WebRequest req, int problem) 
		{ 
			// Zero means validation found no problem; any non-zero code rejects the certificate.
			return problem == 0; 
		} 
	} 

} 
