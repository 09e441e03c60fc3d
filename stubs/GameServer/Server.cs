// Stand-in for the game's server: answers every page RequestBuilder names, on 127.0.0.1 (port from
// args[0], default 8080), keeping the gangs in memory by IMEI. A request is a form post to
// /<PageName>; the reply is a FinalServerResponse whose Response holds "status" (a ResponseStatus:
// a ServerConstants.ResponceStatusCodes name and info {0: message}) and JSON texts under named keys.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace UnityEngine { } // some linked shapes say "using UnityEngine;" and use nothing from it

class Gang
{
	public gangBO Bo;
	public List<slotsBo> Slots = new List<slotsBo>();
	public Dictionary<long, int> Owned = new Dictionary<long, int>();
	public double Health, Stamina;
	public DateTime Stamp = DateTime.UtcNow;
	public List<NewsBO> News = new List<NewsBO>();
	public List<(DateTime At, long Kills, bool Won)> Fights = new List<(DateTime, long, bool)>();
	public string RegistrationId;
}

static class Server
{
	const int StarterGold = 200, HealthInterval = 60, StaminaInterval = 6, StaminaPerFight = 10;
	static readonly string[] StarterItems = { "Character_01", "attack_1", "attack_2", "attack_3", "attack_4", "health_1", "energy_1", "energy_2", "defense_1" };
	// Slots 1-4 attack, 5 health, 6-7 energy, 8 defense, as the store's slot buttons.
	static readonly Dictionary<string, int[]> SlotsFor = new Dictionary<string, int[]> { ["attack"] = new[] { 1, 2, 3, 4 }, ["health"] = new[] { 5 }, ["energy"] = new[] { 6, 7 }, ["defense"] = new[] { 8 } };
	static readonly Dictionary<string, int> Products = new Dictionary<string, int> { ["coins_50"] = 50, ["coins_275"] = 275, ["coins_600"] = 600, ["coins_1300"] = 1300 };
	static readonly int[] RefillPrice = { 0, 3, 0, 10 }; // by refill Id: 1 health, 3 stamina
	static readonly int[] RewardGold = { 0, 50, 200, 500 }; // first place, by leaderboard category 1 day, 2 week, 3 month
	static readonly int[] LevelXp = { -1, 2, 6, 15, 25, 35, 50, 65, 85, 105, 130, 155, 180, 210, 240, 270, 300, 335, 370, 405, 440, 475, 515, 555, 595, 635, 675, 715, 760, 805, 850, 895, 940, 985, 1030 };
	static readonly Dictionary<string, List<WeaponInfo>> Catalogue = new Dictionary<string, List<WeaponInfo>>();
	static readonly Dictionary<string, Gang> Gangs = new Dictionary<string, Gang>();
	static readonly HashSet<string> Orders = new HashSet<string>();
	static readonly List<LeaderBoardNewsBo> BoardNews = new List<LeaderBoardNewsBo>();
	static int nextNewsId = 1;

	static void AddItems(string category, int type, long firstId, params int[] prices)
	{
		Catalogue[category] = prices.Select((p, i) => new WeaponInfo { id = firstId + i, type = type, cash_god = 1, buyingAmount = p, discountedbuyingAmount = p,
			name = category == "character" ? "Character_0" + (i + 1) : category + "_" + (i + 1) }).ToList();
	}

	static void Main(string[] args)
	{
		AddItems("character", 5, 1, 0, 150, 300, 500);
		AddItems("attack", 1, 101, 20, 30, 40, 50, 60, 80, 100, 120);
		AddItems("defense", 2, 201, 20, 60, 100);
		AddItems("health", 3, 301, 20, 60, 100);
		AddItems("energy", 4, 401, 20, 30, 60, 100);
		string prefix = "http://127.0.0.1:" + (args.Length > 0 ? int.Parse(args[0]) : 8080) + "/";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(prefix);
		listener.Start();
		Console.WriteLine("Game server stand-in on " + prefix);
		while (true)
		{
			HttpListenerContext c = listener.GetContext();
			try { Answer(c); }
			catch (Exception e) { Console.WriteLine("reply failed: " + e.Message); }
		}
	}

