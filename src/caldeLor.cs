using System;
using System.IO;
using Microsoft.VisualBasic;
using System.Data.OleDb;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;

namespace caldeLor
{
	#region | Database Classes |
	namespace Database
	{
		public class MySQLAdapter
		{
			private string m_ConnStr;
			private MySqlCommand myCmd;

			/// <summary>
			/// The connection string to be used when connecting to the MySQL Database
			/// </summary>
			public string ConnectionString
			{
				get { return m_ConnStr; }
				set
				{
					m_ConnStr = value;
					// The command's connection follows, so a string set here is the one used.
					if (myCmd != null)
						myCmd.Connection.ConnectionString = value;
				}
			}

			/// <summary>
			/// Create a new MySQL Command instance
			/// </summary>
			public MySQLAdapter()
			{
				// The connection string must be set through ConnectionString before InsertReturnKey
				// or Update.
				this.ConnectionString = "Default";
				myCmd = new MySqlCommand();
				myCmd.Connection = new MySqlConnection();
			}

			/// <summary>
			/// Create a new MySQL Command Instance
			/// </summary>
			/// <param name="ConnStr">The connection string to be used when connecting to the database</param>
			public MySQLAdapter(String ConnStr)
			{
				m_ConnStr = ConnStr;
				try
				{
					myCmd = new MySqlCommand();
					myCmd.Connection = new MySqlConnection(m_ConnStr);
				}
				catch (MySqlException)
				{
				}
			}

			/// <summary>
			/// Performs an insert and returns the result of SELECT LAST_INSERT_ID();
			/// </summary>
			/// <param name="CommandText">The command text (INSERT) to be used along with the SQL</param>
			/// <returns></returns>
			public long InsertReturnKey(String CommandText)
			{
				// The INSERT returns no rows, so ExecuteScalar returns the id from the appended
				// SELECT.
				CommandText = CommandText.Insert(CommandText.Length, ";SELECT LAST_INSERT_ID();");
				myCmd.CommandText = CommandText;
				// LAST_INSERT_ID is per connection, so both statements must run in this one open
				// session.
				myCmd.Connection.Open();
				long iReturnVal;
				try
				{
					iReturnVal = System.Convert.ToInt64(myCmd.ExecuteScalar());
				}
				finally
				{
					// The connection is closed even when the command throws.
					myCmd.Connection.Close();
				}
				return iReturnVal;
			}

            public int Update(string CommandText)
            {
                myCmd.CommandText = CommandText;
                myCmd.Connection.Open();
                int iReturnVal;
                try
                {
                    // The result is the number of rows affected.
                    iReturnVal = myCmd.ExecuteNonQuery();
                }
                finally
                {
                    myCmd.Connection.Close();
                }
                return iReturnVal;
            }


            
        }


		public static class FileDB
		{
			public enum FileType
			{
				Image,
				Unknown
			}

			public static byte[] FileToByte(string path)
			{
				FileStream fileStream;

				// A missing or unopenable file gives an empty array rather than an exception, so
				// empty can also mean unreadable.
				try
				{
					fileStream = System.IO.File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				}
				catch (Exception)
				{
					return new byte[0] { };
				}

				if (fileStream != null)
				{
					byte[] fileContent = new byte[fileStream.Length];
					try
					{
						// The array's int length limits this to files under 2 GB. A read may return
						// fewer bytes than asked for, so it repeats until the end.
						int offset = 0, count;
						while (offset < fileContent.Length && (count = fileStream.Read(fileContent, offset, fileContent.Length - offset)) > 0)
							offset += count;
					}
					finally
					{
						fileStream.Dispose();
					}
					return fileContent;
                }
                else
                    return new byte[0] { };

			}


			public static byte[] FileToByte(System.Drawing.Image img)
			{
                byte[] fileContent;

				try
				{
					using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
						// Saving in RawFormat keeps the image's original encoding instead of
						// converting it.
						img.Save(ms, img.RawFormat);
						fileContent = ms.ToArray();
                        ms.Dispose();
						
                    }
                    
				}
				catch (Exception)
				{
					throw;
				}
				return fileContent;
			}


			public static object ByteToObject(byte[] byteArray, String extension)
			{
				System.IO.MemoryStream ms;
				// The dot is stripped and case folded, so ".JPG" and "jpg" match the same case.
				extension = extension.Replace(".", "");
				extension = extension.ToLower();
				FileType fileType;
				switch (extension)
				{
					case "bmp":
						fileType = FileType.Image;
						break;
					case "jpg":
						fileType = FileType.Image;
						break;
					case "gif":
						fileType = FileType.Image;
						break;
					case "tif":
						fileType = FileType.Image;
						break;
					case "tiff":
						fileType = FileType.Image;
						break;
					case "png":
						fileType = FileType.Image;
						break;
					case "jpeg":
						fileType = FileType.Image;
						break;
					// Unrecognised extensions return null rather than throwing.
					default:
						fileType = FileType.Unknown;
						break;
				}
				if (fileType == FileType.Image)
				{
					ms = new System.IO.MemoryStream(byteArray, true);
					ms.Write(byteArray, 0, byteArray.Length);
					System.Drawing.Image im;
					try
					{
						im = System.Drawing.Image.FromStream(ms, true);

					}
					catch
					{
                        ms.Dispose();
						// Data that cannot be decoded as an image is reported as "Invalid file".
						throw new Exception("Invalid file");
					}
                    // Image.FromStream needs its stream open for the image's lifetime.
                    return im;

				}
				else
					return null;
			}


			public static object ByteToObject(byte[] byteArray, FileType fileType)
			{
				System.IO.MemoryStream ms;
				if (fileType == FileType.Image)
				{
					ms = new System.IO.MemoryStream(byteArray, true);
					ms.Write(byteArray, 0, byteArray.Length);
					System.Drawing.Image im;
					try
					{
						im = System.Drawing.Image.FromStream(ms, true);

					}
					catch
					{
                        ms.Dispose();
						throw new Exception("Invalid file");
					}
                    // Image.FromStream needs its stream open for the image's lifetime.
                    return im;

				}
				else
					return null;
			}

			public static bool ByteToFile(byte[] byteArray, String filename)
			{
				
					bool ReturnVal = true;
					System.IO.MemoryStream ms = new System.IO.MemoryStream(byteArray, true);
					ms.Write(byteArray, 0, byteArray.Length);

                    try
                    {
                        // FileMode.Create makes the file, or truncates one that exists.
                        using (System.IO.FileStream fs = System.IO.File.Open(filename, System.IO.FileMode.Create))
                        {
                            fs.Write(byteArray, 0, byteArray.Length);
                        }
                    }
                    catch
                    {
                        ReturnVal = false;
                        ms.Dispose();
                        throw new Exception("Invalid file");
                    }
                    ms.Dispose();
                    return ReturnVal;

                
			}


		}

		
	}
	#endregion
}
