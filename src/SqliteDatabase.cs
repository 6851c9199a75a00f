using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// Sqliteデータベース
/// </summary>
public class SqliteDatabase
{
	private string path;

	/// <summary>
	/// The file is kept in persistentDataPath; a missing one is made from the schema in StreamingAssets.
	/// </summary>
	public SqliteDatabase(string dbName)
	{
		path = Path.Combine(Application.persistentDataPath, dbName);

		if (!File.Exists(path))
		{
			using (SqliteConnection connection = Open())
			{
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, Path.ChangeExtension(dbName, ".sql")));
				command.ExecuteNonQuery();
			}
		}
	}

	private SqliteConnection Open()
	{
		SqliteConnection connection = new SqliteConnection("Data Source=" + path + ";Pooling=False");
		connection.Open();
		return connection;
	}

	/// <summary>
	/// Runs the statement; INTEGER comes back as int, TEXT as string, NULL as null.
	/// </summary>
	public DataTable ExecuteQuery(string query)
	{
		DataTable table = new DataTable();

		try
		{
			using (SqliteConnection connection = Open())
			{
				SqliteCommand command = connection.CreateCommand();
				command.CommandText = query;

				using (SqliteDataReader reader = command.ExecuteReader())
				{
					for (int i = 0; i < reader.FieldCount; i++)
					{
						table.Columns.Add(reader.GetName(i));
					}

					while (reader.Read())
					{
						object[] values = new object[reader.FieldCount];
						for (int i = 0; i < reader.FieldCount; i++)
						{
							object value = reader.GetValue(i);
							values[i] = value is long ? (object)Convert.ToInt32(value) : value is DBNull ? null : value;
						}
						table.AddRow(values);
					}
				}
			}
		}
		catch (Microsoft.Data.Sqlite.SqliteException e)
		{
			throw new global::SqliteException(e.Message);
		}

		return table;
	}
}