	static void Answer(HttpListenerContext c)
	{
		NameValueCollection f = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
		string page = c.Request.Url.AbsolutePath.Trim('/');
		Dictionary<string, string> reply = new Dictionary<string, string>();
		string status, message;
		try { (status, message) = Handle(page, f, reply); }
		catch (Exception e) { reply.Clear(); (status, message) = ("Failed", e.Message); }
		Console.WriteLine(page + " " + f["imeiNumber"] + ": " + status + " " + message);
		if (status == null) c.Response.StatusCode = 404;
		else
		{
			reply["status"] = Json(new ResponseStatus { status = status, info = { { 0, message } } });
			FinalServerResponse final = new FinalServerResponse();
			final.ServerResponse.Response = reply;
			byte[] body = Encoding.UTF8.GetBytes(Json(final));
			c.Response.ContentType = "application/json";
			c.Response.OutputStream.Write(body, 0, body.Length);
		}
		c.Response.Close();
	}

	static string Json(object o) { return JsonConvert.SerializeObject(o); }
	static int I(NameValueCollection f, string key) { return int.Parse(f[key] ?? "0", CultureInfo.InvariantCulture); }
	static WeaponInfo Item(long id) { return Catalogue.Values.SelectMany(l => l).FirstOrDefault(w => w.id == id); }
	static WeaponInfo Item(string name) { return Catalogue.Values.SelectMany(l => l).FirstOrDefault(w => w.name == name); }
	static string CategoryOf(WeaponInfo w) { return Catalogue.First(kv => kv.Value.Contains(w)).Key; }
	static int Level(int xp) { int i = 1; while (i < LevelXp.Length && xp >= LevelXp[i]) i++; return i < LevelXp.Length ? i : LevelXp.Length + (xp - LevelXp[LevelXp.Length - 1]) / 50; }

	static Gang Create(string imei)
	{
		Gang g = new Gang();
		g.Bo = new gangBO { GangId = Gangs.Count + 1, imei = imei, name = "Gang " + (Gangs.Count + 1), gold = StarterGold, Level = 1, MaxHealth = 100, MaxStamina = 100,
			MaxEnergy = 30, CurrentEnergy = 10, healthInterval = HealthInterval, staminaInterval = StaminaInterval, energyInterval = StaminaInterval, BuildType = 8, AppType = 2600 };
		g.Health = g.Bo.MaxHealth;
		g.Stamina = g.Bo.MaxStamina;
		foreach (string name in StarterItems) g.Owned[Item(name).id] = 1;
		g.Bo.selectedchracterId = (int)Item("Character_01").id;
		foreach (KeyValuePair<string, int[]> kv in SlotsFor)
		{
			List<string> own = StarterItems.Where(n => n.StartsWith(kv.Key)).ToList();
			for (int i = 0; i < kv.Value.Length; i++) g.Slots.Add(new slotsBo { gangId = g.Bo.GangId, slot = kv.Value[i], Itemname = own[i], itemId = (int)Item(own[i]).id });
		}
		Gangs[imei] = g;
		return g;
	}

	/// <summary>Health and stamina refill with time, one point per interval, up to the maximum.</summary>
	static void Refill(Gang g)
	{
		DateTime now = DateTime.UtcNow;
		double s = (now - g.Stamp).TotalSeconds;
		g.Stamp = g.Bo.LastRequestedTime = now;
		g.Health = Math.Min(g.Bo.MaxHealth, g.Health + s / g.Bo.healthInterval);
		g.Stamina = Math.Min(g.Bo.MaxStamina, g.Stamina + s / g.Bo.staminaInterval);
		g.Bo.CurrentHealth = (int)g.Health;
		g.Bo.CurrentStamina = (int)g.Stamina;
		g.Bo.slotsList = g.Slots;
	}

	static void SetStats(Gang g, NameValueCollection f)
	{
		g.Bo.CurrentEnergy = Math.Clamp(I(f, "CurrentEnergy"), 0, g.Bo.MaxEnergy);
		g.Health = Math.Clamp(I(f, "CurrentHealth"), 0, g.Bo.MaxHealth);
		g.Stamina = Math.Clamp(I(f, "CurrentStamina"), 0, g.Bo.MaxStamina);
		Refill(g);
	}

	/// <summary>What another gang may see of a gang.</summary>
	static gangBO Public(gangBO b)
	{
		return new gangBO { GangId = b.GangId, name = b.name, Level = b.Level, killPoints = b.killPoints, selectedchracterId = b.selectedchracterId, warwons = b.warwons, warlost = b.warlost,
			ispvpactive = b.ispvpactive, experiencePoints = b.experiencePoints, MaxHealth = b.MaxHealth, CurrentHealth = b.CurrentHealth };
	}

