// Stand-in for the game server's database rows of one player (kept in the server's file, read back at its start).
using System.Collections.Generic;

namespace GameServer
{
	class Player
	{
		public string id, name, introducer = "";
		public int idx;
		public readonly Dictionary<string, string> member = new Dictionary<string, string>();
		public readonly Dictionary<string, string> skill = new Dictionary<string, string>();
		public readonly Dictionary<string, string> stat = new Dictionary<string, string>();
		public readonly Dictionary<string, string> map = new Dictionary<string, string>();
		// "route:stem" → row id → row
		public readonly Dictionary<string, Dictionary<string, Dictionary<string, string>>> tables = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
		public readonly List<Dictionary<string, string>> mail = new List<Dictionary<string, string>>();
		public readonly HashSet<string> coupons = new HashSet<string>();
		// purchase payload → "issued" | "paid" | "consumed"
		public readonly Dictionary<string, string> pays = new Dictionary<string, string>();
		public int combo, payNum, mailIdx;
		public string rollDate = "";
		public long rScore = -1;

		public Player() { } // read back from the server's file

		public Player(string id, string name, int idx, long epoch)
		{
			this.id = id;
			this.name = name;
			this.idx = idx;
			foreach (string k in new[] { "mi_meter", "mi_f_raffle1", "mi_cho_sword", "mi_box_num", "mi_dia_box", "mi_mat_box_c", "mi_mat_box_b",
				"mi_mat_box_a", "mi_mat_box_s", "mi_mat_box_ss", "mi_fmy_ticket_b", "mi_fmy_ticket_p", "mi_rejuvenation_check", "mi_battle_coin",
				"mi_pick_family", "mi_sword_limit", "mi_time_gift" })
				member[k] = "0";
			member["mi_roulette"] = "1";
			member["mi_sword_item_slot"] = "2";
			member["mi_heart_num"] = "3";
			member["mi_heart_max"] = "3";
			member["mi_heart_gap"] = "10800";
			member["mi_heart_time"] = epoch.ToString();
			member["mi_update_date"] = member["mi_time_gift_time"] = member["mi_week_receive_to"] = member["mi_week_receive_m_to"] = "0000-00-00 00:00:00";
			member["mi_magic_finger_to"] = member["mi_mind_finger_to"] = "0000-00-00 00:00:00"; // period fingers' end (FingerPay)
		}

		public Dictionary<string, Dictionary<string, string>> Table(string key)
		{
			Dictionary<string, Dictionary<string, string>> t;
			if (!tables.TryGetValue(key, out t)) tables[key] = t = new Dictionary<string, Dictionary<string, string>>();
			return t;
		}

		public long Num(string key)
		{
			long v;
			return member.TryGetValue(key, out string s) && long.TryParse(s, out v) ? v : 0;
		}

		// day-dungeon hearts come back one per mi_heart_gap seconds
		public void Hearts(long now)
		{
			long num = Num("mi_heart_num"), max = Num("mi_heart_max"), gap = System.Math.Max(1, Num("mi_heart_gap")), time = Num("mi_heart_time");
			if (num >= max) return;
			long n = (now - time) / gap;
			if (n <= 0) return;
			num = System.Math.Min(max, num + n);
			member["mi_heart_num"] = num.ToString();
			member["mi_heart_time"] = (num >= max ? now : time + n * gap).ToString();
		}
	}
}
