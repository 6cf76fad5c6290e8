// Stand-in for the game's server: News.php (the user's news list and the news it generates).
// News text is Korean and uses the client's placeholders on purpose: mm = team, cc = manager, ch = the row's idol,
// eeh = the other team, tt = an agency, lc = a place, val / money / ruby = the row's val / amount
// (with eg/er/en/ew for the particles 이·가 / 을·를 / 은·는 / 와·과). `Key` is never checked.
// The "unread count" is the number of news rows the user still has (delete_news removes one).
namespace GameServer;

static class NewsPhp
{
	public static string Answer(State s, Query q)
	{
		string type = q["Type"];
		User me = s.Find(q["qID"]);
		if (me == null)
			return type == "get_my_news" || type == "get_news_first" ? "" : "error";

		switch (type)
		{
			case "get_news":
				// Daily news on the first login of a day: qCount (1 or 2) rows.
				for (int i = 0; i < Math.Clamp(q.Int("qCount", 1), 1, 5); i++)
					s.AddNews(me, Daily(s, me));
				return me.News.Count.ToString();

			case "get_news_first":
				// Tutorial news for a new user, given once; the answer only has to be non-empty.
				if (!me.TutorialGiven)
				{
					me.TutorialGiven = true;
					foreach (NewsItem n in Tutorial())
						s.AddNews(me, n);
				}
				return me.News.Count.ToString();

			case "get_my_news":
				return State.Rows(me.News.Select(n => n.Row()));

			case "create_news":
			{
				NewsItem n = Create(s, me, q.Int("qType"), q);
				if (n == null) return "error";
				s.AddNews(me, n);
				return me.News.Count.ToString();
			}

			case "delete_news":
				me.News.RemoveAll(n => n.Id == q.Int("qNum", -1));
				return "ok";
		}
		return "error";
	}

	/// <summary>The first-run news page (GameScene forces 3 clicks before it closes). In list order:
	/// 1 "대표로 취임" (starts the intro talk) +1,000,000; 2 the scout news (button "스카웃 하러 가기", which the
	/// client only accepts as the 2nd click) +5,000,000, enough for the money scout; 3 "목표는 국내 아이돌 원탑"
	/// (the second talk) +30 rubies; 4 the shop news (button "증설 하러 가기") +1,000,000 for the first facility.</summary>
	static IEnumerable<NewsItem> Tutorial()
	{
		yield return new NewsItem
		{
			Type = 1, Amount = 1000000, Good = 1,
			Subject = "cc, mm 대표로 취임",
			Content = "ccen 오늘 mm의 대표로 취임했다. 기획팀은 취임 축하금으로 money을 보냈다.",
		};
		yield return new NewsItem
		{
			Type = 1, Amount = 5000000, Good = 1, Btn = "스카웃 하러 가기",
			Subject = "기획팀, 아이돌 스카웃 자금 지원",
			Content = "기획팀이 cc 대표에게 첫 아이돌을 스카웃할 자금 money을 보냈다. 어서 멤버를 스카웃해 보자!",
		};
		yield return new NewsItem
		{
			Type = 2, Amount = 30, Good = 1,
			Subject = "mm, 목표는 국내 아이돌 원탑",
			Content = "mmen 목표는 국내 아이돌 원탑이라고 밝혔다. 기획팀은 응원의 뜻으로 루비 ruby개를 보냈다.",
		};
		yield return new NewsItem
		{
			Type = 1, Amount = 1000000, Good = 1, Btn = "증설 하러 가기",
			Subject = "mm, 공연장 증설 계획 발표",
			Content = "mmen 더 많은 팬을 만나기 위해 공연장을 증설하기로 했다. 기획팀이 증설 자금 money을 보냈다.",
		};
	}

	/// <summary>One of four daily news: fan money (type 1), a photo shoot (type 10), rubies (type 2), a training camp (type 3, exp).</summary>
	static NewsItem Daily(State s, User u)
	{
		switch (s.Rng.Next(4))
		{
			case 0:
				return new NewsItem
				{
					Type = 1, Amount = 200000L * u.Level, Good = 1,
					Subject = "mm 팬클럽, 응원 후원금 전달",
					Content = "mm의 팬클럽이 멤버들을 응원하며 후원금 money을 보냈다.",
				};
			case 1:
				return new NewsItem
				{
					Type = 10, Amount = 300000L * u.Level, Good = 0,
					Subject = "mm, 잡지 화보 촬영",
					Content = "mmen 잡지 화보 촬영을 마치고 출연료 money을 받았다.",
				};
			case 2:
				return new NewsItem
				{
					Type = 2, Amount = 5, Good = 1,
					Subject = "기획팀, mm에 루비 지급",
					Content = "기획팀이 mm의 꾸준한 활동을 칭찬하며 루비 ruby개를 보냈다.",
				};
			default:
				return new NewsItem
				{
					Type = 3, Amount = 0, Good = 1, Val = u.Level + 2,
					Subject = "mm, lc로 합숙 떠나",
					Content = "mmen lc에서 합숙을 하며 팀 경험치 val을 얻었다.",
				};
		}
	}

