// Stand-in for Rebex.Net's FTP client, a paid, licence-keyed package that is not used here.
// It holds only the members that PHPInstallerAPI.FTPWrapper calls and hands them on to FluentFTP.
// Commands the server refuses throw, as FTPWrapper and Form1 catch failures to fall back.
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using FluentFTP;
using FluentFTP.Exceptions;

namespace Rebex.Net
{
	public enum FtpState { Disconnected, Ready }

	public enum FtpTransferType { Ascii, Binary }

	public class FtpItem
	{
		public FtpItem(string name, bool isFile)
		{
			Name = name;
			IsFile = isFile;
		}

		public string Name { get; private set; }
		public bool IsFile { get; private set; }
	}

	public class FtpList : IEnumerable
	{
		private readonly List<FtpItem> items = new List<FtpItem>();

		internal void Add(FtpItem item)
		{
			items.Add(item);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		/// <summary>Names of the items that match a mask of * and ? wildcards.</summary>
		public string[] GetFiles(string mask)
		{
			Regex regex = new Regex("^" + Regex.Escape(mask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$");
			List<string> names = new List<string>();
			foreach (FtpItem item in items)
			{
				if (regex.IsMatch(item.Name))
					names.Add(item.Name);
			}
			return names.ToArray();
		}
	}

	public class Ftp
	{
		private readonly FtpClient client = new FtpClient();

		/// <summary>Milliseconds, for connecting and for every read and write.</summary>
		public int Timeout { get; set; }

		public FtpState State
		{
			get { return client.IsConnected ? FtpState.Ready : FtpState.Disconnected; }
		}

		public void Connect(string host, int port)
		{
			client.Host = host;
			client.Port = port;
		}

		/// <summary>FluentFTP connects and logs in as one step, so the connection is opened here.</summary>
		public void Login(string username, string password)
		{
			if (Timeout > 0)
			{
				client.Config.ConnectTimeout = Timeout;
				client.Config.ReadTimeout = Timeout;
				client.Config.DataConnectionConnectTimeout = Timeout;
				client.Config.DataConnectionReadTimeout = Timeout;
			}
			client.Credentials = new NetworkCredential(username, password);
			client.Connect();
		}

		public void SetTransferType(FtpTransferType type)
		{
			client.Config.UploadDataType = type == FtpTransferType.Ascii ? FtpDataType.ASCII : FtpDataType.Binary;
		}

		// Paths go out as raw commands: FluentFTP's own path checks refuse "..", which FTPWrapper sends.
		public void ChangeDirectory(string path)
		{
			Send("CWD " + path);
		}

		public string GetCurrentDirectory()
		{
			return client.GetWorkingDirectory();
		}

		public void CreateDirectory(string path)
		{
			Send("MKD " + path);
		}

		public void RemoveDirectory(string path)
		{
			Send("RMD " + path);
		}

		public void DeleteFile(string path)
		{
			Send("DELE " + path);
		}

		public void Site(string command)
		{
			Send("SITE " + command);
		}

		public void PutFile(string localPath, string remotePath)
		{
			if (client.UploadFile(localPath, remotePath, FtpRemoteExists.Overwrite) != FtpStatus.Success)
				throw new FtpException("Upload failed: " + localPath + " to " + remotePath);
		}

		/// <summary>The items of the current folder.</summary>
		public FtpList GetList()
		{
			FtpList list = new FtpList();
			foreach (FtpListItem item in client.GetListing())
				list.Add(new FtpItem(item.Name, item.Type == FtpObjectType.File));
			return list;
		}

		public void Disconnect()
		{
			client.Disconnect();
		}

		private void Send(string command)
		{
			FtpReply reply = client.Execute(command);
			if (!reply.Success)
				throw new FtpCommandException(reply);
		}
	}
}
