/*
 * Keeps one channel/station table in memory and stores it in a single file under the common
 * application data folder, either as DataContract XML (Load, Save) or as semicolon-separated text
 * lines (LoadTxt, SaveTxt). Every method creates the folder first if it is missing. When the file
 * is absent, each loader first writes it from the table currently held and then reads it back.
 * Import overwrites the stored file with an outside one and parses it as text, and Export copies
 * the stored file out. Errors are swallowed: the bool methods return false and the void ones
 * return silently.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace WebTV
{
	public class clsChannelOrStationTablePointer
	{
		/// <summary>
		/// Shared by every method. It stays null until CreateNew, Load or LoadTxt assigns it.
		/// </summary>
		public clsChannelOrStationTable ChannelOrStationTable;

		public void CreateNew()
		{
			ChannelOrStationTable = new clsChannelOrStationTable();
		}
		/// <summary>
		/// Returns false on any exception, including a failure to create the folder or the seed
		/// file.
		/// </summary>
		public bool Load()
		{
			try
			{
				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV")) { Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV"); }

				if (!File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV\ChannelsAndStations.lst")) { Save(); }

				// Any read or deserialization failure returns false and leaves the existing table
				// untouched, and the file is closed all the same.
				using (Stream objStreamFile = File.Open(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV\ChannelsAndStations.lst", FileMode.Open))
				{
					DataContractSerializer objSerializer = new DataContractSerializer(typeof(clsChannelOrStationTable));

					ChannelOrStationTable = (clsChannelOrStationTable)objSerializer.ReadObject(objStreamFile);

					objStreamFile.Close();
				}
			}
			catch { return false; }

			return true;
		}
		/// <summary>
		/// FileMode.Create truncates an existing file, so the file holds only the XML of the
		/// current table.
		/// </summary>
		public bool Save()
		{
			try
			{
				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV")) { Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV"); }

				Stream objStreamFile = File.Open(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV\ChannelsAndStations.lst", FileMode.Create);
				DataContractSerializer objSerializer = new DataContractSerializer(typeof(clsChannelOrStationTable));

				objSerializer.WriteObject(objStreamFile, ChannelOrStationTable);

				objStreamFile.Close();
			}
			catch { return false; }

			return true;
		}

		public void LoadTxt()
		{
			try
			{
				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV")) { Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV"); }

				if (!File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV\ChannelsAndStations.lst")) { SaveTxt(); }

				using (StreamReader SR = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV\ChannelsAndStations.lst"))
				{
					// The table is replaced only after the reader has opened. A file with no valid
					// lines therefore yields an empty table. A failure partway through keeps the
					// rows read before it.
					CreateNew();

					while (SR.Peek() >= 0)
					{
						string Line = SR.ReadLine();

						// A line must split into four non-empty fields. The fourth keeps any
						// further ';', as a stream address may hold one.
						string[] Parts = Line.Split(new char[] {';'}, 4);

						// Emptiness is tested before trimming. A field of only spaces passes and
						// is then stored as an empty string.
						if (Parts.Length == 4 && !string.IsNullOrEmpty(Parts[0]) && !string.IsNullOrEmpty(Parts[1]) && !string.IsNullOrEmpty(Parts[2]) && !string.IsNullOrEmpty(Parts[3]))
						{
							Parts[0] = Parts[0].Trim();
							Parts[1] = Parts[1].Trim();
							Parts[2] = Parts[2].Trim();
							Parts[3] = Parts[3].Trim();

							ChannelOrStationTable.Add(new clsRowInChannelOrStationTable(Parts[1], Parts[2], Parts[3], Parts[0] == "1"));
						}
					}

					SR.Close();
				}
			}
			catch { }
		}
		/// <summary>
		/// Writes nothing but an empty file when the table or its rows are null. Rows missing a
		/// type, name or URL are skipped and are lost at the next load.
		/// </summary>
		public void SaveTxt()
		{
			try
			{
				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV")) { Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV"); }

				using (StreamWriter Writer = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV\ChannelsAndStations.lst"))
				{
					if (ChannelOrStationTable != null)
					{
						var Rows = ChannelOrStationTable.GetRowsInChannelOrStationTable();

						if (Rows != null)
						{
							foreach (var Row in Rows)
							{
								if (!string.IsNullOrEmpty(Row.TVOrRadio) && !string.IsNullOrEmpty(Row.ChannelOrStationName) && !string.IsNullOrEmpty(Row.ChannelOrStationUrl))
								{
									string TxtIsInFavorites = string.Empty;
									if (Row.IsInFavorites) { TxtIsInFavorites = "1"; } else { TxtIsInFavorites = "0"; }

									Writer.WriteLine(TxtIsInFavorites + "; " + Row.TVOrRadio + "; " + Row.ChannelOrStationName + "; " + Row.ChannelOrStationUrl);
								}
							}
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// The stored file is overwritten before parsing. Because LoadTxt swallows its own errors,
		/// this returns true even when the copied file yields no rows.
		/// </summary>
		public bool Import(string fileName)
		{
			try
			{
				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV")) { Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV"); }

				File.Copy(fileName, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV\ChannelsAndStations.lst", true);

				LoadTxt();
			}
			catch { return false; }

			return true;
		}
		/// <summary>
		/// The stored file is copied byte for byte, so the export holds text or XML, whichever
		/// format was written last.
		/// </summary>
		public bool Export(string fileName)
		{
			try
			{
				if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV")) { Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV"); }

				// An existing file is overwritten; the caller's dialog has asked before.
				File.Copy(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\SoftCollection Web TV\ChannelsAndStations.lst", fileName, true);
			}
			catch { return false; }

			return true;
		}
	}
}
