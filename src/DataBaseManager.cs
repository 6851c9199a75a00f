/*
 * Stores game data in a SQLite database through a singleton that survives scene loads, with a few
 * small table types that hold query results. The Main table holds values read and written by
 * column name, and only the first result row is read back; the Charactor table holds one row per
 * character number with its EXP. Each method builds a query string and runs it through
 * SqliteDatabase.ExecuteQuery, which returns a DataTable of DataRow dictionaries keyed by column
 * name. Levels come from passing stored EXP to CommonManager.getLevel, and getCharaList reads
 * CommonManager's current character number to leave it out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DataBaseManager : SingletonMonoBehaviour<DataBaseManager>
{

	private SqliteDatabase sqlDB;


	private void Awake()
	{
		Debug.Log("databasemanger_awake");

		// A duplicate removes only this component and returns before opening the database, so only
		// the singleton holds sqlDB.
		if (this != Instance)
		{
			Destroy(this);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		sqlDB = new SqliteDatabase("janken.db");


	}

	//数値更新
	public void setData(string field, int val)
	{
		String query = "update Main set " + field + " = " + val.ToString();
		sqlDB.ExecuteQuery(query);
	}

	//文字更新
	public void setData(string field, string val)
	{
		// Single quotes are doubled so the text stays one quoted SQL value, and null is written as
		// empty text.
		String query = "update Main set " + field + " = '" + (val ?? string.Empty).Replace("'", "''") + "'";
		sqlDB.ExecuteQuery(query);
	}

	//時刻更新
	public void setData(string field, DateTime val)
	{
		String query = "update Main set " + field + " = '" + val + "'";
		sqlDB.ExecuteQuery(query);
	}

	//data取得
	public int getData(string field)
	{
		String query = "select " + field + " from Main";
		DataTable result = sqlDB.ExecuteQuery(query);

		// The int cast unboxes, so the stored value must come back boxed as an int, or the cast
		// throws.
		return (int)(result.Rows[0][field]);
	}

	//data取得
	public string getString(string field)
	{
		String query = "select " + field + " from Main";
		DataTable result = sqlDB.ExecuteQuery(query);

		return (string)(result.Rows[0][field]);
	}

	//レベル取得
	public float getCharaLevel(int no)
	{
		//対象キャラ取得
		string query = "select * from Charactor Where no = " + no;

		DataTable result = sqlDB.ExecuteQuery(query);

		int exp = -1;

		// exp stays -1 when no row matches, so an unregistered character returns -1f instead of a
		// level.
		if (result.Rows.Count >= 1) { exp = (int)result.Rows[0]["EXP"]; }

		if (exp != -1) { return CommonManager.Instance.getLevel(exp); }
		
		//取れなかったら-1
		return -1f;
	}

	//登録
	public void insertChara(int no)
	{
		string query = "insert into Charactor values( " + no + ",1,0,0,0,0,0 )";

		sqlDB.ExecuteQuery(query);
	}

	//レベルセット
	public void setCharaLevel(int no, int level)
	{
		//更新
		string query = "update Charactor set exp = " + CommonManager.Instance.getLevelToExp(level) + " Where no = " + no;

		// level must be 2 to 10 to index exp_list: level 2 writes 5 EXP, and level 10 writes 3000.
		sqlDB.ExecuteQuery(query);
	}

	//経験値取得
	public int getCharaExp(int no)
	{
		//対象キャラ取得
		string query = "select * from Charactor Where no = " + no;

		DataTable result = sqlDB.ExecuteQuery(query);

		// Unlike getCharaLevel, this indexes row 0 without a count check, so an unknown number
		// throws.
		return (int)result.Rows[0]["EXP"];
	}

	//経験値追加
	public void setCharaExp(int no, int exp)
	{
		//更新
		string query = "update Charactor set exp = exp + " + exp + " Where no = " + no;

		// Adds to the stored EXP inside SQL; setCharaExpOverWrite below replaces it instead.
		sqlDB.ExecuteQuery(query);
	}

	//経験値変更
	public void setCharaExpOverWrite(int no, int exp)
	{
		//更新
		string query = "update Charactor set exp = " + exp + " Where no = " + no;

		sqlDB.ExecuteQuery(query);
	}

	public int getCharaCount()
	{
		string query = "select * from Charactor";

		DataTable result = sqlDB.ExecuteQuery(query);

		return result.Rows.Count;
	}

	//リグルゲーム用のキャラ取得。そんなにたくさんは取れないので問題ないと思う・・・
	public void getCharaList(List<KeyValuePair<int, int>> list)
	{
		list.Clear();

		string query = "select NO,EXP from Charactor where no !=" + CommonManager.Instance.getCharaNo();

		DataTable result = sqlDB.ExecuteQuery(query);

		for (int i = 0; i < result.Rows.Count; i++)
		{
			int no = (int)result.Rows[i]["NO"];
			// The fractional level is cut to an int: EXP 10 gives 2 + (10-5)/(16-5) ≈ 2.45 from
			// getLevel, stored as 2.
			int level = (int)CommonManager.Instance.getLevel((int)result.Rows[i]["EXP"]);

			Debug.Log("getCharaList_level=" + level);

			list.Add(new KeyValuePair<int, int>(no, level));
		}
	}
	public int getCharaRandom(int not_no = 0)
	{
		string query = "select NO from Charactor";

		// 0 means no exclusion, so every character can be drawn.
		if (not_no != 0) { query += " where no != " + not_no; }

		DataTable result = sqlDB.ExecuteQuery(query);

		if (result.Rows.Count == 0)
		{
			// 0 is returned when no character row exists.
			return 0;
		}

		return (int)result.Rows[UnityEngine.Random.Range(0,result.Rows.Count)]["NO"];
	}

}

public class DataRow : Dictionary<string, object>
{
	/// <summary>
	/// Hides the Dictionary indexer: a missing column reads as null instead of throwing, and a set
	/// adds or replaces the entry.
	/// </summary>
	public new object this[string column]
	{
		get
		{
			if (ContainsKey(column))
			{
				return base[column];
			}
			return null;
		}
		set
		{
			if (ContainsKey(column))
			{
				base[column] = value;
			}
			else
			{
				Add(column, value);
			}
		}
	}
}

public class DataTable
{
	public DataTable()
	{
		Columns = new List<String>();
		Rows = new List<DataRow>();
	}

	public List<String> Columns
	{
		get;
		set;
	}

	public List<DataRow> Rows
	{
		get;
		set;
	}
	public DataRow this[int row]
	{
		get
		{
			return Rows[row];
		}
	}

	public void AddRow(object[] values)
	{
		// Values map to columns by position, so the counts must match.
		if (values.Length != Columns.Count)
		{
			throw new IndexOutOfRangeException("The number of values in the row must match the number of column");
		}

		DataRow row = new DataRow();

		for (int ctr = 0; ctr <= values.Length - 1; ctr++)
		{
			row[Columns[ctr]] = values[ctr];
		}

		Rows.Add(row);
	}
}
