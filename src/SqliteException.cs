/*
 * Plain Exception subclass that only passes its message to the base class.
 */
using System;

/// <summary>
/// Sqlite例外
/// </summary>
public class SqliteException : Exception
{
	public SqliteException(string message)
			: base(message)
	{
	}
}
