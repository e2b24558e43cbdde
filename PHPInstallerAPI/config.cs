/*
 * Holds a fixed application folder path, set at construction; cleanDatabasePath returns an empty
 * string.
 */
using System.Windows.Forms; 

namespace PHPInstallerAPI 
{ 
	/// <summary> 
	/// Summary description for config. 
	/// </summary> 
	public class config 
	{ 
		public string applicationDirectory = null; 
		public config ( ) 
		{ 
			applicationDirectory = @"D:\My Documents\Visual Studio Projects\osci\bin\Debug"; 
		} 

		public string cleanDatabasePath ( ) 
		{ 
			return "" ; 
		} 
	} 
} 
