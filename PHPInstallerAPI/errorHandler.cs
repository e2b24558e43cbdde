using System.Text; 

namespace PHPInstallerAPI 
{ 
	/// <summary> 
	/// Summary description for errorHandler. 
	/// </summary> 
	public class errorHandler 
	{ 
		private StringBuilder sb; 
		public errorHandler ( ) 
		{ 
			sb = new StringBuilder ( ) ; 
		} 
		public void reportError( string error ) 
		{ 
			// Each error is prefixed with two line breaks, so the text always starts with a blank
			// line once anything is reported.
			sb.Append("\n\n" + error); 
		} 
		public string readError ( ) // all saved errors, separated by blank lines 
		{ 
			return sb.ToString(); 
		} 
		public bool doErrorsExist ( ) // "true/false - because errors exist"; 
		{ 
			// Any reported error, even an empty string, makes the length non-zero.
			if ( sb.Length > 0 ) 
			{ 
				return true; 
			} 
			return false; 
		} 
	} 
} 
