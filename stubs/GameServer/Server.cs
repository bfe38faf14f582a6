// Stand-in for the game's server: HTTP on 127.0.0.1, one player per session cookie, answers each CMDG/[CMDGSUB]/CMD with what earlier commands stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		// "route:stem" → answer key, id fields (Insert / Update / Delete / List of rows)
		static readonly Dictionary<string, string[]> Tables = new Dictionary<string, string[]>
		{
			["quest:Quest"] = new[] { "QuestList", "q_idx" },
			["quest/today:Quest"] = new[] { "QuestList", "q_idx" },
			["boss:Map"] = new[] { "BossMapList", "map_idx" },
			["relic:Relic"] = new[] { "RelicList", "r_idx" },
			["aurora:Aurora"] = new[] { "AuroraList", "a_idx" },
			["aurora:AuroraSp"] = new[] { "AuroraSpList", "a_idx" },
			["illustrator:Illu"] = new[] { "IllustratorList", "i_idx" },
			["item:Item"] = new[] { "ItemList", "i_idx" },
			["item/ingredient:Item"] = new[] { "ItemList", "i_idx" },
			["item/use:Item"] = new[] { "ItemList", "i_idx" },
			["costume:Costume"] = new[] { "CostumeList", "c_type", "c_idx" },
			["family:Family"] = new[] { "FamilyList", "f_idx" },
			["nsword:Item"] = new[] { "SwordItemList", "s_idx" },
			["nsword:Sword"] = new[] { "SwordState", "ss_level" },
			["sword:Item"] = new[] { "SwordItemList", "si_idx" },
			["sword:Sword"] = new[] { "SwordState", "ss_level" },
			["city:City"] = new[] { "CityList", "c_idx" },
			["dungeon:Dungeon"] = new[] { "DungeonList", "dg_idx" },
		};
		static readonly string[] Ops = { "List", "Insert", "Update", "Delete", "State" };
		// the levels' data: video box chances (%) of the field treasure, the line's treasure monster, the boss box and the sword-level box; boss-fail minimums
		static readonly Dictionary<string, double> Level = new Dictionary<string, double> { ["t_vbox"] = 30, ["m_vbox"] = 30, ["b_vbox"] = 50, ["s_vbox"] = 50,
			["bossfail_rBox_min"] = 50, ["bossfail_psDrop_min"] = 1, ["bossfail_mlBox_min"] = 50 };

		readonly HttpListener listener = new HttpListener();
		readonly object gate = new object();
		readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
		readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		// coupon serial → "r_type|r_num" of its mail (AddCoupon, GAME_SERVER_COUPONS); any other serial is refused
		readonly Dictionary<string, string> coupons = new Dictionary<string, string>();
		readonly HashSet<string> usedTokens = new HashSet<string>();
		readonly Random rnd = new Random();
		int lastIdx;
		// the players' rows, kept in a file (server-players.json beside the saved game) as the real server keeps them in its database
		string file;
		static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, PreferredObjectCreationHandling = System.Text.Json.Serialization.JsonObjectCreationHandling.Populate };

		public string Url { get; private set; }

		// what the operators put in: a coupon serial with the gift ("r_type|r_num") of the mail it sends, and a mail to a player (by id)
		public void AddCoupon(string serial, string gift) { lock (gate) coupons[serial] = gift; }

		public bool SendMail(string playerId, string type, string num, string name = "admin")
		{
			lock (gate)
			{
				if (!players.TryGetValue(playerId, out Player p)) return false;
				p.mail.Add(new Dictionary<string, string> { ["r_idx"] = (++p.mailIdx).ToString(), ["r_recieve"] = "0", ["r_type"] = type, ["r_num"] = num,
					["r_name"] = name, ["r_insert_date"] = Date(Kst()) });
				Save();
				return true;
			}
		}

		void Save()
		{
			if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(new { time = Epoch(), players }, Json));
		}

		public static Server Start(int port, string file = null)
		{
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			var s = new Server { Url = "http://127.0.0.1:" + port + "/", file = file };
			long time = 0;
			if (File.Exists(file))
			{
				JsonNode saved = JsonNode.Parse(File.ReadAllText(file));
				foreach (var kv in saved["players"].Deserialize<Dictionary<string, Player>>(Json)) s.players[kv.Key] = kv.Value;
				time = (long)saved["time"];
			}
			// the clock goes on from where the last start left it (its waits passed server time), or from now if that is later
			started = DateTimeOffset.FromUnixTimeSeconds(Math.Max(time, DateTimeOffset.UtcNow.ToUnixTimeSeconds())).UtcDateTime.AddSeconds(-(long)UnityEngine.Time.realtimeSinceStartup);
			s.lastIdx = s.players.Count == 0 ? 0 : s.players.Values.Max(o => o.idx);
			// GAME_SERVER_COUPONS="SERIAL=r_type|r_num;...": coupons the operators issued
			foreach (string c in (Environment.GetEnvironmentVariable("GAME_SERVER_COUPONS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
				if (c.Contains('=')) s.coupons[c.Substring(0, c.IndexOf('='))] = c.Substring(c.IndexOf('=') + 1);
			s.listener.Prefixes.Add(s.Url);
			s.listener.Start();
			new Thread(s.Loop) { IsBackground = true, Name = "GameServer" }.Start();
			return s;
		}

		// the players and the clock are saved as the server stops (a second Stop does nothing)
		public void Stop()
		{
			if (!listener.IsListening) return;
			try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
			lock (gate) Save();
		}

		void Loop()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (Exception) { return; }
				try { Serve(ctx); }
				catch (Exception e)
				{
					Console.Error.WriteLine("GameServer: " + e);
					try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
				}
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			string body;
			using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
			string old = ctx.Request.Cookies["SID"]?.Value, sid = old;
			JsonObject answer;
			lock (gate)
			{
				answer = Handle(Parse(body), ref sid);
				Save();
			}
			if (sid != null && sid != old) ctx.Response.AppendHeader("Set-Cookie", "SID=" + sid + "; Path=/");
			byte[] b = Encoding.UTF8.GetBytes(answer.ToJsonString());
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.ContentLength64 = b.Length;
			ctx.Response.OutputStream.Write(b, 0, b.Length);
			ctx.Response.Close();
		}

		// the request's fields as text (numbers as written)
		static Dictionary<string, string> Parse(string body)
		{
			var d = new Dictionary<string, string>();
			try
			{
				using var doc = JsonDocument.Parse(body);
				foreach (var p in doc.RootElement.EnumerateObject())
					d[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
			}
			catch (Exception) { }
			return d;
		}

		// the server's clock runs on the game's simulated clock from the server's start (a `wait` passes server time too)
		static DateTime started = DateTime.UtcNow;
		static long Epoch() => new DateTimeOffset(Now()).ToUnixTimeSeconds();
		static DateTime Now() => started.AddSeconds((long)UnityEngine.Time.realtimeSinceStartup);
		static DateTime Kst() => Now().AddHours(9);
		static string Date(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss");
		static string F(Dictionary<string, string> q, string k) => q.TryGetValue(k, out string v) ? v : "";

		static JsonObject R(int result) => new JsonObject { ["result"] = result, ["system_time"] = Epoch() };

		static JsonObject Obj(IEnumerable<KeyValuePair<string, string>> row)
		{
			var o = new JsonObject();
			foreach (var kv in row) o[kv.Key] = kv.Value;
			return o;
		}

		static JsonArray Rows(IEnumerable<Dictionary<string, string>> rows) => new JsonArray(rows.Select(r => (JsonNode)Obj(r)).ToArray());

		JsonObject Handle(Dictionary<string, string> q, ref string sid)
		{
			string route = F(q, "CMDG") + (q.ContainsKey("CMDGSUB") ? "/" + q["CMDGSUB"] : ""), cmd = F(q, "CMD");
			if (route == "member" && (cmd == "SigninId" || cmd == "SignUpId" || cmd == "SignUpChange")) return Sign(q, cmd, ref sid);
			Player p = sid != null && sessions.TryGetValue(sid, out string id) ? players[id] : null;
			if (p == null) return R(-1);
			JsonObject a;
			switch (route + "/" + cmd)
			{
				case "member/SignOut":
					sessions.Remove(sid);
					return R(1);
				case "member/ProfileChange":
					foreach (var kv in q.Where(kv => kv.Key.StartsWith("mi_") || IsData(kv.Key))) p.member[kv.Key] = kv.Value;
					p.member["mi_update_date"] = Date(Kst());
					return R(1);
				case "member/SkillUpdate": return Copy(q, p.skill);
				case "member/StatUpdate": return Copy(q, p.stat);
				case "member/MapUpdate": return Copy(q, p.map);
				case "member/SkillInfo":
					a = R(1);
					var skill = new JsonObject();
					for (int i = 0; i < 13; i++) skill["data" + i] = p.skill.TryGetValue("data" + i, out string v) ? v : "0";
					a["SkillInfo"] = skill;
					return a;
				case "member/StatInfo":
					a = R(1);
					a["SkillInfo"] = Obj(p.stat);
					return a;
				case "member/MapInfo":
					a = R(1);
					a["MapInfo"] = Obj(p.map);
					return a;
				case "member/RollBookList":
					{
						DateTime today = Kst().Date;
						if (p.rollDate != today.ToString("yyyy-MM-dd"))
						{
							p.combo = p.rollDate == today.AddDays(-1).ToString("yyyy-MM-dd") ? p.combo + 1 : 1;
							p.rollDate = today.ToString("yyyy-MM-dd");
						}
						a = R(1);
						a["combo"] = p.combo;
						return a;
					}
				case "member/FingerPay":
					{
						// a period finger (type magic / mind) runs `hour` hours from now, or on from the end of the one running
						string key = "mi_" + F(q, "type") + "_finger_to";
						if (!p.member.ContainsKey(key) || !int.TryParse(F(q, "hour"), out int hour) || hour <= 0) return R(-1);
						DateTime from = DateTime.TryParse(p.member[key], out DateTime end) && end > Kst() ? end : Kst();
						p.member[key] = Date(from.AddHours(hour));
						return R(1);
					}
				case "member/FamilyPick":
					{
						long wait = p.Num("mi_pick_family") + 10800 - Epoch();
						if (wait > 0)
						{
							a = R(0);
							a["pick_time"] = wait;
							return a;
						}
						p.member["mi_pick_family"] = Epoch().ToString();
						return R(1);
					}
				case "member/WeekReceiveReg": return Receive(p, "mi_week_receive_to", 7);
				case "member/MonthReceiveReg": return Receive(p, "mi_week_receive_m_to", 30);
				case "member/WeekReceiveCheck": return R(1);
				case "member/TimeGiftGet":
					{
						string t = p.member["mi_time_gift_time"];
						if (t != "0000-00-00 00:00:00" && DateTime.Parse(t) > Kst()) return R(-1);
						// the gift whose time has come goes to the mailbox: 1 potions, 2 stones, 3 diamonds
						if (t != "0000-00-00 00:00:00")
							p.mail.Add(new Dictionary<string, string> { ["r_idx"] = (++p.mailIdx).ToString(), ["r_recieve"] = "0", ["r_type"] = new[] { "dia", "p", "s" }[p.Num("mi_time_gift") % 3],
								["r_num"] = p.Num("mi_time_gift") == 3 ? "10" : "100", ["r_name"] = "time gift", ["r_insert_date"] = Date(Kst()) });
						int gift = rnd.Next(1, 4);
						string next = Date(Kst().AddHours(1));
						p.member["mi_time_gift"] = gift.ToString();
						p.member["mi_time_gift_time"] = next;
						a = R(1);
						a["gift_idx"] = gift;
						a["get_time"] = next;
						return a;
					}
				case "member/IntroducerInsert":
					{
						string who = F(q, "m_introducer");
						if (p.introducer != "") return R(-85);
						if (who == p.name || !players.Values.Any(o => o.name == who)) return R(-84);
						p.introducer = who;
						return R(1);
					}
				case "level/LevelInfo":
					a = R(1);
					foreach (var kv in Level) a[kv.Key] = kv.Value;
					return a;
				case "event/EventAccess":
					a = R(1);
					a["eventCheck"] = new JsonArray();
					return a;
				case "rank/RankStart": return R(1);
				case "rank/RankEnd":
					{
						long.TryParse(F(q, "r_score"), out long score);
						if (score <= p.rScore) return R(-200);
						p.rScore = score;
						return R(1);
					}
				case "rank/RankList":
					a = R(1);
					a["RankList"] = Rows(players.Values.Where(o => o.rScore >= 0).OrderByDescending(o => o.rScore).Take(100)
						.Select(o => new Dictionary<string, string> { ["m_idx"] = o.idx.ToString(), ["mi_name"] = o.name, ["r_score"] = o.rScore.ToString() }));
					return a;
				case "receive/ReceiveList":
					a = R(1);
					a["ReceiveList"] = Rows(p.mail);
					return a;
				case "receive/ReceiveGet":
					{
						var m = p.mail.FirstOrDefault(r => r["r_idx"] == F(q, "r_idx") && r["r_recieve"] == "0");
						if (m == null) return R(-1);
						m["r_recieve"] = "1";
						return R(1);
					}
				case "coupon/CouponCheck":
					{
						string serial = F(q, "cp_serial");
						if (!coupons.TryGetValue(serial, out string gift)) return R(-201);
						if (!p.coupons.Add(serial)) return R(-202);
						string[] g = gift.Split('|');
						p.mail.Add(new Dictionary<string, string> { ["r_idx"] = (++p.mailIdx).ToString(), ["r_recieve"] = "0", ["r_type"] = g[0], ["r_num"] = g[1],
							["r_name"] = "coupon", ["r_insert_date"] = Date(Kst()) });
						return R(1);
					}
				case "inapp/InappPay": return Pay(q, p);
				case "inapp/InappPayLog": return R(1);
				case "inapp/InappPayCheck":
					a = R(1);
					a["pay_num"] = p.payNum.ToString();
					return a;
				case "sword/ItemChooseList": return Choose(q, p);
				case "dungeon/DungeonEnter":
					{
						p.Hearts(Epoch());
						long num = p.Num("mi_heart_num");
						if (num <= 0) return R(-501);
						if (num >= p.Num("mi_heart_max")) p.member["mi_heart_time"] = Epoch().ToString();
						p.member["mi_heart_num"] = (num - 1).ToString();
						return R(1);
					}
			}
			return Rows(q, p, route, cmd);
		}

		static bool IsData(string k) => k.StartsWith("data") && k.Length > 4 && k.Skip(4).All(char.IsDigit);

		static JsonObject Copy(Dictionary<string, string> q, Dictionary<string, string> to)
		{
			foreach (var kv in q.Where(kv => IsData(kv.Key))) to[kv.Key] = kv.Value;
			return R(1);
		}

		// weekly / monthly blessing: runs to the end of the day `days` from today (or from its current end)
		static JsonObject Receive(Player p, string key, int days)
		{
			DateTime from = Kst().Date;
			if (DateTime.TryParse(p.member[key], out DateTime end) && end > from) from = end.Date;
			p.member[key] = Date(from.AddDays(days));
			return R(1);
		}

		JsonObject Sign(Dictionary<string, string> q, string cmd, ref string sid)
		{
			string mid = F(q, "m_id"), name = F(q, "mi_name"), intro = F(q, "m_introducer");
			if (mid == "") return R(-1);
			players.TryGetValue(mid, out Player p);
			if (cmd == "SigninId")
			{
				if (p == null) return R(-90);
			}
			else
			{
				// the game's answers (SignUpRecv): -82 the id exists (introText 16), -83 the nickname is taken (17), -84 check the nickname or the introducer's (18)
				if (cmd == "SignUpId" && p != null) return R(-82);
				if (name.Length < 2 || name.Length > 8) return R(-84);
				if (players.Values.Any(o => o.name == name && o != p)) return R(-83);
				if (intro != "" && !players.Values.Any(o => o.name == intro)) return R(-84);
				if (p == null)
				{
					players[mid] = p = new Player(mid, name, ++lastIdx, Epoch());
					// GAME_SERVER_MAIL="r_type|r_num;...": mail the operators send to every new player
					foreach (string m in (Environment.GetEnvironmentVariable("GAME_SERVER_MAIL") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
						p.mail.Add(new Dictionary<string, string> { ["r_idx"] = (++p.mailIdx).ToString(), ["r_recieve"] = "0", ["r_type"] = m.Split('|')[0],
							["r_num"] = m.Split('|').Last(), ["r_name"] = "admin", ["r_insert_date"] = Date(Kst()) });
				}
				p.name = name;
				p.introducer = intro;
			}
			if (sid == null || !sessions.TryGetValue(sid, out string cur) || cur != mid)
			{
				sid = Guid.NewGuid().ToString("N");
				sessions[sid] = mid;
			}
			if (cmd != "SigninId") return R(1);
			p.Hearts(Epoch());
			var md = new JsonObject { ["m_idx"] = p.idx.ToString(), ["mi_name"] = p.name };
			foreach (var kv in p.member) md[kv.Key] = kv.Value;
			// the fields GetMemberData reads without a check; the others only when stored (LoginRecv copies them over the local defaults)
			foreach (int i in new[] { 1, 3, 4, 15, 16, 22, 26, 28, 35, 44 })
				if (!p.member.ContainsKey("data" + i)) md["data" + i] = "0";
			var a = R(1);
			a["memberData"] = md;
			return a;
		}

		// purchase: 1 gives a payload, 2 (the receipt) passes only for a purchase the billing stand-in recorded as paid, 3 consumes it
		JsonObject Pay(Dictionary<string, string> q, Player p)
		{
			string payload = F(q, "in_payload"), token = F(q, "in_token");
			p.pays.TryGetValue(payload, out string state);
			switch (F(q, "idx"))
			{
				case "1":
					payload = Guid.NewGuid().ToString("N");
					p.pays[payload] = "issued";
					var a = R(1);
					a["payload"] = payload;
					return a;
				case "2":
					if (state != "issued" || !Prime31.GoogleIAB.IsPaid(token) || !usedTokens.Add(token)) return R(-1);
					p.pays[payload] = "paid";
					return R(1);
				case "3":
					if (state != "paid") return R(-1);
					p.pays[payload] = "consumed";
					p.payNum++;
					return R(1);
			}
			return R(-1);
		}

		// the jewel shop's five offers, new every hour (type 2 = bought refresh)
		JsonObject Choose(Dictionary<string, string> q, Player p)
		{
			var t = p.Table("sword:ItemChoose");
			if (!t.TryGetValue("0", out var list) || F(q, "type") == "2" || long.Parse(list["ic_change_time"]) <= Epoch())
			{
				t["0"] = list = new Dictionary<string, string> { ["ic_change_time"] = (Epoch() + 3600).ToString() };
				for (int i = 1; i <= 5; i++)
				{
					list["ic_idx" + i] = rnd.Next(0, 5).ToString();
					list["ic_level" + i] = rnd.Next(1, 4).ToString();
				}
			}
			var a = R(1);
			a["item_choose_list"] = Obj(list);
			return a;
		}

		// the generic routes: a table of rows keyed by its id field(s)
		JsonObject Rows(Dictionary<string, string> q, Player p, string route, string cmd)
		{
			string op = Ops.FirstOrDefault(cmd.EndsWith);
			if (op == null || !Tables.TryGetValue(route + ":" + cmd.Substring(0, cmd.Length - op.Length), out string[] spec)) return R(-1);
			string key = route + ":" + cmd.Substring(0, cmd.Length - op.Length);
			var t = p.Table(key);
			if (route == "dungeon" && t.Count == 0)
			{
				string[] days = { "0,1", "0,2", "3,6", "4,6", "5,6" };
				for (int i = 1; i <= 5; i++)
					t[i.ToString()] = new Dictionary<string, string> { ["dg_idx"] = i.ToString(), ["dg_enter_day"] = days[i - 1], ["dg_enter_level"] = "1" };
			}
			if (op == "List" || op == "State")
			{
				var a = R(1);
				a[spec[0]] = Rows(t.Values);
				return a;
			}
			string id = string.Join(",", spec.Skip(1).Select(f => F(q, f)));
			if (op == "Delete")
			{
				t.Remove(id);
				return R(1);
			}
			bool exists = t.TryGetValue(id, out var row);
			if (op == "Insert" && exists && route != "quest/today") return R(0);
			if (!exists)
			{
				// an update changes only the rows the player has, but in the sword tables (nsword: items and sword state), which have no insert (the game fills them by updates)
				if (op == "Update" && route != "nsword") return R(1);
				t[id] = row = new Dictionary<string, string>();
				if (route == "costume")
					foreach (string f in new[] { "c_use_ability", "c_tolerance", "c_num" }) row[f] = "0";
			}
			foreach (var kv in q.Where(kv => !kv.Key.StartsWith("CMD"))) row[kv.Key] = kv.Value;
			if (route == "quest/today") row["q_update_date"] = Date(Kst());
			if (route == "city" && row.TryGetValue("c_build_time", out string bt) && bt == "-1")
				row["c_build_time"] = (Epoch() + 600 * (long.TryParse(F(row, "c_level"), out long lv) ? lv : 1)).ToString();
			// a today-quest insert is answered to the list handler, which would restart the login chain: stored, answered without a list
			return R(route == "quest/today" && op == "Insert" ? 0 : 1);
		}
	}
}