	/// <summary>create_news: 3 exp after a show (qLevel), 5 transfer offer for one of the user's idols (qLevel),
	/// 6 audition of qName, 11 bigger concert hall, 12 first show, 14 tournament; other types get a plain
	/// row of that type (18/24/30/37: a battle challenge). Null (answer "error") when a transfer offer has no idol.</summary>
	static NewsItem Create(State s, User u, int type, Query q)
	{
		int level = Math.Max(1, q.Int("qLevel", u.Level));
		switch (type)
		{
			case 3:
				return new NewsItem
				{
					Type = 3, Amount = 0, Good = 1, Val = level + 2,
					Subject = "mm, 공연으로 경험을 쌓다",
					Content = "mmen 이번 공연으로 팀 경험치 val을 얻었다.",
				};
			case 5:
			{
				// An unlocked idol, one not on the team first.
				Idol idol = u.Idols.Where(i => i.Sound != 1).OrderBy(i => i.Place == 0 ? 0 : 1).ThenBy(i => s.Rng.Next()).FirstOrDefault();
				if (idol == null) return null;
				return new NewsItem
				{
					Type = 5, Amount = CharacterPhp.SellValue(idol.Rank) * 2 + level * 10000L, Good = 1,
					Name = idol.Name, Rank = idol.Rank, ChNum = idol.Num,
					Btn = "이적시키기", Btn2 = "거절하기",
					Subject = "tt, ch에게 이적 제의",
					Content = "tteg mm의 cher 이적료 money에 데려가고 싶다는 이적 제의를 보냈다.",
				};
			}
			case 6:
			{
				// Rank 1..4 (the client rolls the idol from it); the fee is the amount.
				int r = s.Rng.Next(100);
				int rank = r < 45 ? 1 : r < 80 ? 2 : r < 95 ? 3 : 4;
				long fee = rank switch { 1 => 500000, 2 => 1000000, 3 => 3000000, _ => 10000000 };
				string name = q["qName"].Length > 0 ? q["qName"] : "미나";
				return new NewsItem
				{
					Type = 6, Amount = fee, Good = 2, Name = name, Rank = rank,
					Btn = "영입하기", Btn2 = "거절하기",
					Subject = "ch, mm에 오디션 신청",
					Content = "아이돌 지망생 chen mm의 오디션에 지원했다. 영입 비용은 money이다.",
				};
			}
			case 11:
				return new NewsItem
				{
					Type = 11, Amount = 0, Good = 1,
					Subject = "mm, 공연장 크기 변경",
					Content = "mm의 공연장이 더 넓어졌다. 이제 더 많은 팬들이 공연을 보러 올 수 있다.",
				};
			case 12:
				return new NewsItem
				{
					Type = 12, Amount = 10, Good = 1,
					Subject = "mm, 첫 공연 성공",
					Content = "mmen 첫 공연을 성공적으로 마쳤다. 기획팀이 축하의 뜻으로 루비 ruby개를 보냈다.",
				};
			case 14:
				return new NewsItem
				{
					Type = 14, Amount = 0, Good = 0, Btn = "출전하기",
					Subject = "mm, 대회 출전!",
					Content = "mmen 아이돌 대회에 출전했다. 첫 상대는 eeh. 과연 우승할 수 있을까?",
				};
			case 18:
			case 24:
			case 30:
			case 37:
				return new NewsItem
				{
					Type = type, Amount = 0, Good = 0, Btn = "도전 받기",
					Subject = "eeh, mm에 도전장",
					Content = "eehen mm에게 팀 배틀을 신청했다.",
				};
			default:
				return new NewsItem
				{
					Type = type, Amount = 0, Good = 1,
					Subject = "mm 소식",
					Content = "mm에 새로운 소식이 도착했다.",
				};
		}
	}
}
