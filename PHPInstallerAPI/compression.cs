/*
 * Extracts every entry of a zip archive into the process's current working directory, recreating
 * folders and copying each file's bytes in 2048-byte chunks. Each entry path is checked first, so
 * nothing is written outside that directory. Errors from opening the archive, and from any entry,
 * are rethrown with the archive or entry name appended.
 */
using System; 
using System.IO; 
using ICSharpCode.SharpZipLib.Zip; 
 
namespace PHPInstallerAPI 
{ 
	public class compression 
	{ 
		public compression() 
		{ 
		} 
		public void unzipFile ( string inputFileName ) 
		{ 
			ZipInputStream zipStream = null;
			try
			{
				zipStream = new ZipInputStream ( File . OpenRead ( inputFileName ) ) ; 
			}
			catch ( Exception ex )
			{
				throw new Exception ( ex . ToString ( ) + "\n\n\n\n" 
										+ "inputFileName: " + inputFileName
											  ) ;
			}
			ZipEntry theEntry;
			bool extractDirectories = true;
			while ((theEntry = zipStream.GetNextEntry()) != null) 
			{ 
				string directoryName = null;
				string fileName = null;
				FileStream outputStream = null;
				try 
				{ 
					checkEntryPath ( theEntry.Name ) ; 
					if (extractDirectories ) 
					{ 
						directoryName = Path.GetDirectoryName(theEntry.Name); 
					} 
					fileName = Path.GetFileName(theEntry.Name); 

					if ( directoryName != null && directoryName.Length > 0 ) 
					{ 
						Directory.CreateDirectory ( directoryName ) ; 
					} 

					// An entry naming a directory has an empty file name, so only its folder is
					// created.
					if ( fileName != String.Empty ) 
					{ 
						outputStream = File.Create ( theEntry.Name ) ; 

						int size = 2048;

						byte[] data = new byte[2048];
						while (true) 
						{ 
							// Read returns 0 at the end of the current entry, which ends the copy;
							// GetNextEntry then moves the stream on to the next entry.
							size = zipStream.Read(data, 0, data.Length);
							if (size > 0) 
							{ 
								outputStream.Write(data, 0, size);
							}
							else 
							{ 
								break;
							}

						} 
						outputStream.Close() ; 
					} 
				} 
				catch ( Exception ex ) 
				{ 
					// Any failure stops the whole extraction; entries already written stay on
					// disk. The archive and the file being written are closed first.
					if ( outputStream != null ) 
					{ 
						outputStream.Close() ; 
					} 
					zipStream.Close();
					throw new Exception
						( ex . ToString ( ) + "\n\n\n" 
						  + "Compression was processing filename: " + theEntry . Name 
						  + " when the error occurred." ) ; 
				} 
			}  // end while 
			zipStream.Close();
				
		} 

		/// <summary>
		/// Resolves the entry against the current directory and rejects it unless the result stays
		/// under it. The trailing separator keeps a sibling such as C:\app2 from passing a prefix
		/// test against C:\app.
		/// </summary>
		private static void checkEntryPath ( string entryName ) 
		{ 
			string baseDir = Path.GetFullPath ( Directory.GetCurrentDirectory ( ) ) ; 
			if ( !baseDir.EndsWith ( Path.DirectorySeparatorChar.ToString ( ) ) ) 
			{ 
				baseDir += Path.DirectorySeparatorChar ; 
			} 
			string fullPath = Path.GetFullPath ( Path.Combine ( baseDir, entryName ) ) ; 
			if ( !fullPath.StartsWith ( baseDir, StringComparison.OrdinalIgnoreCase ) ) 
			{ 
				throw new IOException ( "Zip entry lies outside the extraction folder: " + entryName ) ; 
			} 
		} 
	} 
} 
