/*
 * Gathers compile-time string identifiers for a set of achievements and one leaderboard into a
 * single static class with no methods or state. Each achievement constant's name pairs a tracked
 * event with a count or score, so callers pick the constant for the threshold they have reached.
 */
using UnityEngine;

namespace GPGS
{
	/// <summary>
	/// Being static with only const fields, it cannot be instantiated and holds no state.
	/// </summary>
	public static class Leaderboard
	{
		/// <summary>
		/// Const strings are copied into calling code at compile time, so a changed value reaches
		/// another assembly only after that assembly is rebuilt.
		/// </summary>
		public const string achievement_item_key_hold_50 = "YOUR_ACHIEVEMENT_ITEM_KEY_HOLD_50_ID";
		public const string achievement_player_dead_10 = "YOUR_ACHIEVEMENT_PLAYER_DEAD_10_ID";
		public const string achievement_spider_tab_10 = "YOUR_ACHIEVEMENT_SPIDER_TAB_10_ID";
		public const string achievement_monster_kill_300 = "YOUR_ACHIEVEMENT_MONSTER_KILL_300_ID";
		public const string achievement_best_score_1000000 = "YOUR_ACHIEVEMENT_BEST_SCORE_1000000_ID";
		public const string achievement_gold_box_1 = "YOUR_ACHIEVEMENT_GOLD_BOX_1_ID";
		public const string achievement_object_click_50 = "YOUR_ACHIEVEMENT_OBJECT_CLICK_50_ID";
		public const string achievement_best_score_100000 = "YOUR_ACHIEVEMENT_BEST_SCORE_100000_ID";
		public const string achievement_monster_kill_10 = "YOUR_ACHIEVEMENT_MONSTER_KILL_10_ID";
		public const string achievement_object_click_1 = "YOUR_ACHIEVEMENT_OBJECT_CLICK_1_ID";
		public const string achievement_item_key_hold_100 = "YOUR_ACHIEVEMENT_ITEM_KEY_HOLD_100_ID";
		public const string achievement_first_skill_use = "YOUR_ACHIEVEMENT_FIRST_SKILL_USE_ID";
		public const string achievement_object_click_100 = "YOUR_ACHIEVEMENT_OBJECT_CLICK_100_ID";
		public const string achievement_legend_hero = "YOUR_ACHIEVEMENT_LEGEND_HERO_ID";
		public const string achievement_monster_kill_100 = "YOUR_ACHIEVEMENT_MONSTER_KILL_100_ID";
		public const string achievement_gold_box_100 = "YOUR_ACHIEVEMENT_GOLD_BOX_100_ID";
		public const string achievement_player_dead_50 = "YOUR_ACHIEVEMENT_PLAYER_DEAD_50_ID";
		public const string achievement_best_score_10000 = "YOUR_ACHIEVEMENT_BEST_SCORE_10000_ID";
		public const string achievement_monster_kill_50 = "YOUR_ACHIEVEMENT_MONSTER_KILL_50_ID";
		public const string achievement_item_dia_hold_50 = "YOUR_ACHIEVEMENT_ITEM_DIA_HOLD_50_ID";
		/// <summary>
		/// The only leaderboard identifier here; declaration order has no effect, so it can sit
		/// among the achievement constants.
		/// </summary>
		public const string leaderboard_best_score = "YOUR_LEADERBOARD_BEST_SCORE_ID";
		public const string achievement_spider_tab_30 = "YOUR_ACHIEVEMENT_SPIDER_TAB_30_ID";
		public const string achievement_player_dead_1 = "YOUR_ACHIEVEMENT_PLAYER_DEAD_1_ID";
		public const string achievement_item_dia_hold_100 = "YOUR_ACHIEVEMENT_ITEM_DIA_HOLD_100_ID";
		public const string achievement_skill_use_50 = "YOUR_ACHIEVEMENT_SKILL_USE_50_ID";
		public const string achievement_spider_tab_20 = "YOUR_ACHIEVEMENT_SPIDER_TAB_20_ID";
		/// <summary>
		/// The best-score series runs 1000, 10000, 100000 and 1000000, each its own constant.
		/// </summary>
		public const string achievement_best_score_1000 = "YOUR_ACHIEVEMENT_BEST_SCORE_1000_ID";
	}
}
