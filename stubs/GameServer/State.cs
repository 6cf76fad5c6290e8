// Stand-in for the game's server and the PlayFab sign-in service: the state it keeps in memory.
// Answers are built here too where several request types share a shape (ACCOUNT, CHAR rows, NEWSROW rows).
// Separators: '◀' (U+25C0) between records/fields, '▼' (U+25BC) inside a row; stored text never contains them.
namespace GameServer;

public sealed class State
{
	// Starting values of a new user (join). With the tutorial news (NewsPhp.Tutorial: +1,000,000, +5,000,000,
	// +30 rubies, +1,000,000) this covers the money scout (5,000,000), the 27-ruby scout and the first
	// facility in the shop (1,000,000).
	public const long StartMoney = 1000000;
	public const int StartCash = 30;
	public const int StartPoint = 0;
	public const int StartLevel = 1;
	public const int StartStar = 0;

	/// <summary>Trophy types 1..10 and the progress each needs (AchievePage.trophyGoals).</summary>
	public static readonly int[] TrophyMax = { 10, 100, 2, 10, 3, 30, 30, 3, 10, 10 };

	public bool Maintenance;
	public string MaintenanceText = Server.DefaultMaintenanceText;
	public string Version = "1";            // server_open [2]; the client compares it with its versionCode
	public string CouponTitleData = "1";    // PlayFab title data "coupon"

	public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
	public readonly Dictionary<string, Coupon> Coupons = CouponPhp.Table();
	public Random Rng = new Random();
	/// <summary>Days added to today's date: tests raise it to make applogin see a new day.</summary>
	public int DayOffset;
	public DateTime Today => DateTime.Now.Date.AddDays(DayOffset);

	int nextUser = 1, nextIdol = 1, nextNews = 1, nextItem = 1, nextDogam = 1, nextTicket = 1;

	public User Find(string id) => id != null && Users.TryGetValue(id, out User u) ? u : null;
	public User FindByNick(string nick) => Users.Values.FirstOrDefault(u => u.Nick == nick);

	public User AddUser(string id, string nick, string adid)
	{
		var u = new User
		{
			Seq = nextUser++, Id = id, Nick = Clean(nick), Adid = adid,
			Money = StartMoney, Cash = StartCash, Point = StartPoint, Level = StartLevel, Star = StartStar,
			LastDay = Today,
		};
		Users[id] = u;
		return u;
	}

	/// <summary>A new idol takes the first free team place 1..5 (0 when all are taken); a new face adds a
	/// claimable collection (dogam) row.</summary>
	public Idol AddIdol(User u, Idol idol)
	{
		idol.Num = nextIdol++;
		idol.Name = Clean(idol.Name);
		idol.Title = Clean(idol.Title);
		idol.Place = FreePlace(u);
		u.Idols.Add(idol);
		AddFace(u, idol.Face);
		return idol;
	}

	public void AddFace(User u, int face)
	{
		if (!u.Dogams.ContainsKey(face))
			u.Dogams[face] = new Dogam { Num = nextDogam++, Face = face, Reward = 0 };
	}

	public static int FreePlace(User u)
	{
		for (int p = 1; p <= 5; p++)
			if (!u.Idols.Any(i => i.Place == p))
				return p;
		return 0;
	}

	public NewsItem AddNews(User u, NewsItem n)
	{
		n.Id = nextNews++;
		n.Subject = Clean(n.Subject);
		n.Content = Clean(n.Content);
		n.Name = Clean(n.Name);
		u.News.Add(n);
		return n;
	}

	public Item AddItem(User u, Item item)
	{
		item.Id = nextItem++;
		u.Items.Add(item);
		return item;
	}

	public string NewTicket() => "TICKET-" + (nextTicket++);

	/// <summary>Users by rank points, highest first (get_rank order; load_rank's myRank is the index in it).</summary>
	public List<User> ByPoint() => Users.Values.OrderByDescending(u => u.Point).ThenBy(u => u.Seq).ToList();
	public List<User> ByLevel() => Users.Values.OrderByDescending(u => u.Level).ThenBy(u => u.Seq).ToList();

	/// <summary>ACCOUNT: ok◀money◀cash◀point◀level◀exp◀bosscount◀userAD◀unityAD◀tmcount◀lovecount◀dogamR◀trophyR◀starpoint</summary>
	public static string Account(User u) => string.Join("◀", "ok", u.Money, u.Cash, u.Point, u.Level, u.Exp,
		u.BossCount, u.UserAD, u.UnityAD, u.TmCount, u.LoveCount, u.DogamR, u.TrophyR, u.Star);

