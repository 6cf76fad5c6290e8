// Stand-in for the game's server: Checkj.php (credit after an in-app purchase; no receipt is checked).
namespace GameServer;

static class CheckjPhp
{
	public static string Answer(State s, Query q)
	{
		User me = s.Find(q["qID"]);
		if (me == null || q["Type"] != "get_ch") return "error";

		// Rubies qRuby, money qMoney, and as many star points as rubies (stars come from ruby-shop purchases).
		// qType 1 (package) also brings the idol described by the other parameters.
		int ruby = q.Int("qRuby");
		me.Cash += ruby;
		me.Star += ruby;
		me.Money += q.Long("qMoney");
		if (q.Int("qType") == 1)
			s.AddIdol(me, CharacterPhp.FromQuery(q));
		// ok◀money◀cash◀starpoint (RubyPage reads [2] and [3], PackagePage [1] and [2])
		return "ok◀" + me.Money + "◀" + me.Cash + "◀" + me.Star;
	}
}
