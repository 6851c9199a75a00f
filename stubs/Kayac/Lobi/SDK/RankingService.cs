// Stand-in for the ranking service (a game's server), not rebuilt: it keeps in memory each
// account's name and its best score on each board, with only what RankingManager calls.
using System.Collections.Generic;
using System.Linq;

namespace Kayac.Lobi.SDK
{
	public static class RankingService
	{
		class Account
		{
			public string name;
			public readonly Dictionary<string, long> best = new Dictionary<string, long>();
		}

		static readonly List<Account> accounts = new List<Account>();

		// Answers the new account's id.
		public static int SignUp(string name)
		{
			accounts.Add(new Account { name = name });
			return accounts.Count;
		}

		public static void ChangeName(int account_id, string name) { accounts[account_id - 1].name = name; }

		public static void SendScore(int account_id, string board, long score)
		{
			Account a = accounts[account_id - 1];
			if (!a.best.TryGetValue(board, out long best) || score > best) { a.best[board] = score; }
		}

		// One more than the accounts with a better best on that board.
		public static int GetRank(int account_id, string board)
		{
			long mine = accounts[account_id - 1].best[board];
			return 1 + accounts.Count(a => a.best.TryGetValue(board, out long best) && best > mine);
		}
	}
}
