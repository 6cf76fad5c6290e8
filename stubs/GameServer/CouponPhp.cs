// Stand-in for the game's server: Coupon.php (coupon codes).
namespace GameServer;

static class CouponPhp
{
	// The coupon table (codes are case-sensitive):
	//   IDOLMONEY  → money coupon: 10,000,000 money   (answer kind 0; the client then sends update_money)
	//   IDOLRUBY   → ruby coupon: 50 rubies            (answer kind 1; the client then sends update_money)
	//   IDOLSTAR   → idol coupon: rank 4 (S) "클로버 소녀 슈미", face 8, skill 7 (answer kind 2; the scout page makes it)
	//   IDOL2016   → expired                           → "333"
	//   any other code (also "idolmoney")             → "444" (invalid)
	//   a code this user already used                 → "222"
	//   a code another user already used on this device (same qAdid) → "555"
	public static Dictionary<string, Coupon> Table()
	{
		var list = new[]
		{
			new Coupon { Code = "IDOLMONEY", Kind = 0, Amount = 10000000, Message = "축하합니다!<br>1000만을 받았습니다." },
			new Coupon { Code = "IDOLRUBY", Kind = 1, Amount = 50, Message = "축하합니다!<br>루비 50개를 받았습니다." },
			new Coupon { Code = "IDOLSTAR", Kind = 2, Amount = 1, Message = "축하합니다!<br>S급 아이돌 슈미를 영입할 수 있습니다.",
				Rank = 4, Face = 8, Name = "슈미", Title = "클로버 소녀", Skill = 7 },
			new Coupon { Code = "IDOL2016", Kind = 0, Amount = 1000000, Expired = true, Message = "기간이 끝난 쿠폰입니다." },
		};
		return list.ToDictionary(c => c.Code);
	}

	public static string Answer(State s, Query q)
	{
		User me = s.Find(q["qID"]);
		if (me == null || q["Type"] != "enter_code2") return "error";

		if (!s.Coupons.TryGetValue(q["qCode"].Trim(), out Coupon c)) return "444";
		if (c.Expired) return "333";
		if (c.UsedBy.Contains(me.Id)) return "222";
		string adid = q["qAdid"];
		bool device = adid.Length > 0 && adid != "0";
		if (device && c.UsedOn.Contains(adid)) return "555";
		c.UsedBy.Add(me.Id);
		if (device) c.UsedOn.Add(adid);

		// ok▼message▼code▼kind▼amount[▼rank▼face▼name▼title▼skill] ([0] and [2] are not read)
		string answer = string.Join("▼", "ok", c.Message, c.Code, c.Kind, c.Amount);
		if (c.Kind == 2)
			answer += "▼" + string.Join("▼", c.Rank, c.Face, c.Name, c.Title, c.Skill);
		return answer;
	}
}
