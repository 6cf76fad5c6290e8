// Stand-in for the game's server: Inven.php (shop items bought, by tag, with their level).
// `Key` is never checked.
namespace GameServer;

static class InvenPhp
{
	public static string Answer(State s, Query q)
	{
		User me = s.Find(q["qID"]);
		switch (q["Type"])
		{
			case "load_item":
				// Rows x▼num▼name▼level▼tag▼price▼type▼category◀ ("" when none); tags not listed are level 0.
				return me == null ? "" : State.Rows(me.Items.Select(i => i.Row()));

			case "create_item":
			{
				// Sent before the paying update_money: the tag's level becomes qLevel + 1; the answer is that bare number.
				if (me == null || q["qTag"].Length == 0) return "error";
				Item item = me.Items.FirstOrDefault(i => i.Tag == q["qTag"])
					?? s.AddItem(me, new Item { Tag = State.Clean(q["qTag"]) });
				item.Level = q.Int("qLevel") + 1;
				item.Name = State.Clean(q["qName"]);
				item.Price = q.Long("qPrice").ToString();
				item.Type = q.Int("qType");
				item.Category = q.Int("qCategory");
				return item.Level.ToString();
			}
		}
		return "error";
	}
}