	/// <summary>Rows each followed by '◀' (list readers skip the last segment).</summary>
	public static string Rows(IEnumerable<string> rows) => string.Concat(rows.Select(r => r + "◀"));

	public static string Clean(string s) => (s ?? "").Replace("◀", "").Replace("▼", "");
}

public sealed class User
{
	public int Seq;                // join order (ties in the rankings)
	public string Id, Nick, Adid;  // Nick = team name (unique). The manager's own name never reaches the server.
	public long Money;
	public int Cash, Point, Level, Star;
	public long Exp;
	public int BossCount, UserAD, UnityAD, TmCount, LoveCount; // daily counters (reset by applogin on a new day)
	public int RankReward = 1;     // 1 = today's ranking reward not taken yet
	public DateTime LastDay;       // day of the last applogin (or of join)
	public bool TutorialGiven;
	public readonly List<Idol> Idols = new List<Idol>();
	public readonly List<NewsItem> News = new List<NewsItem>();
	public readonly List<Item> Items = new List<Item>();
	public readonly Dictionary<int, Dogam> Dogams = new Dictionary<int, Dogam>(); // by face
	public readonly int[] TrophyProgress = new int[11]; // [type 1..10]
	public readonly bool[] TrophyClaimed = new bool[11];

	public Idol Idol(int num) => Idols.FirstOrDefault(i => i.Num == num);

	/// <summary>load_trophy flag: 1 claimed, 0 claimable, -1 in progress.</summary>
	public int TrophyFlag(int type) =>
		TrophyClaimed[type] ? 1 : TrophyProgress[type] >= State.TrophyMax[type - 1] ? 0 : -1;

	public int DogamR => Dogams.Values.Any(d => d.Reward == 0) ? 0 : 1;
	public int TrophyR => Enumerable.Range(1, 10).Any(t => TrophyFlag(t) == 0) ? 0 : 1;
}

public sealed class Idol
{
	public int Num;
	public string Name = "", Title = "";
	public int Rank = 1;                   // 1=C 2=B 3=A 4=S 5=SS
	public int[] Stats = new int[7];       // A..G
	public int Skill, Face;
	public int Sound;                      // 1 = locked
	public int Step, Love, Live;
	public int Place;                      // 1..5 = team place, 0 = not placed

	/// <summary>CHAR: [0] (unread; the num again) ▼ num ▼ name ▼ rank ▼ statA..G ▼ skill ▼ face ▼ sound ▼ step ▼ love ▼ live ▼ place ▼ title</summary>
	public string Row() => string.Join("▼", Num, Num, Name, Rank, Stats[0], Stats[1], Stats[2], Stats[3], Stats[4],
		Stats[5], Stats[6], Skill, Face, Sound, Step, Love, Live, Place, Title);
}

public sealed class NewsItem
{
	public int Id;
	public string Subject = "", Content = "";
	public int Type;
	public long Amount;                    // always a long: the client parses it for every row
	public int Good = 1;                   // 1 gain, 2 loss, 0 neutral
	public string Qa1 = "9", Qa2 = "9";
	public string Btn = "9", Btn2 = "9";   // "9" = default OK label / no cancel button
	public string Name = "";
	public int Rank, Stat, Val, ChNum;
	public string Etc = "0", Etc2 = "0";   // Etc "1" would mean "already processed" to the client

	/// <summary>NEWSROW: id▼subject▼content▼type▼amount▼good▼qa1▼qa2▼btn▼btn2▼name▼rank▼stat▼val▼chnum▼etc▼etc2</summary>
	public string Row() => string.Join("▼", Id, Subject, Content, Type, Amount, Good, Qa1, Qa2, Btn, Btn2, Name,
		Rank, Stat, Val, ChNum, Etc, Etc2);
}

public sealed class Item
{
	public int Id;
	public string Name = "", Tag = "", Price = "0";
	public int Level, Type, Category;

	/// <summary>load_item row: x▼num▼name▼level▼tag▼price▼type▼category</summary>
	public string Row() => string.Join("▼", Id, Id, Name, Level, Tag, Price, Type, Category);
}

public sealed class Dogam
{
	public int Num, Face;
	public int Reward;                     // 0 = collected, reward claimable; 1 = claimed
}

public sealed class Coupon
{
	public string Code, Message;
	public int Kind;                       // 0 money, 1 ruby, 2 idol
	public long Amount;
	public bool Expired;
	public int Rank, Face, Skill;          // Kind 2
	public string Name = "", Title = "";
	public readonly HashSet<string> UsedBy = new HashSet<string>();   // user ids
	public readonly HashSet<string> UsedOn = new HashSet<string>();   // adids (devices)
}
