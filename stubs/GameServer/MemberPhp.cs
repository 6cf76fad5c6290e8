// Stand-in for the game's server: Member.php (account, daily counters, trophies, collection, ranking).
// `Key` is never checked. Error answers never contain "ok" (the client's success test).
namespace GameServer;

static class MemberPhp
{
	public static string Answer(State s, Query q)
	{
		switch (q["Type"])
		{
			case "server_open":
				// ok◀open◀version◀text; open 1 = maintenance (the client shows the text and quits)
				return s.Maintenance ? "ok◀1◀" + s.Version + "◀" + State.Clean(s.MaintenanceText) : "ok◀0◀" + s.Version + "◀";
			case "userExist":
			{
				User u = s.Find(q["qID"]);
				return u != null ? "ok◀" + u.Nick : "no";
			}
			case "join":
				return Join(s, q);
			case "get_rank":
				return State.Rows(s.ByPoint().Select(u => u.Point + "▼" + u.Nick));
			case "get_rank2":
				return State.Rows(s.ByLevel().Select(u => u.Level + "▼" + u.Nick));
		}

		User me = s.Find(q["qID"]);
		if (me == null)
			return q["Type"] == "applogin" ? "222" : "error";

		switch (q["Type"])
		{
			case "applogin":
				// First login of a day: reset the daily counters and answer "update" (the client then calls get_news).
				if (me.LastDay != s.Today)
				{
					me.LastDay = s.Today;
					me.BossCount = me.TmCount = me.LoveCount = me.UnityAD = me.UserAD = 0;
					me.RankReward = 1;
					return "update";
				}
				return me.News.Count > 0 ? "ok" + me.News.Count : "ok";

			case "loaddon":
			case "loaddonmem":
				return State.Account(me);

			case "update_money":
				return UpdateMoney(me, q);

			case "update_tm":
				me.TmCount++;
				return "ok◀" + me.TmCount;

			case "update_boss":
				me.BossCount++;
				return State.Account(me);

			case "update_boss_minor":
			{
				int cost = q.Int("qMoney");
				if (me.Cash < cost) return "error";
				me.Cash -= cost;
				me.BossCount++;
				return State.Account(me);
			}

			case "unityad":
				me.UnityAD++;
				return State.Account(me);

			case "update_talk":
			{
				// Answers the count before this talk, so 10 talks a day are possible (the client stops at >= 10).
				int before = me.LoveCount;
				if (me.LoveCount < 10) me.LoveCount++;
				return "ok◀" + before;
			}

			case "update_talk_minor":
				// Recharge of the daily talks; the cost is not sent by the client: 10 rubies here.
				if (me.Cash < 10) return "error";
				me.Cash -= 10;
				me.LoveCount = 0;
				return "ok◀" + me.Cash + "◀" + me.LoveCount;

			case "load_trophy":
				return State.Rows(Enumerable.Range(1, 10).Select(t => t + "▼" + me.TrophyProgress[t] + "▼" + me.TrophyFlag(t)));

			case "update_trophy":
			{
				int t = q.Int("qType");
				if (t < 1 || t > 10 || me.TrophyFlag(t) != 0) return "error";
				me.TrophyClaimed[t] = true;
				me.Cash += q.Int("qMoney");
				return State.Account(me);
			}

			case "load_dogam":
				return State.Rows(me.Dogams.Values.OrderBy(d => d.Num).Select(d => d.Num + "▼" + d.Face + "▼" + d.Reward));

			case "update_dogam":
			{
				if (!me.Dogams.TryGetValue(q.Int("qFace", -1), out Dogam d) || d.Reward != 0) return "error";
				d.Reward = 1;
				me.Cash += q.Int("qMoney");
				return State.Account(me);
			}

			case "load_rank":
				// ok◀cash◀point◀reward◀myRank (0-based place in get_rank's order)
				return "ok◀" + me.Cash + "◀" + me.Point + "◀" + me.RankReward + "◀" + s.ByPoint().IndexOf(me);

			case "reset_rank2":
				if (me.RankReward != 1) return "error";
				me.RankReward = 0;
				me.Cash += q.Int("qMoney");
				me.Star += q.Int("qStar");
				return State.Account(me);

			case "get_star":
				return "ok◀" + me.Star;
		}
		return "error";
	}

	static string Join(State s, Query q)
	{
		string id = q["qID"], nick = State.Clean(q["qNICK"]).Trim();
		if (id.Length == 0 || nick.Length == 0) return "333";  // "ID/password wrong"
		if (s.Find(id) != null) return "111";                  // "ID already exists"
		if (s.FindByNick(nick) != null) return "222";          // "team name already exists"
		s.AddUser(id, nick, q["qADID"]);
		return "ok";
	}

	// qType 0 money, 1 rubies, 2 rank points; qMinor 0 add, 1 subtract; qLevel/qExp (when sent) are stored.
	// Subtracting more money or rubies than the user has is refused; points stop at 0 (battle-quit penalty).
	static string UpdateMoney(User u, Query q)
	{
		long amount = q.Long("qMoney");
		bool minus = q.Int("qMinor") == 1;
		switch (q.Int("qType"))
		{
			case 0:
				if (minus && u.Money < amount) return "error";
				u.Money += minus ? -amount : amount;
				break;
			case 1:
				if (minus && u.Cash < amount) return "error";
				u.Cash += (int)(minus ? -amount : amount);
				break;
			case 2:
				u.Point = (int)Math.Max(0, u.Point + (minus ? -amount : amount));
				break;
			default:
				return "error";
		}
		if (q.Has("qLevel")) u.Level = Math.Max(1, q.Int("qLevel", u.Level));
		if (q.Has("qExp")) u.Exp = Math.Max(0, q.Long("qExp", u.Exp));
		return State.Account(u);
	}
}
