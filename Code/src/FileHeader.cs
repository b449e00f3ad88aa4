/*
 * Describes one entry of a packed data file (its index, name and size) and converts it to and from
 * the header line "index,name,size\n" in the system default encoding. ReadLine reads one such line
 * from a stream byte by byte, and ParseFileInfo fills an instance from it. Name and full path are
 * kept in step: setting either one recomputes the other, and bare names are resolved under the
 * database folder of the startup directory.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace Code
{
	public class FileHeader
	{
		#region 类变量
		/// <summary>
		/// 文件在数据包里的索引
		/// </summary>
		private int m_Index;
		/// <summary>
		/// 文件的大小
		/// </summary>
		private int m_FileSize;
		/// <summary>
		/// 文件的全路径，包括文件名及扩展名
		/// </summary>
		private string m_FileFullName = string.Empty;
		/// <summary>
		/// 文件名，仅为文件名和扩展名
		/// </summary>
		private string m_FileName = string.Empty;
		#endregion

		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public FileHeader()
		{ }

		/// <summary>
		/// 构造函数
		/// </summary>
		public FileHeader(int index, string fileName, int fileSize, bool fullFlag)
		{
			m_Index = index;
			m_FileSize = fileSize;
			if(fullFlag)
			{
				m_FileFullName = fileName;
				m_FileName = (new FileInfo(fileName)).Name;
			}
			else
			{
				m_FileName = fileName;
				m_FileFullName = Application.StartupPath + @"\database\" + fileName;
				// Collapses doubled separators, for example when fileName starts with '\'; a network
				// path keeps its leading "\\".
				m_FileFullName = (m_FileFullName.StartsWith(@"\\") ? @"\" : "") + m_FileFullName.Replace(@"\\", @"\");
			}
		}
		#endregion

		#region 属性
		/// <summary>
		/// 文件在数据包中的索引
		/// </summary>
		public int Index
		{
			get{ return m_Index; }
			set{ m_Index = value; }
		}

		/// <summary>
		/// 文件的全路径，包括文件名和扩展名
		/// </summary>
		public string FileFullName
		{
			get{ return m_FileFullName; }
			set
			{
				m_FileFullName = value;
				m_FileName = (new FileInfo(value)).Name;
			}
		}

		/// <summary>
		/// 文件名，仅为文件名和扩展名（可自动解析文件的全路径名）
		/// </summary>
		public string FileName
		{
			get{ return m_FileName; }
			set
			{
				m_FileName = value;
				m_FileFullName = Application.StartupPath + @"\database\" + value;
				m_FileFullName = (m_FileFullName.StartsWith(@"\\") ? @"\" : "") + m_FileFullName.Replace(@"\\", @"\");
			}
		}

		/// <summary>
		/// 文件的大小
		/// </summary>
		public int FileSize
		{
			get{ return m_FileSize; }
			set{ m_FileSize = value; }
		}
		#endregion

		#region 方法
		/// <summary>
		/// 获得文件头的单行字节数组
		/// </summary>
		public byte[] GetHeadLineBytes()
		{
			string data = m_Index.ToString() +
				"," + m_FileName + 
				"," + m_FileSize.ToString() + "\n";
			// For example, index 3, name a.txt and size 120 give "3,a.txt,120\n". A name
			// containing a comma would split into four fields, which ParseFileInfo rejects.
			return System.Text.Encoding.Default.GetBytes(data);
		}

		/// <summary>
		/// 分析单行的文件名信息
		/// </summary>
		public bool ParseFileInfo(string fileInfo)
		{
			bool state = false;
			try
			{
				if(!string.IsNullOrEmpty(fileInfo))
				{
					string[] sps = fileInfo.Split(',');
					// Exactly three comma-separated fields are accepted; any other count returns
					// false.
					if(sps != null && sps.Length == 3)
					{
						string fullName = Application.StartupPath + @"\database\" + sps[1];
						fullName = (fullName.StartsWith(@"\\") ? @"\" : "") + fullName.Replace(@"\\", @"\");
						// The resolved path is checked before any field is assigned, so a name
						// like ..\x that leaves the database folder returns false.
						if(!IsInDatabaseFolder(fullName))
						{
							return false;
						}
						Index = Convert.ToInt32(sps[0]);
						m_FileName = sps[1];
						m_FileFullName = fullName;
						m_FileSize = Convert.ToInt32(sps[2]);
						state = true;
					}
				}
			}
			catch
			{
				// A non-numeric or out-of-range index or size makes Convert.ToInt32 throw, and
				// that ends up here as false.
				state = false;
			}
			return state;
		}

		/// <summary>
		/// 判断路径是否位于数据库目录之内
		/// </summary>
		private static bool IsInDatabaseFolder(string fullName)
		{
			string baseDir = Path.GetFullPath(Application.StartupPath + @"\database\");
			// The trailing separator stops a sibling folder such as databaseX from passing the
			// prefix test.
			if(!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseDir += Path.DirectorySeparatorChar;
			}
			string target = Path.GetFullPath(fullName);
			// GetFullPath resolves .. segments first. The length test rejects the database folder
			// itself, and case is ignored.
			return target.Length > baseDir.Length &&
				target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// 读取打包文件中单行数据（文件名部分）
		/// </summary>
		public static string ReadLine(FileStream fs)
		{
			string line = string.Empty;
			byte[] bFileInfo = new byte[4 * 1024];

			byte read = 0x00;
			byte end = 0x0a;
			int readNum = 0;

			// Stops after the 0x0a byte is stored, or after 4096 bytes.
			while(read != end)
			{
				if(readNum >= (4 * 1024))
				{
					//异常
					break;
				}
				read = (byte) fs.ReadByte();
				bFileInfo[readNum] = read ;
				readNum++;
			}
			// readNum - 1 drops the last stored byte, which is the newline in the normal case.
			return Encoding.Default.GetString(bFileInfo , 0 , readNum - 1);
		}
		#endregion
	}
}