	static string Ago(TimeSpan t)
	{
		if (t.Days > 0) return t.Days + "D" + (t.Hours > 0 ? " " + t.Hours + "h ago" : "");
		if (t.Hours > 0) return t.Hours + "h" + (t.Minutes > 0 ? " " + t.Minutes + "m ago" : "");
		return t.Minutes > 0 ? t.Minutes + "m ago" : "just now";
	}

	static (string, string) Handle(string page, NameValueCollection f, Dictionary<string, string> reply)
	{
		string imei = f["imeiNumber"] ?? "";
		Gang g;
		Gangs.TryGetValue(imei, out g);
		if (page == "gwslot_login.aspx")
		{
			if (imei == "") return ("Failed", "No device id");
			bool made = g == null;
			g = g ?? Create(imei);
			Refill(g);
			reply["userdata"] = Json(new userdataBo { objGang = g.Bo, slotsList = g.Slots });
			return ("Success", made ? "New gang made" : "Welcome back");
		}
		if (page == "gwslot_register.aspx")
		{
			string email = (f["eid"] ?? "").Trim(), name = (f["name"] ?? "").Trim();
			if (imei == "" || email == "" || name == "") return ("Failed", "Email and gang name are needed");
			if (Gangs.Values.Any(o => o != g && o.Bo.name == name)) return ("Failed", "Gang name taken");
			g = g ?? Create(imei);
			g.Bo.Email = email;
			g.Bo.name = name;
			g.Bo.ispvpactive = 1;
			Refill(g);
			reply["gang"] = Json(g.Bo);
			return ("Success", "Registered " + name);
		}
		if (g == null || g.Bo.GangId.ToString() != f["gangId"]) return page.StartsWith("gwslot_") ? ("Failed", "Unknown gang: log in first") : (null, "no such page");
		gangBO b = g.Bo;
		Refill(g);
		switch (page)
		{
			case "gwslot_changeName.aspx":
				string newName = (f["name"] ?? "").Trim();
				if (newName == "" || Gangs.Values.Any(o => o != g && o.Bo.name == newName)) return ("Failed", "Name empty or taken");
				b.name = newName;
				reply["gang"] = Json(b);
				return ("Success", "Name changed");
			case "gwslot_getweaponsList.aspx":
				WeaponCategory list = new WeaponCategory();
				foreach (KeyValuePair<string, List<WeaponInfo>> kv in Catalogue)
					list.weaponList[kv.Key] = kv.Value.Select(w => { WeaponInfo c = w.ShallowCopy(); int n; c.count = g.Owned.TryGetValue(w.id, out n) ? n : 0; return c; }).ToList();
				list.slotsList["slots"] = g.Slots;
				reply["weapons"] = Json(list);
				return ("Success", list.weaponList.Values.Sum(l => l.Count) + " items");
			case "gwslot_getFighterlist.aspx":
				List<Gang> online = Gangs.Values.Where(o => o != g && o.Bo.ispvpactive == 1).ToList();
				List<fightersBo> fighters = online.OrderByDescending(o => o.Bo.Level).Take(50)
					.Select(o => new fightersBo { name = o.Bo.name, GangId = o.Bo.GangId, Level = o.Bo.Level, selectedchracterId = o.Bo.selectedchracterId }).ToList();
				reply["fighters"] = Json(fighters);
				reply["total"] = online.Count.ToString();
				return ("Success", fighters.Count + " fighters");
			case "gwslot_store.aspx":
				WeaponInfo item = Item(I(f, "ItemId"));
				if (item == null) return ("Failed", "No such item");
				if (item.type == 5 && g.Owned.ContainsKey(item.id)) return ("Failed", "Character already owned");
				int price = (int)(I(f, "IsDiscounted") == 1 && item.discount > 0 ? item.discountedbuyingAmount : item.buyingAmount);
				if (b.gold < price) return ("StoreNotEnoughGold", "Not enough gold");
				b.gold -= price;
				g.Owned[item.id] = g.Owned.GetValueOrDefault(item.id) + 1;
				reply["gang"] = Json(b);
				reply["itemId"] = item.id.ToString();
				return ("Success", "Bought " + item.name);
			case "gwslot_AvailstatsRefill.aspx":
				int refill = I(f, "Id");
				if (refill != 1 && refill != 3) return ("Failed", "No such refill");
				if (b.gold < RefillPrice[refill]) return ("StoreNotEnoughGold", "Not enough gold");
				b.gold -= RefillPrice[refill];
				if (refill == 1) g.Health = b.MaxHealth; else g.Stamina = b.MaxStamina;
				Refill(g);
				reply["gang"] = Json(b);
				return ("Success", refill == 1 ? "Health refilled" : "Stamina refilled");
			case "gwslot_sync.aspx":
				SetStats(g, f);
				if (I(f, "missionStart") == 1)
				{
					if (g.Stamina < StaminaPerFight) return ("NotEnoughStamina", "Not enough stamina");
					if (g.Health <= b.MaxHealth * 0.03) return ("NotEnoughHealth", "Not enough health");
					int opponentId = I(f, "opponentGangid");
					userdataBo opponent = new userdataBo();
					if (opponentId > 0)
					{
						Gang o = Gangs.Values.FirstOrDefault(x => x.Bo.GangId == opponentId && x != g);
						if (o == null) return ("Failed", "No such opponent");
						opponent.objGang = Public(o.Bo);
						opponent.slotsList = o.Slots;
					}
					g.Stamina -= StaminaPerFight;
					Refill(g);
					reply["userdata"] = Json(opponent);
				}
				reply["gang"] = Json(b);
				return ("Success", I(f, "missionStart") == 1 ? "Fight started" : "Synced");
			case "gwslot_MissionCompleted.aspx":
				SetStats(g, f);
				bool won = I(f, "gangfightResult") == 1;
				long kills = I(f, "KillPointsGained");
				int level = b.Level;
				b.killPoints += kills;
				b.experiencePoints += I(f, "ExperiencePointsGained");
				b.gold += I(f, "GoldGained");
				b.CashInHand += double.Parse(f["CashGained"] ?? "0", CultureInfo.InvariantCulture);
				if (won) b.warwons++; else b.warlost++;
				b.Level = Level(b.experiencePoints);
				b.isLevelup = b.Level > level;
				g.Fights.Add((DateTime.UtcNow, kills, won));
				Gang foe = Gangs.Values.FirstOrDefault(x => x.Bo.GangId == I(f, "opponentGangid") && x != g);
				string foeName = foe != null ? foe.Bo.name : "a street gang";
				if (foe != null)
					foe.News.Add(new NewsBO { NewsId = nextNewsId++, GangId = foe.Bo.GangId, Evnt = "attack", Type = 1, EventDate = DateTime.UtcNow, InitiatorId = b.GangId, InitiatorName = b.name,
						initiatorcharacterId = b.selectedchracterId, Result = b.name + (won ? " attacked you and won" : " attacked you and lost") });
				BoardNews.Insert(0, new LeaderBoardNewsBo { id = BoardNews.Count + 1, gangid = (int)b.GangId, datetime = DateTime.UtcNow, newscategory = 1, newsTitle = "Gang war",
					news = won ? b.name + " beat " + foeName : foeName + " beat " + b.name, gold = I(f, "GoldGained") });
				if (BoardNews.Count > 20) BoardNews.RemoveAt(20);
				reply["gang"] = Json(b);
				return ("Success", won ? "Fight won" : "Fight lost");
			case "gwslot_LeadersBoard.aspx":
				int category = I(f, "leaderBoardCategory");
				DateTime now = DateTime.UtcNow, day = now.Date, week = day.AddDays(-(((int)day.DayOfWeek + 6) % 7)), month = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc);
				DateTime from = category == 1 ? day : category == 2 ? week : month;
				var ranked = Gangs.Values.Select(o => (o, kills: o.Fights.Where(x => x.At >= from).Sum(x => x.Kills), wins: o.Fights.Count(x => x.At >= from && x.Won)))
					.OrderByDescending(x => x.kills).ThenByDescending(x => x.wins).ThenBy(x => x.o.Bo.GangId).ToList();
				Func<double, long> top = share => ranked[Math.Max(0, (int)Math.Ceiling(ranked.Count * share) - 1)].kills;
				LeaderBoard board = new LeaderBoard { leaderBoardCategory = category, Type = category, name = category == 1 ? "Daily" : category == 2 ? "Weekly" : "Monthly", LimitSize = 10,
					TotalUserCount = ranked.Count, UserPosition = ranked.FindIndex(x => x.o == g) + 1, dailyRemainingSeconds = (day.AddDays(1) - now).TotalSeconds,
					WeeklyRemainingSeconds = (week.AddDays(7) - now).TotalSeconds, MonthlyRemainingSeconds = (month.AddMonths(1) - now).TotalSeconds,
					Top1Percent = top(0.01), Top5Percent = top(0.05), Top20Percent = top(0.2), Top50Percent = top(0.5) };
				board.ListGang = ranked.Take(board.LimitSize).Select(x => { gangBO p = Public(x.o.Bo); p.killPoints = x.kills; p.warwons = x.wins; return p; }).ToList();
				board.count = board.ListGang.Count;
				List<LeaderboarRewardBO>[] rewards = { null, board.dilyRewardLeaderBoard, board.WeeklyRewardLeaderBoard, board.MonthlyRewardLeaderBoard };
				for (int t = 1; t <= 3; t++)
					for (int p = 1; p <= 3; p++)
						rewards[t].Add(new LeaderboarRewardBO { id = t * 10 + p, leaderboardType = t, Category = t, position = p, gold = RewardGold[t] / p, discription = "Rank " + p + ": " + RewardGold[t] / p + " gold" });
				reply["leaderboard"] = Json(board);
				reply["news"] = Json(BoardNews.Take(10).ToList());
				return ("Success", board.name + " place " + board.UserPosition + " of " + ranked.Count);
			case "gwslot_InappGoldPurchase.aspx":
				Purchase bought = JsonConvert.DeserializeObject<Purchase>(f["jsonData"] ?? "null");
				int coins;
				if (string.IsNullOrEmpty(f["signature"]) || bought == null || bought.purchaseState != 0 || string.IsNullOrEmpty(bought.orderId) || bought.orderId != f["orderId"]
					|| !Products.TryGetValue(bought.productId ?? "", out coins)) return ("Failed", "Purchase not verified");
				if (!Orders.Add(bought.orderId)) return ("Failed", "Order already credited");
				b.gold += coins;
				reply["inapp"] = Json(new InAppResponseBO { gangId = b.GangId, status = "credited " + coins, gold = b.gold, CashInHand = b.CashInHand });
				reply["gang"] = Json(b);
				return ("Success", coins + " gold credited");
			case "gwslot_equipedSlots.aspx":
				if (I(f, "calltype") == 2)
				{
					WeaponInfo character = Item(long.Parse(f["AllSlots"] ?? "0"));
					if (character == null || character.type != 5 || !g.Owned.ContainsKey(character.id)) return ("Failed", "Character not owned");
					b.selectedchracterId = (int)character.id;
					reply["gang"] = Json(b);
					return ("Success", character.name + " selected");
				}
				List<slotsBo> slots = JsonConvert.DeserializeObject<List<slotsBo>>(f["AllSlots"] ?? "[]");
				foreach (slotsBo s in slots)
				{
					WeaponInfo w = Item(s.Itemname);
					if (w == null || !g.Owned.ContainsKey(w.id)) return ("Failed", s.Itemname + " not owned");
					if (!SlotsFor.ContainsKey(CategoryOf(w)) || !SlotsFor[CategoryOf(w)].Contains(s.slot) || slots.Count(x => x.slot == s.slot) > 1) return ("Failed", s.Itemname + " can't go in slot " + s.slot);
					s.itemId = (int)w.id;
					s.gangId = b.GangId;
				}
				g.Slots = slots.OrderBy(s => s.slot).ToList();
				for (int i = 0; i < g.Slots.Count; i++) g.Slots[i].Id = i + 1;
				Refill(g);
				reply["slots"] = Json(g.Slots);
				return ("Success", g.Slots.Count + " slots saved");
			case "gwslot_updateRegistrationId.aspx":
				if (string.IsNullOrEmpty(f["registrationid"])) return ("Failed", "No registration id");
				g.RegistrationId = f["registrationid"];
				return ("Success", "Registration id saved");
			case "gwslot_getNewsUpdates.aspx":
				List<NewsBO> news = g.News.Where(n => n.NewsId > I(f, "newsId")).OrderByDescending(n => n.NewsId).ToList();
				foreach (NewsBO n in news)
				{
					n.EventBeforeMinutes = Math.Floor((DateTime.UtcNow - n.EventDate).TotalMinutes);
					n.EventBefore = Ago(DateTime.UtcNow - n.EventDate);
				}
				reply["news"] = Json(news);
				return ("Success", news.Count + " news");
			case "gwslot_deleteNewsUpdates.aspx":
				int removed = g.News.RemoveAll(n => n.NewsId <= I(f, "newsId"));
				return ("Success", removed + " news deleted");
		}
		return (null, "no such page");
	}
}
