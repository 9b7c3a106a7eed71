/*
 * Defines the achievement record; a static constructor, which C# runs once before the type's first
 * use, builds one "Level N Completed" entry per level, then six speed and streak entries.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Achievement {
	static Achievement() {
		List<Achievement> achievements = new List<Achievement>();
		Achievement achievement;
		// Level entries get ids 1 to Globals.numberOfLevels, with achievementID equal to id; with
		// 15 levels, that gives ids 1 to 15.
		for (int i = 1; i <= Globals.numberOfLevels; i++) {
			achievement = new Achievement();
			achievement.id = i;
			achievement.achievementID = i;
			achievement.name = "Level" + i + " Completed";
			achievements.Add(achievement);
		}
		achievement = new Achievement();
		// The six extras continue the numbering after the last level, so with 15 levels they get
		// ids 16 to 21 and leave achievementID at 0.
		achievement.id = Globals.numberOfLevels + 1;
		achievement.name = "2.5 Sec/Note";
		achievements.Add(achievement);
		achievement = new Achievement();
		achievement.id = Globals.numberOfLevels + 2;
		achievement.name = "2 Sec/Note";
		achievements.Add(achievement);
		achievement = new Achievement();
		achievement.id = Globals.numberOfLevels + 3;
		achievement.name = "1.5 Sec/Note";
		achievements.Add(achievement);
		achievement = new Achievement();
		achievement.id = Globals.numberOfLevels + 4;
		achievement.name = "1 Sec/Note";
		achievements.Add(achievement);
		achievement = new Achievement();
		achievement.id = Globals.numberOfLevels + 5;
		achievement.name = "< 1 Sec/Note";
		achievements.Add(achievement);
		achievement = new Achievement();
		achievement.id = Globals.numberOfLevels + 6;
		achievement.name = "Scored times 100% 5 times in a row";
		achievements.Add(achievement);
	}
	public int id { get; set; }
	public int achievementID { get; set; }
	public string name { get; set; }
}
