// Stand-in for the game's server: Character.php (the user's idols).
// CHAR rows are built by Idol.Row(). `Key` is never checked. Error answers never contain "ok".
namespace GameServer;

static class CharacterPhp
{
	// Sell values by rank (the client's ChoPage/StrongPage SELL_x_RANK): C, B, A, S, SS.
	public static long SellValue(int rank) => rank switch { 1 => 100000, 2 => 500000, 3 => 1000000, _ => 2000000 };

	public static string Answer(State s, Query q)
	{
		User me = s.Find(q["qID"]);
		if (me == null)
			return q["Type"] == "load_ch_rank" ? "" : "error";
		Idol idol = me.Idol(q.Int("qNum", -1));

		switch (q["Type"])
		{
			case "load_ch":
				// CHAR◀CHAR◀…◀ok ("ok" alone with no idols); the main screen requires the "ok"
				return State.Rows(me.Idols.OrderBy(i => i.Num).Select(i => i.Row())) + "ok";

			case "load_ch_rank":
			{
				User other = s.FindByNick(q["qNick"]);
				return other == null ? "" : State.Rows(other.Idols.OrderBy(i => i.Num).Select(i => i.Row()));
			}

			case "create_ch":
				s.AddIdol(me, FromQuery(q));
				return "ok";

			case "delete_ch":
				// Sale through a transfer-offer news: money += qPoint; qLevel/qExp are the client's values
				// (qPoint is sent empty for 0).
				if (idol == null) return "already";
				me.Idols.Remove(idol);
				me.Money += q.Long("qPoint");
				if (q.Has("qLevel")) me.Level = Math.Max(1, q.Int("qLevel", me.Level));
				if (q.Has("qExp")) me.Exp = q.Long("qExp");
				return State.Account(me);

			case "delete_ch2":
				// Release from the member list: money += qPoint.
				if (idol == null) return "error";
				me.Idols.Remove(idol);
				me.Money += q.Long("qPoint");
				return State.Account(me);

			case "delete_ch_muti2":
				// One enhancement material.
				if (idol == null) return "error";
				me.Idols.Remove(idol);
				return "ok";

			case "delete_ch_muti_update":
			{
				// Enhancement cost: qMinor 1 subtracts qPoint from money.
				long cost = q.Long("qPoint");
				me.Money = Math.Max(0, me.Money + (q.Int("qMinor", 1) == 1 ? -cost : cost));
				return State.Account(me);
			}

			case "strong_ch2":
				// Success: step = qStep. Defeat (qDefeat=1, at step >= 10): the client says the step drops to 5.
				if (idol == null) return "error";
				idol.Step = q.Int("qDefeat") == 1 ? 5 : Math.Clamp(q.Int("qStep", idol.Step), 0, 15);
				return "ok";

			case "get_step":
				return idol == null ? "error" : "ok◀" + idol.Step;

			case "cho_ch":
			{
				// Transcend: the material qMar goes, live + 1 (max 10). The client checks but never sends the
				// cost it shows (material's sell value + 100,000 for C..S, + 200,000 for SS); it is taken here.
				Idol mat = me.Idol(q.Int("qMar", -1));
				if (idol == null || mat == null || mat == idol || idol.Live >= 10) return "error";
				long cost = SellValue(mat.Rank) + (mat.Rank >= 5 ? 200000 : 100000);
				if (me.Money < cost) return "error";
				me.Money -= cost;
				me.Idols.Remove(mat);
				idol.Live++;
				return "ok◀" + idol.Live;
			}

			case "update_ch_love":
				if (idol == null) return "error";
				switch (q.Int("qMinor"))
				{
					case 0: idol.Love = Math.Min(100, idol.Love + 1); return "ok";
					case 1: idol.Love--; return "ok";
					case 2:
						// Gift (명품백): costs 10 stars, affection + 30 (max 100). ok◀love◀star
						if (me.Star < 10) return "error";
						me.Star -= 10;
						idol.Love = Math.Min(100, idol.Love + 30);
						return "ok◀" + idol.Love + "◀" + me.Star;
				}
				return "error";

			case "update_ch_lock":
				// The client sends qSound=0 (unlock) / 1 (lock).
				if (idol == null) return "error";
				idol.Sound = q["qSound"].StartsWith("1") ? 1 : 0;
				return "ok";

			case "update_ch_stat2":
				// Stat dice: new base stats, money -= qMoney.
				if (idol == null) return "error";
				if (me.Money < q.Long("qMoney")) return "error";
				me.Money -= q.Long("qMoney");
				idol.Stats = Stats(q);
				return State.Account(me);

			case "update_ch_face":
				if (idol == null) return "error";
				idol.Face = q.Int("qFace", idol.Face);
				s.AddFace(me, idol.Face);
				return State.Account(me);

			case "update_ch_skill":
				if (idol == null) return "error";
				idol.Skill = q.Int("qSkill", idol.Skill);
				return State.Account(me);

			case "change_ch_name":
			{
				// qType 0: money -= qMoney (random name); qType 1: rubies -= qMoney (own name).
				if (idol == null) return "error";
				long cost = q.Long("qMoney");
				if (q.Int("qType") == 1)
				{
					if (me.Cash < cost) return "error";
					me.Cash -= (int)cost;
				}
				else
				{
					if (me.Money < cost) return "error";
					me.Money -= cost;
				}
				idol.Name = State.Clean(q["qName"]);
				return State.Account(me);
			}

			case "clear_place":
				if (idol == null) return "error";
				idol.Place = 0;
				return "ok";

			case "update_place":
			{
				// The member list puts idol qNum in team place qPlace (1-5); the idol there goes back to the reserve.
				int place = q.Int("qPlace");
				if (idol == null || place < 1 || place > 5) return "error";
				foreach (Idol there in me.Idols.Where(i => i.Place == place)) there.Place = 0;
				idol.Place = place;
				return "ok";
			}
		}
		return "error";
	}

	/// <summary>An idol from qName, qRank, qStatA..G, qSkill, qFace, qSound, qTitle (create_ch, get_ch).</summary>
	public static Idol FromQuery(Query q) => new Idol
	{
		Name = q["qName"],
		Title = q["qTitle"],
		Rank = Math.Clamp(q.Int("qRank", 1), 1, 5),
		Stats = Stats(q),
		Skill = q.Int("qSkill"),
		Face = q.Int("qFace"),
		Sound = q.Int("qSound") == 1 ? 1 : 0,
	};

	static int[] Stats(Query q) => new[] { q.Int("qStatA"), q.Int("qStatB"), q.Int("qStatC"), q.Int("qStatD"),
		q.Int("qStatE"), q.Int("qStatF"), q.Int("qStatG") };
}
