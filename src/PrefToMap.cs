/*
 * Turns saved per-level scores into calls on LevelsMap.CompleteLevel. One static method checks 152
 * PlayerPrefs integer keys in a fixed order, from River1_1Score to Desert4_8Score. Each key maps
 * to a level number from 1 to 152, and the method calls CompleteLevel with that number and a grade
 * of 3, 2 or 1, taken from score thresholds where a lower score gives a higher grade. The walk
 * stops at the first key that is absent, so only an unbroken run of levels from level 1 is passed
 * on. The class keeps no state of its own, so each call re-reads PlayerPrefs and repeats every
 * CompleteLevel call for that run.
 */
using UnityEngine;

/// <summary>
/// Its only member is static, so callers use PrefToMap.UpdateScore() directly and need no component
/// instance in the scene, even though the class derives from MonoBehaviour.
/// </summary>
public class PrefToMap : MonoBehaviour {

	//...........................................1.........................................................
	public static void UpdateScore () {
		// Every block first checks that its key exists. If it is missing, the else branch returns
		// at once, and no later key is read even if it is stored. Block order therefore matters:
		// River1_1Score gates all 152 levels, so a player with saved scores only for later levels
		// gets no calls at all.
		if (PlayerPrefs.HasKey("River1_1Score")){
			// Three-tier grading with threshold T = 2. A score of 2 or less calls CompleteLevel(1,
			// 3), a score of 3 calls (1, 2), and 4 or more calls (1, 1). The three ranges together
			// cover every int, so exactly one call is made, and 0 or negative scores land in the
			// first branch. If the first test matches, the later GetInt calls are skipped.
			if (PlayerPrefs.GetInt("River1_1Score")<=2){LevelsMap.CompleteLevel(1, 3);}
			else if (PlayerPrefs.GetInt("River1_1Score")==3){LevelsMap.CompleteLevel(1, 2);}
			else if (PlayerPrefs.GetInt("River1_1Score")>=4){LevelsMap.CompleteLevel(1, 1);}
		}else{return;}
		
		// Level 2 is reached only after level 1's key was found, whatever grade level 1 got. The
		// grade has no effect on whether the walk goes on; only the key's presence does.
		if (PlayerPrefs.HasKey("River1_2Score")){
			// The same T = 2 as level 1: for example, a score of 3 gives CompleteLevel(2, 2).
			if (PlayerPrefs.GetInt("River1_2Score")<=2){LevelsMap.CompleteLevel(2, 3);}
			else if (PlayerPrefs.GetInt("River1_2Score")==3){LevelsMap.CompleteLevel(2, 2);}
			else if (PlayerPrefs.GetInt("River1_2Score")>=4){LevelsMap.CompleteLevel(2, 1);}
		}else{return;}
		
		// This key is read only when both River1_1Score and River1_2Score exist.
		if (PlayerPrefs.HasKey("River1_3Score")){
			// T = 2 again: a score of 1 gives grade 3, and a score of 6 gives grade 1.
			if (PlayerPrefs.GetInt("River1_3Score")<=2){LevelsMap.CompleteLevel(3, 3);}
			else if (PlayerPrefs.GetInt("River1_3Score")==3){LevelsMap.CompleteLevel(3, 2);}
			else if (PlayerPrefs.GetInt("River1_3Score")>=4){LevelsMap.CompleteLevel(3, 1);}
		}else{return;}
		
		// Thresholds are set per level and follow no formula, so a block copied to add or change a
		// level needs its own three numbers edited consistently.
		if (PlayerPrefs.HasKey("River1_4Score")){
			// T = 3 here: a score of 3 gives CompleteLevel(4, 3), 4 gives (4, 2), and 5 or more
			// gives (4, 1). The three numbers in a block must stay consecutive (T, T+1, T+2), or
			// some scores would match no branch and make no call.
			if (PlayerPrefs.GetInt("River1_4Score")<=3){LevelsMap.CompleteLevel(4, 3);}
			else if (PlayerPrefs.GetInt("River1_4Score")==4){LevelsMap.CompleteLevel(4, 2);}
			else if (PlayerPrefs.GetInt("River1_4Score")>=5){LevelsMap.CompleteLevel(4, 1);}
		}else{return;}
		
		// River1_5Score is one of the most lenient three-tier levels, with T = 5, the largest
		// threshold the method uses.
		if (PlayerPrefs.HasKey("River1_5Score")){
			// With T = 5, a score of 5 still gives grade 3, 6 gives grade 2, and 7 or more gives
			// grade 1.
			if (PlayerPrefs.GetInt("River1_5Score")<=5){LevelsMap.CompleteLevel(5, 3);}
			else if (PlayerPrefs.GetInt("River1_5Score")==6){LevelsMap.CompleteLevel(5, 2);}
			else if (PlayerPrefs.GetInt("River1_5Score")>=7){LevelsMap.CompleteLevel(5, 1);}
		}else{return;}
		
		// Level 6 uses the same pattern with its own threshold.
		if (PlayerPrefs.HasKey("River1_6Score")){
			// T = 3: a score of 4 gives CompleteLevel(6, 2).
			if (PlayerPrefs.GetInt("River1_6Score")<=3){LevelsMap.CompleteLevel(6, 3);}
			else if (PlayerPrefs.GetInt("River1_6Score")==4){LevelsMap.CompleteLevel(6, 2);}
			else if (PlayerPrefs.GetInt("River1_6Score")>=5){LevelsMap.CompleteLevel(6, 1);}
		}else{return;}
		
		// Level 7 goes back to the T = 2 grading of the first three levels.
		if (PlayerPrefs.HasKey("River1_7Score")){
			// A score of 3 gives grade 2, and 4 or more gives grade 1.
			if (PlayerPrefs.GetInt("River1_7Score")<=2){LevelsMap.CompleteLevel(7, 3);}
			else if (PlayerPrefs.GetInt("River1_7Score")==3){LevelsMap.CompleteLevel(7, 2);}
			else if (PlayerPrefs.GetInt("River1_7Score")>=4){LevelsMap.CompleteLevel(7, 1);}
		}else{return;}
		
		// The last River1 key: after this block, numbering continues into the next theme of world
		// 1 without restarting.
		if (PlayerPrefs.HasKey("River1_8Score")){
			// T = 4: scores up to 4 give grade 3, 5 gives 2, and 6 or more gives 1.
			if (PlayerPrefs.GetInt("River1_8Score")<=4){LevelsMap.CompleteLevel(8, 3);}
			else if (PlayerPrefs.GetInt("River1_8Score")==5){LevelsMap.CompleteLevel(8, 2);}
			else if (PlayerPrefs.GetInt("River1_8Score")>=6){LevelsMap.CompleteLevel(8, 1);}
		}else{return;}

		// For worlds 1 to 3, level numbers follow (world − 1) × 40 + themeIndex × 8 + slot. The
		// theme order is River 0, Beach 1, Space 2, Castle 3, Desert 4, and the slot is 1 to 8.
		// Beach1_1Score is therefore 0 + 8 + 1 = 9.
		if (PlayerPrefs.HasKey("Beach1_1Score")){
			// T = 2 for level 9: a score of 3 gives CompleteLevel(9, 2).
			if (PlayerPrefs.GetInt("Beach1_1Score")<=2){LevelsMap.CompleteLevel(9, 3);}
			else if (PlayerPrefs.GetInt("Beach1_1Score")==3){LevelsMap.CompleteLevel(9, 2);}
			else if (PlayerPrefs.GetInt("Beach1_1Score")>=4){LevelsMap.CompleteLevel(9, 1);}
		}else{return;}
		
		// Beach1_2Score maps to 0 + 8 + 2 = 10.
		if (PlayerPrefs.HasKey("Beach1_2Score")){
			// Same T = 2 grading as level 9.
			if (PlayerPrefs.GetInt("Beach1_2Score")<=2){LevelsMap.CompleteLevel(10, 3);}
			else if (PlayerPrefs.GetInt("Beach1_2Score")==3){LevelsMap.CompleteLevel(10, 2);}
			else if (PlayerPrefs.GetInt("Beach1_2Score")>=4){LevelsMap.CompleteLevel(10, 1);}
		}else{return;}
		
		// Level 11 has a much wider top band than its neighbours.
		if (PlayerPrefs.HasKey("Beach1_3Score")){
			// T = 5: a score of 5 gives grade 3, 6 gives grade 2, and 7 or more gives grade 1.
			if (PlayerPrefs.GetInt("Beach1_3Score")<=5){LevelsMap.CompleteLevel(11, 3);}
			else if (PlayerPrefs.GetInt("Beach1_3Score")==6){LevelsMap.CompleteLevel(11, 2);}
			else if (PlayerPrefs.GetInt("Beach1_3Score")>=7){LevelsMap.CompleteLevel(11, 1);}
		}else{return;}
		
		// Level 12 returns to the tight T = 2 grading.
		if (PlayerPrefs.HasKey("Beach1_4Score")){
			// A score of 2 or less gives CompleteLevel(12, 3).
			if (PlayerPrefs.GetInt("Beach1_4Score")<=2){LevelsMap.CompleteLevel(12, 3);}
			else if (PlayerPrefs.GetInt("Beach1_4Score")==3){LevelsMap.CompleteLevel(12, 2);}
			else if (PlayerPrefs.GetInt("Beach1_4Score")>=4){LevelsMap.CompleteLevel(12, 1);}
		}else{return;}
		
		// Level 13 is graded like level 12.
		if (PlayerPrefs.HasKey("Beach1_5Score")){
			// A score of 4 or more gives CompleteLevel(13, 1).
			if (PlayerPrefs.GetInt("Beach1_5Score")<=2){LevelsMap.CompleteLevel(13, 3);}
			else if (PlayerPrefs.GetInt("Beach1_5Score")==3){LevelsMap.CompleteLevel(13, 2);}
			else if (PlayerPrefs.GetInt("Beach1_5Score")>=4){LevelsMap.CompleteLevel(13, 1);}
		}else{return;}
		
		// Level 14 allows more before losing the top grade.
		if (PlayerPrefs.HasKey("Beach1_6Score")){
			// T = 4: a score of 5 gives grade 2, and 6 gives grade 1.
			if (PlayerPrefs.GetInt("Beach1_6Score")<=4){LevelsMap.CompleteLevel(14, 3);}
			else if (PlayerPrefs.GetInt("Beach1_6Score")==5){LevelsMap.CompleteLevel(14, 2);}
			else if (PlayerPrefs.GetInt("Beach1_6Score")>=6){LevelsMap.CompleteLevel(14, 1);}
		}else{return;}
		
		// Level 15 is T = 2, like most early levels.
		if (PlayerPrefs.HasKey("Beach1_7Score")){
			// A score of 3 gives CompleteLevel(15, 2).
			if (PlayerPrefs.GetInt("Beach1_7Score")<=2){LevelsMap.CompleteLevel(15, 3);}
			else if (PlayerPrefs.GetInt("Beach1_7Score")==3){LevelsMap.CompleteLevel(15, 2);}
			else if (PlayerPrefs.GetInt("Beach1_7Score")>=4){LevelsMap.CompleteLevel(15, 1);}
		}else{return;}
		
		// The last Beach1 key, level 16 = 8 + 8.
		if (PlayerPrefs.HasKey("Beach1_8Score")){
			// T = 4: a score of 4 gives grade 3, and 6 gives grade 1.
			if (PlayerPrefs.GetInt("Beach1_8Score")<=4){LevelsMap.CompleteLevel(16, 3);}
			else if (PlayerPrefs.GetInt("Beach1_8Score")==5){LevelsMap.CompleteLevel(16, 2);}
			else if (PlayerPrefs.GetInt("Beach1_8Score")>=6){LevelsMap.CompleteLevel(16, 1);}
		}else{return;}

		// Space1 keys take levels 17 to 24, since themeIndex 2 × 8 = 16 plus slots 1 to 8.
		if (PlayerPrefs.HasKey("Space1_1Score")){
			// T = 2 for level 17.
			if (PlayerPrefs.GetInt("Space1_1Score")<=2){LevelsMap.CompleteLevel(17, 3);}
			else if (PlayerPrefs.GetInt("Space1_1Score")==3){LevelsMap.CompleteLevel(17, 2);}
			else if (PlayerPrefs.GetInt("Space1_1Score")>=4){LevelsMap.CompleteLevel(17, 1);}
		}else{return;}
		
		// Level 18, also T = 2.
		if (PlayerPrefs.HasKey("Space1_2Score")){
			// A score of 3 gives CompleteLevel(18, 2).
			if (PlayerPrefs.GetInt("Space1_2Score")<=2){LevelsMap.CompleteLevel(18, 3);}
			else if (PlayerPrefs.GetInt("Space1_2Score")==3){LevelsMap.CompleteLevel(18, 2);}
			else if (PlayerPrefs.GetInt("Space1_2Score")>=4){LevelsMap.CompleteLevel(18, 1);}
		}else{return;}
		
		// Level 19, T = 2.
		if (PlayerPrefs.HasKey("Space1_3Score")){
			// A score of 4 or more gives CompleteLevel(19, 1).
			if (PlayerPrefs.GetInt("Space1_3Score")<=2){LevelsMap.CompleteLevel(19, 3);}
			else if (PlayerPrefs.GetInt("Space1_3Score")==3){LevelsMap.CompleteLevel(19, 2);}
			else if (PlayerPrefs.GetInt("Space1_3Score")>=4){LevelsMap.CompleteLevel(19, 1);}
		}else{return;}
		
		// Level 20 is one of the T = 5 levels.
		if (PlayerPrefs.HasKey("Space1_4Score")){
			// A score of 6 gives CompleteLevel(20, 2), and a score of 5 still gives 3.
			if (PlayerPrefs.GetInt("Space1_4Score")<=5){LevelsMap.CompleteLevel(20, 3);}
			else if (PlayerPrefs.GetInt("Space1_4Score")==6){LevelsMap.CompleteLevel(20, 2);}
			else if (PlayerPrefs.GetInt("Space1_4Score")>=7){LevelsMap.CompleteLevel(20, 1);}
		}else{return;}
		
		// Level 21, T = 3.
		if (PlayerPrefs.HasKey("Space1_5Score")){
			// A score of 4 gives grade 2, and 5 or more gives grade 1.
			if (PlayerPrefs.GetInt("Space1_5Score")<=3){LevelsMap.CompleteLevel(21, 3);}
			else if (PlayerPrefs.GetInt("Space1_5Score")==4){LevelsMap.CompleteLevel(21, 2);}
			else if (PlayerPrefs.GetInt("Space1_5Score")>=5){LevelsMap.CompleteLevel(21, 1);}
		}else{return;}
		
		// Level 22 shares level 21's T = 3.
		if (PlayerPrefs.HasKey("Space1_6Score")){
			// A score of 3 gives CompleteLevel(22, 3).
			if (PlayerPrefs.GetInt("Space1_6Score")<=3){LevelsMap.CompleteLevel(22, 3);}
			else if (PlayerPrefs.GetInt("Space1_6Score")==4){LevelsMap.CompleteLevel(22, 2);}
			else if (PlayerPrefs.GetInt("Space1_6Score")>=5){LevelsMap.CompleteLevel(22, 1);}
		}else{return;}
		
		// Level 23, T = 2.
		if (PlayerPrefs.HasKey("Space1_7Score")){
			// A score of 3 gives grade 2.
			if (PlayerPrefs.GetInt("Space1_7Score")<=2){LevelsMap.CompleteLevel(23, 3);}
			else if (PlayerPrefs.GetInt("Space1_7Score")==3){LevelsMap.CompleteLevel(23, 2);}
			else if (PlayerPrefs.GetInt("Space1_7Score")>=4){LevelsMap.CompleteLevel(23, 1);}
		}else{return;}
		
		// The last Space1 key, level 24.
		if (PlayerPrefs.HasKey("Space1_8Score")){
			// T = 4: a score of 5 gives CompleteLevel(24, 2).
			if (PlayerPrefs.GetInt("Space1_8Score")<=4){LevelsMap.CompleteLevel(24, 3);}
			else if (PlayerPrefs.GetInt("Space1_8Score")==5){LevelsMap.CompleteLevel(24, 2);}
			else if (PlayerPrefs.GetInt("Space1_8Score")>=6){LevelsMap.CompleteLevel(24, 1);}
		}else{return;}

		// Castle1 keys, levels 25 to 32, use the two-tier pattern instead of three tiers.
		if (PlayerPrefs.HasKey("Castle1_1Score")){
			// Two-tier grading: a score of exactly 1 gives CompleteLevel(25, 3), and 2 or more
			// gives (25, 1). Grade 2 is never passed. A score of 0 or below matches neither
			// branch, so no call is made for this level. The key still exists, though, so the walk
			// continues to level 26.
			if (PlayerPrefs.GetInt("Castle1_1Score")==1){LevelsMap.CompleteLevel(25, 3);}
			else if (PlayerPrefs.GetInt("Castle1_1Score")>=2){LevelsMap.CompleteLevel(25, 1);}
		}else{return;}
		
		// Level 26, two-tier like all Castle1 levels.
		if (PlayerPrefs.HasKey("Castle1_2Score")){
			// A score of 1 gives grade 3; a score of 2 gives grade 1 directly.
			if (PlayerPrefs.GetInt("Castle1_2Score")==1){LevelsMap.CompleteLevel(26, 3);}
			else if (PlayerPrefs.GetInt("Castle1_2Score")>=2){LevelsMap.CompleteLevel(26, 1);}
		}else{return;}
		
		// Level 27, two-tier.
		if (PlayerPrefs.HasKey("Castle1_3Score")){
			// A score of 0 here makes no call but does not stop the walk.
			if (PlayerPrefs.GetInt("Castle1_3Score")==1){LevelsMap.CompleteLevel(27, 3);}
			else if (PlayerPrefs.GetInt("Castle1_3Score")>=2){LevelsMap.CompleteLevel(27, 1);}
		}else{return;}
		
		// Level 28, two-tier.
		if (PlayerPrefs.HasKey("Castle1_4Score")){
			// A score of 3 gives CompleteLevel(28, 1).
			if (PlayerPrefs.GetInt("Castle1_4Score")==1){LevelsMap.CompleteLevel(28, 3);}
			else if (PlayerPrefs.GetInt("Castle1_4Score")>=2){LevelsMap.CompleteLevel(28, 1);}
		}else{return;}
		
		// Level 29, two-tier.
		if (PlayerPrefs.HasKey("Castle1_5Score")){
			// Only a score of exactly 1 earns grade 3.
			if (PlayerPrefs.GetInt("Castle1_5Score")==1){LevelsMap.CompleteLevel(29, 3);}
			else if (PlayerPrefs.GetInt("Castle1_5Score")>=2){LevelsMap.CompleteLevel(29, 1);}
		}else{return;}
		
		// Level 30, two-tier.
		if (PlayerPrefs.HasKey("Castle1_6Score")){
			// A score of 2 or more gives grade 1.
			if (PlayerPrefs.GetInt("Castle1_6Score")==1){LevelsMap.CompleteLevel(30, 3);}
			else if (PlayerPrefs.GetInt("Castle1_6Score")>=2){LevelsMap.CompleteLevel(30, 1);}
		}else{return;}
		
		// Level 31, two-tier.
		if (PlayerPrefs.HasKey("Castle1_7Score")){
			// A score of 1 gives CompleteLevel(31, 3).
			if (PlayerPrefs.GetInt("Castle1_7Score")==1){LevelsMap.CompleteLevel(31, 3);}
			else if (PlayerPrefs.GetInt("Castle1_7Score")>=2){LevelsMap.CompleteLevel(31, 1);}
		}else{return;}
		
		// The last Castle1 key, level 32 = 3 × 8 + 8.
		if (PlayerPrefs.HasKey("Castle1_8Score")){
			// Same two-tier grading as levels 25 to 31.
			if (PlayerPrefs.GetInt("Castle1_8Score")==1){LevelsMap.CompleteLevel(32, 3);}
			else if (PlayerPrefs.GetInt("Castle1_8Score")>=2){LevelsMap.CompleteLevel(32, 1);}
		}else{return;}

		// Desert1 keys, levels 33 to 40 (themeIndex 4 × 8 = 32 plus slot), return to three-tier
		// grading.
		if (PlayerPrefs.HasKey("Desert1_1Score")){
			// T = 2: a score of 3 gives CompleteLevel(33, 2).
			if (PlayerPrefs.GetInt("Desert1_1Score")<=2){LevelsMap.CompleteLevel(33, 3);}
			else if (PlayerPrefs.GetInt("Desert1_1Score")==3){LevelsMap.CompleteLevel(33, 2);}
			else if (PlayerPrefs.GetInt("Desert1_1Score")>=4){LevelsMap.CompleteLevel(33, 1);}
		}else{return;}
		
		// Level 34, T = 2.
		if (PlayerPrefs.HasKey("Desert1_2Score")){
			// A score of 4 or more gives grade 1.
			if (PlayerPrefs.GetInt("Desert1_2Score")<=2){LevelsMap.CompleteLevel(34, 3);}
			else if (PlayerPrefs.GetInt("Desert1_2Score")==3){LevelsMap.CompleteLevel(34, 2);}
			else if (PlayerPrefs.GetInt("Desert1_2Score")>=4){LevelsMap.CompleteLevel(34, 1);}
		}else{return;}
		
		// Level 35, T = 2.
		if (PlayerPrefs.HasKey("Desert1_3Score")){
			// A score of 2 gives grade 3.
			if (PlayerPrefs.GetInt("Desert1_3Score")<=2){LevelsMap.CompleteLevel(35, 3);}
			else if (PlayerPrefs.GetInt("Desert1_3Score")==3){LevelsMap.CompleteLevel(35, 2);}
			else if (PlayerPrefs.GetInt("Desert1_3Score")>=4){LevelsMap.CompleteLevel(35, 1);}
		}else{return;}
		
		// Level 36, T = 2.
		if (PlayerPrefs.HasKey("Desert1_4Score")){
			// A score of 3 gives CompleteLevel(36, 2).
			if (PlayerPrefs.GetInt("Desert1_4Score")<=2){LevelsMap.CompleteLevel(36, 3);}
			else if (PlayerPrefs.GetInt("Desert1_4Score")==3){LevelsMap.CompleteLevel(36, 2);}
			else if (PlayerPrefs.GetInt("Desert1_4Score")>=4){LevelsMap.CompleteLevel(36, 1);}
		}else{return;}
		
		// Level 37, T = 3.
		if (PlayerPrefs.HasKey("Desert1_5Score")){
			// A score of 4 gives grade 2, and 5 gives grade 1.
			if (PlayerPrefs.GetInt("Desert1_5Score")<=3){LevelsMap.CompleteLevel(37, 3);}
			else if (PlayerPrefs.GetInt("Desert1_5Score")==4){LevelsMap.CompleteLevel(37, 2);}
			else if (PlayerPrefs.GetInt("Desert1_5Score")>=5){LevelsMap.CompleteLevel(37, 1);}
		}else{return;}
		
		// Level 38, T = 4.
		if (PlayerPrefs.HasKey("Desert1_6Score")){
			// A score of 5 gives grade 2, and 6 or more gives grade 1.
			if (PlayerPrefs.GetInt("Desert1_6Score")<=4){LevelsMap.CompleteLevel(38, 3);}
			else if (PlayerPrefs.GetInt("Desert1_6Score")==5){LevelsMap.CompleteLevel(38, 2);}
			else if (PlayerPrefs.GetInt("Desert1_6Score")>=6){LevelsMap.CompleteLevel(38, 1);}
		}else{return;}
		
		// Level 39, T = 5.
		if (PlayerPrefs.HasKey("Desert1_7Score")){
			// A score of 6 gives CompleteLevel(39, 2).
			if (PlayerPrefs.GetInt("Desert1_7Score")<=5){LevelsMap.CompleteLevel(39, 3);}
			else if (PlayerPrefs.GetInt("Desert1_7Score")==6){LevelsMap.CompleteLevel(39, 2);}
			else if (PlayerPrefs.GetInt("Desert1_7Score")>=7){LevelsMap.CompleteLevel(39, 1);}
		}else{return;}
		
		// Level 40 is the last key of world 1. World 2 keys are reached only if all 40 world-1
		// keys exist.
		if (PlayerPrefs.HasKey("Desert1_8Score")){
			// T = 5: a score of 7 or more gives CompleteLevel(40, 1).
			if (PlayerPrefs.GetInt("Desert1_8Score")<=5){LevelsMap.CompleteLevel(40, 3);}
			else if (PlayerPrefs.GetInt("Desert1_8Score")==6){LevelsMap.CompleteLevel(40, 2);}
			else if (PlayerPrefs.GetInt("Desert1_8Score")>=7){LevelsMap.CompleteLevel(40, 1);}
		}else{return;}
	//...........................................1.........................................................
				
	//...........................................2.........................................................
		if (PlayerPrefs.HasKey("River2_1Score")){
			// World 2 starts at level 41 = 40 + 0 + 1. River2 keys (41 to 48) are two-tier, unlike
			// the three-tier River1 keys. A score of 1 gives grade 3, 2 or more gives grade 1, and
			// 0 or below makes no call.
			if (PlayerPrefs.GetInt("River2_1Score")==1){LevelsMap.CompleteLevel(41, 3);}
			else if (PlayerPrefs.GetInt("River2_1Score")>=2){LevelsMap.CompleteLevel(41, 1);}
		}else{return;}
		
		// Level 42, two-tier.
		if (PlayerPrefs.HasKey("River2_2Score")){
			// A score of 2 gives CompleteLevel(42, 1).
			if (PlayerPrefs.GetInt("River2_2Score")==1){LevelsMap.CompleteLevel(42, 3);}
			else if (PlayerPrefs.GetInt("River2_2Score")>=2){LevelsMap.CompleteLevel(42, 1);}
		}else{return;}
		
		// Level 43, two-tier.
		if (PlayerPrefs.HasKey("River2_3Score")){
			// Only a score of 1 earns grade 3.
			if (PlayerPrefs.GetInt("River2_3Score")==1){LevelsMap.CompleteLevel(43, 3);}
			else if (PlayerPrefs.GetInt("River2_3Score")>=2){LevelsMap.CompleteLevel(43, 1);}
		}else{return;}
		
		// Level 44, two-tier.
		if (PlayerPrefs.HasKey("River2_4Score")){
			// A score of 5 gives grade 1, the same as a score of 2.
			if (PlayerPrefs.GetInt("River2_4Score")==1){LevelsMap.CompleteLevel(44, 3);}
			else if (PlayerPrefs.GetInt("River2_4Score")>=2){LevelsMap.CompleteLevel(44, 1);}
		}else{return;}
		
		// Level 45, two-tier.
		if (PlayerPrefs.HasKey("River2_5Score")){
			// A score of 1 gives CompleteLevel(45, 3).
			if (PlayerPrefs.GetInt("River2_5Score")==1){LevelsMap.CompleteLevel(45, 3);}
			else if (PlayerPrefs.GetInt("River2_5Score")>=2){LevelsMap.CompleteLevel(45, 1);}
		}else{return;}
		
		// Level 46, two-tier.
		if (PlayerPrefs.HasKey("River2_6Score")){
			// A score of 0 makes no call, and the walk goes on.
			if (PlayerPrefs.GetInt("River2_6Score")==1){LevelsMap.CompleteLevel(46, 3);}
			else if (PlayerPrefs.GetInt("River2_6Score")>=2){LevelsMap.CompleteLevel(46, 1);}
		}else{return;}
		
		// Level 47, two-tier.
		if (PlayerPrefs.HasKey("River2_7Score")){
			// A score of 2 or more gives grade 1.
			if (PlayerPrefs.GetInt("River2_7Score")==1){LevelsMap.CompleteLevel(47, 3);}
			else if (PlayerPrefs.GetInt("River2_7Score")>=2){LevelsMap.CompleteLevel(47, 1);}
		}else{return;}
		
		// The last River2 key, level 48.
		if (PlayerPrefs.HasKey("River2_8Score")){
			// Same two-tier grading as the rest of River2.
			if (PlayerPrefs.GetInt("River2_8Score")==1){LevelsMap.CompleteLevel(48, 3);}
			else if (PlayerPrefs.GetInt("River2_8Score")>=2){LevelsMap.CompleteLevel(48, 1);}
		}else{return;}

		// Beach2 keys take levels 49 to 56 (40 + 8 + slot) and are also two-tier.
		if (PlayerPrefs.HasKey("Beach2_1Score")){
			// A score of 1 gives CompleteLevel(49, 3); 2 or more gives (49, 1).
			if (PlayerPrefs.GetInt("Beach2_1Score")==1){LevelsMap.CompleteLevel(49, 3);}
			else if (PlayerPrefs.GetInt("Beach2_1Score")>=2){LevelsMap.CompleteLevel(49, 1);}
		}else{return;}
		
		// Level 50, two-tier.
		if (PlayerPrefs.HasKey("Beach2_2Score")){
			// A score of 3 gives grade 1.
			if (PlayerPrefs.GetInt("Beach2_2Score")==1){LevelsMap.CompleteLevel(50, 3);}
			else if (PlayerPrefs.GetInt("Beach2_2Score")>=2){LevelsMap.CompleteLevel(50, 1);}
		}else{return;}
		
		// Level 51, two-tier.
		if (PlayerPrefs.HasKey("Beach2_3Score")){
			// Only a score of 1 earns grade 3.
			if (PlayerPrefs.GetInt("Beach2_3Score")==1){LevelsMap.CompleteLevel(51, 3);}
			else if (PlayerPrefs.GetInt("Beach2_3Score")>=2){LevelsMap.CompleteLevel(51, 1);}
		}else{return;}
		
		// Level 52, two-tier.
		if (PlayerPrefs.HasKey("Beach2_4Score")){
			// A score of 1 gives CompleteLevel(52, 3).
			if (PlayerPrefs.GetInt("Beach2_4Score")==1){LevelsMap.CompleteLevel(52, 3);}
			else if (PlayerPrefs.GetInt("Beach2_4Score")>=2){LevelsMap.CompleteLevel(52, 1);}
		}else{return;}
		
		// Level 53, two-tier.
		if (PlayerPrefs.HasKey("Beach2_5Score")){
			// A score of 2 gives grade 1.
			if (PlayerPrefs.GetInt("Beach2_5Score")==1){LevelsMap.CompleteLevel(53, 3);}
			else if (PlayerPrefs.GetInt("Beach2_5Score")>=2){LevelsMap.CompleteLevel(53, 1);}
		}else{return;}
		
		// Level 54, two-tier.
		if (PlayerPrefs.HasKey("Beach2_6Score")){
			// A score of 0 or below makes no call here.
			if (PlayerPrefs.GetInt("Beach2_6Score")==1){LevelsMap.CompleteLevel(54, 3);}
			else if (PlayerPrefs.GetInt("Beach2_6Score")>=2){LevelsMap.CompleteLevel(54, 1);}
		}else{return;}
		
		// Level 55, two-tier.
		if (PlayerPrefs.HasKey("Beach2_7Score")){
			// A score of 4 gives CompleteLevel(55, 1).
			if (PlayerPrefs.GetInt("Beach2_7Score")==1){LevelsMap.CompleteLevel(55, 3);}
			else if (PlayerPrefs.GetInt("Beach2_7Score")>=2){LevelsMap.CompleteLevel(55, 1);}
		}else{return;}
		
		// The last Beach2 key, level 56.
		if (PlayerPrefs.HasKey("Beach2_8Score")){
			// Same two-tier grading as the rest of Beach2.
			if (PlayerPrefs.GetInt("Beach2_8Score")==1){LevelsMap.CompleteLevel(56, 3);}
			else if (PlayerPrefs.GetInt("Beach2_8Score")>=2){LevelsMap.CompleteLevel(56, 1);}
		}else{return;}

		// Space2 keys, levels 57 to 64 (40 + 16 + slot), go back to three-tier grading.
		if (PlayerPrefs.HasKey("Space2_1Score")){
			// T = 2: a score of 3 gives CompleteLevel(57, 2).
			if (PlayerPrefs.GetInt("Space2_1Score")<=2){LevelsMap.CompleteLevel(57, 3);}
			else if (PlayerPrefs.GetInt("Space2_1Score")==3){LevelsMap.CompleteLevel(57, 2);}
			else if (PlayerPrefs.GetInt("Space2_1Score")>=4){LevelsMap.CompleteLevel(57, 1);}
		}else{return;}
		
		// Level 58, T = 2.
		if (PlayerPrefs.HasKey("Space2_2Score")){
			// A score of 4 or more gives grade 1.
			if (PlayerPrefs.GetInt("Space2_2Score")<=2){LevelsMap.CompleteLevel(58, 3);}
			else if (PlayerPrefs.GetInt("Space2_2Score")==3){LevelsMap.CompleteLevel(58, 2);}
			else if (PlayerPrefs.GetInt("Space2_2Score")>=4){LevelsMap.CompleteLevel(58, 1);}
		}else{return;}
		
		// Level 59, T = 2.
		if (PlayerPrefs.HasKey("Space2_3Score")){
			// A score of 2 gives grade 3.
			if (PlayerPrefs.GetInt("Space2_3Score")<=2){LevelsMap.CompleteLevel(59, 3);}
			else if (PlayerPrefs.GetInt("Space2_3Score")==3){LevelsMap.CompleteLevel(59, 2);}
			else if (PlayerPrefs.GetInt("Space2_3Score")>=4){LevelsMap.CompleteLevel(59, 1);}
		}else{return;}
		
		// Level 60, T = 2.
		if (PlayerPrefs.HasKey("Space2_4Score")){
			// A score of 3 gives CompleteLevel(60, 2).
			if (PlayerPrefs.GetInt("Space2_4Score")<=2){LevelsMap.CompleteLevel(60, 3);}
			else if (PlayerPrefs.GetInt("Space2_4Score")==3){LevelsMap.CompleteLevel(60, 2);}
			else if (PlayerPrefs.GetInt("Space2_4Score")>=4){LevelsMap.CompleteLevel(60, 1);}
		}else{return;}
		
		// Level 61, T = 2.
		if (PlayerPrefs.HasKey("Space2_5Score")){
			// A score of 1 gives grade 3.
			if (PlayerPrefs.GetInt("Space2_5Score")<=2){LevelsMap.CompleteLevel(61, 3);}
			else if (PlayerPrefs.GetInt("Space2_5Score")==3){LevelsMap.CompleteLevel(61, 2);}
			else if (PlayerPrefs.GetInt("Space2_5Score")>=4){LevelsMap.CompleteLevel(61, 1);}
		}else{return;}
		
		// Level 62, T = 3.
		if (PlayerPrefs.HasKey("Space2_6Score")){
			// A score of 4 gives grade 2.
			if (PlayerPrefs.GetInt("Space2_6Score")<=3){LevelsMap.CompleteLevel(62, 3);}
			else if (PlayerPrefs.GetInt("Space2_6Score")==4){LevelsMap.CompleteLevel(62, 2);}
			else if (PlayerPrefs.GetInt("Space2_6Score")>=5){LevelsMap.CompleteLevel(62, 1);}
		}else{return;}
		
		// Level 63, T = 4.
		if (PlayerPrefs.HasKey("Space2_7Score")){
			// A score of 5 gives CompleteLevel(63, 2), and 6 gives (63, 1).
			if (PlayerPrefs.GetInt("Space2_7Score")<=4){LevelsMap.CompleteLevel(63, 3);}
			else if (PlayerPrefs.GetInt("Space2_7Score")==5){LevelsMap.CompleteLevel(63, 2);}
			else if (PlayerPrefs.GetInt("Space2_7Score")>=6){LevelsMap.CompleteLevel(63, 1);}
		}else{return;}
		
		// The last Space2 key, level 64, with T = 5.
		if (PlayerPrefs.HasKey("Space2_8Score")){
			// A score of 5 gives grade 3, 6 gives grade 2, and 7 gives grade 1.
			if (PlayerPrefs.GetInt("Space2_8Score")<=5){LevelsMap.CompleteLevel(64, 3);}
			else if (PlayerPrefs.GetInt("Space2_8Score")==6){LevelsMap.CompleteLevel(64, 2);}
			else if (PlayerPrefs.GetInt("Space2_8Score")>=7){LevelsMap.CompleteLevel(64, 1);}
		}else{return;}

		// Castle2 keys, levels 65 to 72, are three-tier, while Castle1 and Castle3 are two-tier.
		if (PlayerPrefs.HasKey("Castle2_1Score")){
			// T = 3: a score of 4 gives CompleteLevel(65, 2).
			if (PlayerPrefs.GetInt("Castle2_1Score")<=3){LevelsMap.CompleteLevel(65, 3);}
			else if (PlayerPrefs.GetInt("Castle2_1Score")==4){LevelsMap.CompleteLevel(65, 2);}
			else if (PlayerPrefs.GetInt("Castle2_1Score")>=5){LevelsMap.CompleteLevel(65, 1);}
		}else{return;}
		
		// Level 66, T = 4.
		if (PlayerPrefs.HasKey("Castle2_2Score")){
			// A score of 5 gives grade 2, and 6 or more gives grade 1.
			if (PlayerPrefs.GetInt("Castle2_2Score")<=4){LevelsMap.CompleteLevel(66, 3);}
			else if (PlayerPrefs.GetInt("Castle2_2Score")==5){LevelsMap.CompleteLevel(66, 2);}
			else if (PlayerPrefs.GetInt("Castle2_2Score")>=6){LevelsMap.CompleteLevel(66, 1);}
		}else{return;}
		
		// Level 67, T = 2.
		if (PlayerPrefs.HasKey("Castle2_3Score")){
			// A score of 3 gives grade 2.
			if (PlayerPrefs.GetInt("Castle2_3Score")<=2){LevelsMap.CompleteLevel(67, 3);}
			else if (PlayerPrefs.GetInt("Castle2_3Score")==3){LevelsMap.CompleteLevel(67, 2);}
			else if (PlayerPrefs.GetInt("Castle2_3Score")>=4){LevelsMap.CompleteLevel(67, 1);}
		}else{return;}
		
		// Level 68, T = 2.
		if (PlayerPrefs.HasKey("Castle2_4Score")){
			// A score of 4 gives CompleteLevel(68, 1).
			if (PlayerPrefs.GetInt("Castle2_4Score")<=2){LevelsMap.CompleteLevel(68, 3);}
			else if (PlayerPrefs.GetInt("Castle2_4Score")==3){LevelsMap.CompleteLevel(68, 2);}
			else if (PlayerPrefs.GetInt("Castle2_4Score")>=4){LevelsMap.CompleteLevel(68, 1);}
		}else{return;}
		
		// Level 69, T = 2.
		if (PlayerPrefs.HasKey("Castle2_5Score")){
			// A score of 2 gives grade 3.
			if (PlayerPrefs.GetInt("Castle2_5Score")<=2){LevelsMap.CompleteLevel(69, 3);}
			else if (PlayerPrefs.GetInt("Castle2_5Score")==3){LevelsMap.CompleteLevel(69, 2);}
			else if (PlayerPrefs.GetInt("Castle2_5Score")>=4){LevelsMap.CompleteLevel(69, 1);}
		}else{return;}
		
		// Level 70, T = 3.
		if (PlayerPrefs.HasKey("Castle2_6Score")){
			// A score of 4 gives grade 2.
			if (PlayerPrefs.GetInt("Castle2_6Score")<=3){LevelsMap.CompleteLevel(70, 3);}
			else if (PlayerPrefs.GetInt("Castle2_6Score")==4){LevelsMap.CompleteLevel(70, 2);}
			else if (PlayerPrefs.GetInt("Castle2_6Score")>=5){LevelsMap.CompleteLevel(70, 1);}
		}else{return;}
		
		// Level 71, T = 3.
		if (PlayerPrefs.HasKey("Castle2_7Score")){
			// A score of 5 or more gives grade 1.
			if (PlayerPrefs.GetInt("Castle2_7Score")<=3){LevelsMap.CompleteLevel(71, 3);}
			else if (PlayerPrefs.GetInt("Castle2_7Score")==4){LevelsMap.CompleteLevel(71, 2);}
			else if (PlayerPrefs.GetInt("Castle2_7Score")>=5){LevelsMap.CompleteLevel(71, 1);}
		}else{return;}
		
		// The last Castle2 key, level 72, with T = 3.
		if (PlayerPrefs.HasKey("Castle2_8Score")){
			// A score of 3 gives CompleteLevel(72, 3).
			if (PlayerPrefs.GetInt("Castle2_8Score")<=3){LevelsMap.CompleteLevel(72, 3);}
			else if (PlayerPrefs.GetInt("Castle2_8Score")==4){LevelsMap.CompleteLevel(72, 2);}
			else if (PlayerPrefs.GetInt("Castle2_8Score")>=5){LevelsMap.CompleteLevel(72, 1);}
		}else{return;}

		// Desert2 keys take levels 73 to 80 (40 + 32 + slot).
		if (PlayerPrefs.HasKey("Desert2_1Score")){
			// T = 2: a score of 3 gives grade 2.
			if (PlayerPrefs.GetInt("Desert2_1Score")<=2){LevelsMap.CompleteLevel(73, 3);}
			else if (PlayerPrefs.GetInt("Desert2_1Score")==3){LevelsMap.CompleteLevel(73, 2);}
			else if (PlayerPrefs.GetInt("Desert2_1Score")>=4){LevelsMap.CompleteLevel(73, 1);}
		}else{return;}
		
		// Level 74, T = 2.
		if (PlayerPrefs.HasKey("Desert2_2Score")){
			// A score of 4 gives grade 1.
			if (PlayerPrefs.GetInt("Desert2_2Score")<=2){LevelsMap.CompleteLevel(74, 3);}
			else if (PlayerPrefs.GetInt("Desert2_2Score")==3){LevelsMap.CompleteLevel(74, 2);}
			else if (PlayerPrefs.GetInt("Desert2_2Score")>=4){LevelsMap.CompleteLevel(74, 1);}
		}else{return;}
		
		// Level 75, T = 2.
		if (PlayerPrefs.HasKey("Desert2_3Score")){
			// A score of 1 gives CompleteLevel(75, 3).
			if (PlayerPrefs.GetInt("Desert2_3Score")<=2){LevelsMap.CompleteLevel(75, 3);}
			else if (PlayerPrefs.GetInt("Desert2_3Score")==3){LevelsMap.CompleteLevel(75, 2);}
			else if (PlayerPrefs.GetInt("Desert2_3Score")>=4){LevelsMap.CompleteLevel(75, 1);}
		}else{return;}
		
		// Level 76, T = 2.
		if (PlayerPrefs.HasKey("Desert2_4Score")){
			// A score of 3 gives grade 2.
			if (PlayerPrefs.GetInt("Desert2_4Score")<=2){LevelsMap.CompleteLevel(76, 3);}
			else if (PlayerPrefs.GetInt("Desert2_4Score")==3){LevelsMap.CompleteLevel(76, 2);}
			else if (PlayerPrefs.GetInt("Desert2_4Score")>=4){LevelsMap.CompleteLevel(76, 1);}
		}else{return;}
		
		// Level 77, T = 4.
		if (PlayerPrefs.HasKey("Desert2_5Score")){
			// A score of 5 gives grade 2, and 6 gives grade 1.
			if (PlayerPrefs.GetInt("Desert2_5Score")<=4){LevelsMap.CompleteLevel(77, 3);}
			else if (PlayerPrefs.GetInt("Desert2_5Score")==5){LevelsMap.CompleteLevel(77, 2);}
			else if (PlayerPrefs.GetInt("Desert2_5Score")>=6){LevelsMap.CompleteLevel(77, 1);}
		}else{return;}
		
		// Level 78, T = 3.
		if (PlayerPrefs.HasKey("Desert2_6Score")){
			// A score of 4 gives CompleteLevel(78, 2).
			if (PlayerPrefs.GetInt("Desert2_6Score")<=3){LevelsMap.CompleteLevel(78, 3);}
			else if (PlayerPrefs.GetInt("Desert2_6Score")==4){LevelsMap.CompleteLevel(78, 2);}
			else if (PlayerPrefs.GetInt("Desert2_6Score")>=5){LevelsMap.CompleteLevel(78, 1);}
		}else{return;}
		
		// Level 79, T = 3.
		if (PlayerPrefs.HasKey("Desert2_7Score")){
			// A score of 5 or more gives grade 1.
			if (PlayerPrefs.GetInt("Desert2_7Score")<=3){LevelsMap.CompleteLevel(79, 3);}
			else if (PlayerPrefs.GetInt("Desert2_7Score")==4){LevelsMap.CompleteLevel(79, 2);}
			else if (PlayerPrefs.GetInt("Desert2_7Score")>=5){LevelsMap.CompleteLevel(79, 1);}
		}else{return;}
		
		// Level 80 is the last key of world 2. World 3 is read only if all 80 earlier keys exist.
		if (PlayerPrefs.HasKey("Desert2_8Score")){
			// T = 4: a score of 5 gives CompleteLevel(80, 2).
			if (PlayerPrefs.GetInt("Desert2_8Score")<=4){LevelsMap.CompleteLevel(80, 3);}
			else if (PlayerPrefs.GetInt("Desert2_8Score")==5){LevelsMap.CompleteLevel(80, 2);}
			else if (PlayerPrefs.GetInt("Desert2_8Score")>=6){LevelsMap.CompleteLevel(80, 1);}
		}else{return;}
	//...........................................2.........................................................
		
	//...........................................3.........................................................
		if (PlayerPrefs.HasKey("River3_1Score")){
			// World 3 starts at level 81 = 2 × 40 + 0 + 1. River3 is three-tier, and this block
			// uses T = 2, so a score of 3 gives CompleteLevel(81, 2).
			if (PlayerPrefs.GetInt("River3_1Score")<=2){LevelsMap.CompleteLevel(81, 3);}
			else if (PlayerPrefs.GetInt("River3_1Score")==3){LevelsMap.CompleteLevel(81, 2);}
			else if (PlayerPrefs.GetInt("River3_1Score")>=4){LevelsMap.CompleteLevel(81, 1);}
		}else{return;}
		
		// Level 82, T = 2.
		if (PlayerPrefs.HasKey("River3_2Score")){
			// A score of 4 or more gives grade 1.
			if (PlayerPrefs.GetInt("River3_2Score")<=2){LevelsMap.CompleteLevel(82, 3);}
			else if (PlayerPrefs.GetInt("River3_2Score")==3){LevelsMap.CompleteLevel(82, 2);}
			else if (PlayerPrefs.GetInt("River3_2Score")>=4){LevelsMap.CompleteLevel(82, 1);}
		}else{return;}
		
		// Level 83, T = 3.
		if (PlayerPrefs.HasKey("River3_3Score")){
			// A score of 4 gives grade 2.
			if (PlayerPrefs.GetInt("River3_3Score")<=3){LevelsMap.CompleteLevel(83, 3);}
			else if (PlayerPrefs.GetInt("River3_3Score")==4){LevelsMap.CompleteLevel(83, 2);}
			else if (PlayerPrefs.GetInt("River3_3Score")>=5){LevelsMap.CompleteLevel(83, 1);}
		}else{return;}
		
		// Level 84, T = 3.
		if (PlayerPrefs.HasKey("River3_4Score")){
			// A score of 5 gives CompleteLevel(84, 1).
			if (PlayerPrefs.GetInt("River3_4Score")<=3){LevelsMap.CompleteLevel(84, 3);}
			else if (PlayerPrefs.GetInt("River3_4Score")==4){LevelsMap.CompleteLevel(84, 2);}
			else if (PlayerPrefs.GetInt("River3_4Score")>=5){LevelsMap.CompleteLevel(84, 1);}
		}else{return;}
		
		// Level 85, T = 2.
		if (PlayerPrefs.HasKey("River3_5Score")){
			// A score of 2 gives grade 3.
			if (PlayerPrefs.GetInt("River3_5Score")<=2){LevelsMap.CompleteLevel(85, 3);}
			else if (PlayerPrefs.GetInt("River3_5Score")==3){LevelsMap.CompleteLevel(85, 2);}
			else if (PlayerPrefs.GetInt("River3_5Score")>=4){LevelsMap.CompleteLevel(85, 1);}
		}else{return;}
		
		// Level 86, T = 4.
		if (PlayerPrefs.HasKey("River3_6Score")){
			// A score of 5 gives grade 2, and 6 gives grade 1.
			if (PlayerPrefs.GetInt("River3_6Score")<=4){LevelsMap.CompleteLevel(86, 3);}
			else if (PlayerPrefs.GetInt("River3_6Score")==5){LevelsMap.CompleteLevel(86, 2);}
			else if (PlayerPrefs.GetInt("River3_6Score")>=6){LevelsMap.CompleteLevel(86, 1);}
		}else{return;}
		
		// Level 87, T = 3.
		if (PlayerPrefs.HasKey("River3_7Score")){
			// A score of 4 gives CompleteLevel(87, 2).
			if (PlayerPrefs.GetInt("River3_7Score")<=3){LevelsMap.CompleteLevel(87, 3);}
			else if (PlayerPrefs.GetInt("River3_7Score")==4){LevelsMap.CompleteLevel(87, 2);}
			else if (PlayerPrefs.GetInt("River3_7Score")>=5){LevelsMap.CompleteLevel(87, 1);}
		}else{return;}
		
		// The last River3 key, level 88, with T = 2.
		if (PlayerPrefs.HasKey("River3_8Score")){
			// A score of 3 gives grade 2.
			if (PlayerPrefs.GetInt("River3_8Score")<=2){LevelsMap.CompleteLevel(88, 3);}
			else if (PlayerPrefs.GetInt("River3_8Score")==3){LevelsMap.CompleteLevel(88, 2);}
			else if (PlayerPrefs.GetInt("River3_8Score")>=4){LevelsMap.CompleteLevel(88, 1);}
		}else{return;}

		// Beach3 keys take levels 89 to 96 (80 + 8 + slot), and several of them use wide
		// thresholds.
		if (PlayerPrefs.HasKey("Beach3_1Score")){
			// T = 3: a score of 4 gives CompleteLevel(89, 2).
			if (PlayerPrefs.GetInt("Beach3_1Score")<=3){LevelsMap.CompleteLevel(89, 3);}
			else if (PlayerPrefs.GetInt("Beach3_1Score")==4){LevelsMap.CompleteLevel(89, 2);}
			else if (PlayerPrefs.GetInt("Beach3_1Score")>=5){LevelsMap.CompleteLevel(89, 1);}
		}else{return;}
		
		// Level 90, T = 5.
		if (PlayerPrefs.HasKey("Beach3_2Score")){
			// A score of 6 gives grade 2, and 7 or more gives grade 1.
			if (PlayerPrefs.GetInt("Beach3_2Score")<=5){LevelsMap.CompleteLevel(90, 3);}
			else if (PlayerPrefs.GetInt("Beach3_2Score")==6){LevelsMap.CompleteLevel(90, 2);}
			else if (PlayerPrefs.GetInt("Beach3_2Score")>=7){LevelsMap.CompleteLevel(90, 1);}
		}else{return;}
		
		// Level 91, T = 3.
		if (PlayerPrefs.HasKey("Beach3_3Score")){
			// A score of 5 gives grade 1.
			if (PlayerPrefs.GetInt("Beach3_3Score")<=3){LevelsMap.CompleteLevel(91, 3);}
			else if (PlayerPrefs.GetInt("Beach3_3Score")==4){LevelsMap.CompleteLevel(91, 2);}
			else if (PlayerPrefs.GetInt("Beach3_3Score")>=5){LevelsMap.CompleteLevel(91, 1);}
		}else{return;}
		
		// Level 92, T = 3.
		if (PlayerPrefs.HasKey("Beach3_4Score")){
			// A score of 3 gives CompleteLevel(92, 3).
			if (PlayerPrefs.GetInt("Beach3_4Score")<=3){LevelsMap.CompleteLevel(92, 3);}
			else if (PlayerPrefs.GetInt("Beach3_4Score")==4){LevelsMap.CompleteLevel(92, 2);}
			else if (PlayerPrefs.GetInt("Beach3_4Score")>=5){LevelsMap.CompleteLevel(92, 1);}
		}else{return;}
		
		// Level 93, T = 4.
		if (PlayerPrefs.HasKey("Beach3_5Score")){
			// A score of 5 gives grade 2.
			if (PlayerPrefs.GetInt("Beach3_5Score")<=4){LevelsMap.CompleteLevel(93, 3);}
			else if (PlayerPrefs.GetInt("Beach3_5Score")==5){LevelsMap.CompleteLevel(93, 2);}
			else if (PlayerPrefs.GetInt("Beach3_5Score")>=6){LevelsMap.CompleteLevel(93, 1);}
		}else{return;}
		
		// Level 94, T = 5.
		if (PlayerPrefs.HasKey("Beach3_6Score")){
			// A score of 6 gives CompleteLevel(94, 2).
			if (PlayerPrefs.GetInt("Beach3_6Score")<=5){LevelsMap.CompleteLevel(94, 3);}
			else if (PlayerPrefs.GetInt("Beach3_6Score")==6){LevelsMap.CompleteLevel(94, 2);}
			else if (PlayerPrefs.GetInt("Beach3_6Score")>=7){LevelsMap.CompleteLevel(94, 1);}
		}else{return;}
		
		// Level 95, T = 5.
		if (PlayerPrefs.HasKey("Beach3_7Score")){
			// A score of 7 or more gives grade 1.
			if (PlayerPrefs.GetInt("Beach3_7Score")<=5){LevelsMap.CompleteLevel(95, 3);}
			else if (PlayerPrefs.GetInt("Beach3_7Score")==6){LevelsMap.CompleteLevel(95, 2);}
			else if (PlayerPrefs.GetInt("Beach3_7Score")>=7){LevelsMap.CompleteLevel(95, 1);}
		}else{return;}
		
		// The last Beach3 key, level 96, with T = 3.
		if (PlayerPrefs.HasKey("Beach3_8Score")){
			// A score of 4 gives grade 2.
			if (PlayerPrefs.GetInt("Beach3_8Score")<=3){LevelsMap.CompleteLevel(96, 3);}
			else if (PlayerPrefs.GetInt("Beach3_8Score")==4){LevelsMap.CompleteLevel(96, 2);}
			else if (PlayerPrefs.GetInt("Beach3_8Score")>=5){LevelsMap.CompleteLevel(96, 1);}
		}else{return;}

		// Space3 keys take levels 97 to 104 (80 + 16 + slot).
		if (PlayerPrefs.HasKey("Space3_1Score")){
			// T = 2: a score of 3 gives CompleteLevel(97, 2).
			if (PlayerPrefs.GetInt("Space3_1Score")<=2){LevelsMap.CompleteLevel(97, 3);}
			else if (PlayerPrefs.GetInt("Space3_1Score")==3){LevelsMap.CompleteLevel(97, 2);}
			else if (PlayerPrefs.GetInt("Space3_1Score")>=4){LevelsMap.CompleteLevel(97, 1);}
		}else{return;}
		
		// Level 98, T = 2.
		if (PlayerPrefs.HasKey("Space3_2Score")){
			// A score of 4 gives grade 1.
			if (PlayerPrefs.GetInt("Space3_2Score")<=2){LevelsMap.CompleteLevel(98, 3);}
			else if (PlayerPrefs.GetInt("Space3_2Score")==3){LevelsMap.CompleteLevel(98, 2);}
			else if (PlayerPrefs.GetInt("Space3_2Score")>=4){LevelsMap.CompleteLevel(98, 1);}
		}else{return;}
		
		// Level 99, T = 2.
		if (PlayerPrefs.HasKey("Space3_3Score")){
			// A score of 2 gives grade 3.
			if (PlayerPrefs.GetInt("Space3_3Score")<=2){LevelsMap.CompleteLevel(99, 3);}
			else if (PlayerPrefs.GetInt("Space3_3Score")==3){LevelsMap.CompleteLevel(99, 2);}
			else if (PlayerPrefs.GetInt("Space3_3Score")>=4){LevelsMap.CompleteLevel(99, 1);}
		}else{return;}
		
		// Level 100, T = 4.
		if (PlayerPrefs.HasKey("Space3_4Score")){
			// A score of 5 gives CompleteLevel(100, 2).
			if (PlayerPrefs.GetInt("Space3_4Score")<=4){LevelsMap.CompleteLevel(100, 3);}
			else if (PlayerPrefs.GetInt("Space3_4Score")==5){LevelsMap.CompleteLevel(100, 2);}
			else if (PlayerPrefs.GetInt("Space3_4Score")>=6){LevelsMap.CompleteLevel(100, 1);}
		}else{return;}
		
		// Level 101, T = 4.
		if (PlayerPrefs.HasKey("Space3_5Score")){
			// A score of 6 or more gives grade 1.
			if (PlayerPrefs.GetInt("Space3_5Score")<=4){LevelsMap.CompleteLevel(101, 3);}
			else if (PlayerPrefs.GetInt("Space3_5Score")==5){LevelsMap.CompleteLevel(101, 2);}
			else if (PlayerPrefs.GetInt("Space3_5Score")>=6){LevelsMap.CompleteLevel(101, 1);}
		}else{return;}
		
		// Level 102, T = 3.
		if (PlayerPrefs.HasKey("Space3_6Score")){
			// A score of 4 gives grade 2.
			if (PlayerPrefs.GetInt("Space3_6Score")<=3){LevelsMap.CompleteLevel(102, 3);}
			else if (PlayerPrefs.GetInt("Space3_6Score")==4){LevelsMap.CompleteLevel(102, 2);}
			else if (PlayerPrefs.GetInt("Space3_6Score")>=5){LevelsMap.CompleteLevel(102, 1);}
		}else{return;}
		
		// Level 103, T = 2.
		if (PlayerPrefs.HasKey("Space3_7Score")){
			// A score of 3 gives CompleteLevel(103, 2).
			if (PlayerPrefs.GetInt("Space3_7Score")<=2){LevelsMap.CompleteLevel(103, 3);}
			else if (PlayerPrefs.GetInt("Space3_7Score")==3){LevelsMap.CompleteLevel(103, 2);}
			else if (PlayerPrefs.GetInt("Space3_7Score")>=4){LevelsMap.CompleteLevel(103, 1);}
		}else{return;}
		
		// The last Space3 key, level 104, with T = 3.
		if (PlayerPrefs.HasKey("Space3_8Score")){
			// A score of 5 gives grade 1.
			if (PlayerPrefs.GetInt("Space3_8Score")<=3){LevelsMap.CompleteLevel(104, 3);}
			else if (PlayerPrefs.GetInt("Space3_8Score")==4){LevelsMap.CompleteLevel(104, 2);}
			else if (PlayerPrefs.GetInt("Space3_8Score")>=5){LevelsMap.CompleteLevel(104, 1);}
		}else{return;}

		// Castle3 keys, levels 105 to 112, are two-tier like Castle1.
		if (PlayerPrefs.HasKey("Castle3_1Score")){
			// A score of 1 gives CompleteLevel(105, 3), and 2 or more gives (105, 1). A score of 0
			// or below makes no call but does not end the walk.
			if (PlayerPrefs.GetInt("Castle3_1Score")==1){LevelsMap.CompleteLevel(105, 3);}
			else if (PlayerPrefs.GetInt("Castle3_1Score")>=2){LevelsMap.CompleteLevel(105, 1);}
		}else{return;}
		
		// Level 106, two-tier.
		if (PlayerPrefs.HasKey("Castle3_2Score")){
			// A score of 2 gives grade 1.
			if (PlayerPrefs.GetInt("Castle3_2Score")==1){LevelsMap.CompleteLevel(106, 3);}
			else if (PlayerPrefs.GetInt("Castle3_2Score")>=2){LevelsMap.CompleteLevel(106, 1);}
		}else{return;}
		
		// Level 107, two-tier.
		if (PlayerPrefs.HasKey("Castle3_3Score")){
			// Only a score of exactly 1 earns grade 3.
			if (PlayerPrefs.GetInt("Castle3_3Score")==1){LevelsMap.CompleteLevel(107, 3);}
			else if (PlayerPrefs.GetInt("Castle3_3Score")>=2){LevelsMap.CompleteLevel(107, 1);}
		}else{return;}
		
		// Level 108, two-tier.
		if (PlayerPrefs.HasKey("Castle3_4Score")){
			// A score of 3 gives CompleteLevel(108, 1).
			if (PlayerPrefs.GetInt("Castle3_4Score")==1){LevelsMap.CompleteLevel(108, 3);}
			else if (PlayerPrefs.GetInt("Castle3_4Score")>=2){LevelsMap.CompleteLevel(108, 1);}
		}else{return;}
		
		// Level 109, two-tier.
		if (PlayerPrefs.HasKey("Castle3_5Score")){
			// A score of 1 gives grade 3.
			if (PlayerPrefs.GetInt("Castle3_5Score")==1){LevelsMap.CompleteLevel(109, 3);}
			else if (PlayerPrefs.GetInt("Castle3_5Score")>=2){LevelsMap.CompleteLevel(109, 1);}
		}else{return;}
		
		// Level 110, two-tier.
		if (PlayerPrefs.HasKey("Castle3_6Score")){
			// A score of 0 makes no call.
			if (PlayerPrefs.GetInt("Castle3_6Score")==1){LevelsMap.CompleteLevel(110, 3);}
			else if (PlayerPrefs.GetInt("Castle3_6Score")>=2){LevelsMap.CompleteLevel(110, 1);}
		}else{return;}
		
		// Level 111, two-tier.
		if (PlayerPrefs.HasKey("Castle3_7Score")){
			// A score of 2 or more gives grade 1.
			if (PlayerPrefs.GetInt("Castle3_7Score")==1){LevelsMap.CompleteLevel(111, 3);}
			else if (PlayerPrefs.GetInt("Castle3_7Score")>=2){LevelsMap.CompleteLevel(111, 1);}
		}else{return;}
		
		// The last Castle3 key, level 112.
		if (PlayerPrefs.HasKey("Castle3_8Score")){
			// Same two-tier grading as the rest of Castle3.
			if (PlayerPrefs.GetInt("Castle3_8Score")==1){LevelsMap.CompleteLevel(112, 3);}
			else if (PlayerPrefs.GetInt("Castle3_8Score")>=2){LevelsMap.CompleteLevel(112, 1);}
		}else{return;}

		// Desert3 keys, levels 113 to 120 (80 + 32 + slot), are two-tier, unlike Desert1 and
		// Desert2.
		if (PlayerPrefs.HasKey("Desert3_1Score")){
			// A score of 1 gives CompleteLevel(113, 3), and 2 or more gives (113, 1).
			if (PlayerPrefs.GetInt("Desert3_1Score")==1){LevelsMap.CompleteLevel(113, 3);}
			else if (PlayerPrefs.GetInt("Desert3_1Score")>=2){LevelsMap.CompleteLevel(113, 1);}
		}else{return;}
		
		// Level 114, two-tier.
		if (PlayerPrefs.HasKey("Desert3_2Score")){
			// A score of 2 gives grade 1.
			if (PlayerPrefs.GetInt("Desert3_2Score")==1){LevelsMap.CompleteLevel(114, 3);}
			else if (PlayerPrefs.GetInt("Desert3_2Score")>=2){LevelsMap.CompleteLevel(114, 1);}
		}else{return;}
		
		// Level 115, two-tier.
		if (PlayerPrefs.HasKey("Desert3_3Score")){
			// Only a score of 1 earns grade 3.
			if (PlayerPrefs.GetInt("Desert3_3Score")==1){LevelsMap.CompleteLevel(115, 3);}
			else if (PlayerPrefs.GetInt("Desert3_3Score")>=2){LevelsMap.CompleteLevel(115, 1);}
		}else{return;}
		
		// Level 116, two-tier.
		if (PlayerPrefs.HasKey("Desert3_4Score")){
			// A score of 4 gives CompleteLevel(116, 1).
			if (PlayerPrefs.GetInt("Desert3_4Score")==1){LevelsMap.CompleteLevel(116, 3);}
			else if (PlayerPrefs.GetInt("Desert3_4Score")>=2){LevelsMap.CompleteLevel(116, 1);}
		}else{return;}
		
		// Level 117, two-tier.
		if (PlayerPrefs.HasKey("Desert3_5Score")){
			// A score of 1 gives grade 3.
			if (PlayerPrefs.GetInt("Desert3_5Score")==1){LevelsMap.CompleteLevel(117, 3);}
			else if (PlayerPrefs.GetInt("Desert3_5Score")>=2){LevelsMap.CompleteLevel(117, 1);}
		}else{return;}
		
		// Level 118, two-tier.
		if (PlayerPrefs.HasKey("Desert3_6Score")){
			// A score of 0 or below makes no call here.
			if (PlayerPrefs.GetInt("Desert3_6Score")==1){LevelsMap.CompleteLevel(118, 3);}
			else if (PlayerPrefs.GetInt("Desert3_6Score")>=2){LevelsMap.CompleteLevel(118, 1);}
		}else{return;}
		
		// Level 119, two-tier.
		if (PlayerPrefs.HasKey("Desert3_7Score")){
			// A score of 2 or more gives grade 1.
			if (PlayerPrefs.GetInt("Desert3_7Score")==1){LevelsMap.CompleteLevel(119, 3);}
			else if (PlayerPrefs.GetInt("Desert3_7Score")>=2){LevelsMap.CompleteLevel(119, 1);}
		}else{return;}
		
		// Level 120 is the last key of world 3.
		if (PlayerPrefs.HasKey("Desert3_8Score")){
			// Same two-tier grading as the rest of Desert3.
			if (PlayerPrefs.GetInt("Desert3_8Score")==1){LevelsMap.CompleteLevel(120, 3);}
			else if (PlayerPrefs.GetInt("Desert3_8Score")>=2){LevelsMap.CompleteLevel(120, 1);}
		}else{return;}
	//...........................................3.........................................................
		
	//...........................................4.........................................................
		if (PlayerPrefs.HasKey("River4_1Score")){
			// World 4 starts at level 121 and reads only four themes: River 0, Beach 1, Space 2,
			// Desert 3. No Castle4 key is read, so levels follow 120 + themeIndex × 8 + slot;
			// Desert4_8Score is 120 + 24 + 8 = 152. River4 is two-tier: a score of 1 gives
			// CompleteLevel(121, 3), and 2 or more gives (121, 1).
			if (PlayerPrefs.GetInt("River4_1Score")==1){LevelsMap.CompleteLevel(121, 3);}
			else if (PlayerPrefs.GetInt("River4_1Score")>=2){LevelsMap.CompleteLevel(121, 1);}
		}else{return;}
		
		// Level 122, two-tier.
		if (PlayerPrefs.HasKey("River4_2Score")){
			// A score of 2 gives grade 1.
			if (PlayerPrefs.GetInt("River4_2Score")==1){LevelsMap.CompleteLevel(122, 3);}
			else if (PlayerPrefs.GetInt("River4_2Score")>=2){LevelsMap.CompleteLevel(122, 1);}
		}else{return;}
		
		// Level 123, two-tier.
		if (PlayerPrefs.HasKey("River4_3Score")){
			// Only a score of 1 earns grade 3.
			if (PlayerPrefs.GetInt("River4_3Score")==1){LevelsMap.CompleteLevel(123, 3);}
			else if (PlayerPrefs.GetInt("River4_3Score")>=2){LevelsMap.CompleteLevel(123, 1);}
		}else{return;}
		
		// Level 124, two-tier.
		if (PlayerPrefs.HasKey("River4_4Score")){
			// A score of 3 gives CompleteLevel(124, 1).
			if (PlayerPrefs.GetInt("River4_4Score")==1){LevelsMap.CompleteLevel(124, 3);}
			else if (PlayerPrefs.GetInt("River4_4Score")>=2){LevelsMap.CompleteLevel(124, 1);}
		}else{return;}
		
		// Level 125, two-tier.
		if (PlayerPrefs.HasKey("River4_5Score")){
			// A score of 1 gives grade 3.
			if (PlayerPrefs.GetInt("River4_5Score")==1){LevelsMap.CompleteLevel(125, 3);}
			else if (PlayerPrefs.GetInt("River4_5Score")>=2){LevelsMap.CompleteLevel(125, 1);}
		}else{return;}
		
		// Level 126, two-tier.
		if (PlayerPrefs.HasKey("River4_6Score")){
			// A score of 0 makes no call.
			if (PlayerPrefs.GetInt("River4_6Score")==1){LevelsMap.CompleteLevel(126, 3);}
			else if (PlayerPrefs.GetInt("River4_6Score")>=2){LevelsMap.CompleteLevel(126, 1);}
		}else{return;}
		
		// Level 127, two-tier.
		if (PlayerPrefs.HasKey("River4_7Score")){
			// A score of 2 or more gives grade 1.
			if (PlayerPrefs.GetInt("River4_7Score")==1){LevelsMap.CompleteLevel(127, 3);}
			else if (PlayerPrefs.GetInt("River4_7Score")>=2){LevelsMap.CompleteLevel(127, 1);}
		}else{return;}
		
		// The last River4 key, level 128.
		if (PlayerPrefs.HasKey("River4_8Score")){
			// Same two-tier grading as the rest of River4.
			if (PlayerPrefs.GetInt("River4_8Score")==1){LevelsMap.CompleteLevel(128, 3);}
			else if (PlayerPrefs.GetInt("River4_8Score")>=2){LevelsMap.CompleteLevel(128, 1);}
		}else{return;}

		// Beach4 keys take levels 129 to 136 (120 + 8 + slot) and are the only three-tier group in
		// world 4.
		if (PlayerPrefs.HasKey("Beach4_1Score")){
			// T = 2: a score of 3 gives CompleteLevel(129, 2).
			if (PlayerPrefs.GetInt("Beach4_1Score")<=2){LevelsMap.CompleteLevel(129, 3);}
			else if (PlayerPrefs.GetInt("Beach4_1Score")==3){LevelsMap.CompleteLevel(129, 2);}
			else if (PlayerPrefs.GetInt("Beach4_1Score")>=4){LevelsMap.CompleteLevel(129, 1);}
		}else{return;}
		
		// Level 130, T = 3.
		if (PlayerPrefs.HasKey("Beach4_2Score")){
			// A score of 4 gives grade 2.
			if (PlayerPrefs.GetInt("Beach4_2Score")<=3){LevelsMap.CompleteLevel(130, 3);}
			else if (PlayerPrefs.GetInt("Beach4_2Score")==4){LevelsMap.CompleteLevel(130, 2);}
			else if (PlayerPrefs.GetInt("Beach4_2Score")>=5){LevelsMap.CompleteLevel(130, 1);}
		}else{return;}
		
		// Level 131, T = 3.
		if (PlayerPrefs.HasKey("Beach4_3Score")){
			// A score of 5 gives grade 1.
			if (PlayerPrefs.GetInt("Beach4_3Score")<=3){LevelsMap.CompleteLevel(131, 3);}
			else if (PlayerPrefs.GetInt("Beach4_3Score")==4){LevelsMap.CompleteLevel(131, 2);}
			else if (PlayerPrefs.GetInt("Beach4_3Score")>=5){LevelsMap.CompleteLevel(131, 1);}
		}else{return;}
		
		// Level 132, T = 4.
		if (PlayerPrefs.HasKey("Beach4_4Score")){
			// A score of 5 gives CompleteLevel(132, 2).
			if (PlayerPrefs.GetInt("Beach4_4Score")<=4){LevelsMap.CompleteLevel(132, 3);}
			else if (PlayerPrefs.GetInt("Beach4_4Score")==5){LevelsMap.CompleteLevel(132, 2);}
			else if (PlayerPrefs.GetInt("Beach4_4Score")>=6){LevelsMap.CompleteLevel(132, 1);}
		}else{return;}
		
		// Level 133, T = 5.
		if (PlayerPrefs.HasKey("Beach4_5Score")){
			// A score of 6 gives grade 2, and 7 or more gives grade 1.
			if (PlayerPrefs.GetInt("Beach4_5Score")<=5){LevelsMap.CompleteLevel(133, 3);}
			else if (PlayerPrefs.GetInt("Beach4_5Score")==6){LevelsMap.CompleteLevel(133, 2);}
			else if (PlayerPrefs.GetInt("Beach4_5Score")>=7){LevelsMap.CompleteLevel(133, 1);}
		}else{return;}
		
		// Level 134, T = 2.
		if (PlayerPrefs.HasKey("Beach4_6Score")){
			// A score of 3 gives grade 2.
			if (PlayerPrefs.GetInt("Beach4_6Score")<=2){LevelsMap.CompleteLevel(134, 3);}
			else if (PlayerPrefs.GetInt("Beach4_6Score")==3){LevelsMap.CompleteLevel(134, 2);}
			else if (PlayerPrefs.GetInt("Beach4_6Score")>=4){LevelsMap.CompleteLevel(134, 1);}
		}else{return;}
		
		// Level 135, T = 4.
		if (PlayerPrefs.HasKey("Beach4_7Score")){
			// A score of 6 gives CompleteLevel(135, 1).
			if (PlayerPrefs.GetInt("Beach4_7Score")<=4){LevelsMap.CompleteLevel(135, 3);}
			else if (PlayerPrefs.GetInt("Beach4_7Score")==5){LevelsMap.CompleteLevel(135, 2);}
			else if (PlayerPrefs.GetInt("Beach4_7Score")>=6){LevelsMap.CompleteLevel(135, 1);}
		}else{return;}
		
		// The last Beach4 key, level 136, with T = 5.
		if (PlayerPrefs.HasKey("Beach4_8Score")){
			// A score of 5 gives grade 3.
			if (PlayerPrefs.GetInt("Beach4_8Score")<=5){LevelsMap.CompleteLevel(136, 3);}
			else if (PlayerPrefs.GetInt("Beach4_8Score")==6){LevelsMap.CompleteLevel(136, 2);}
			else if (PlayerPrefs.GetInt("Beach4_8Score")>=7){LevelsMap.CompleteLevel(136, 1);}
		}else{return;}

		// Space4 keys, levels 137 to 144, follow Beach4 directly and are two-tier.
		if (PlayerPrefs.HasKey("Space4_1Score")){
			// A score of 1 gives CompleteLevel(137, 3), and 2 or more gives (137, 1).
			if (PlayerPrefs.GetInt("Space4_1Score")==1){LevelsMap.CompleteLevel(137, 3);}
			else if (PlayerPrefs.GetInt("Space4_1Score")>=2){LevelsMap.CompleteLevel(137, 1);}
		}else{return;}
		
		// Level 138, two-tier.
		if (PlayerPrefs.HasKey("Space4_2Score")){
			// A score of 2 gives grade 1.
			if (PlayerPrefs.GetInt("Space4_2Score")==1){LevelsMap.CompleteLevel(138, 3);}
			else if (PlayerPrefs.GetInt("Space4_2Score")>=2){LevelsMap.CompleteLevel(138, 1);}
		}else{return;}
		
		// Level 139, two-tier.
		if (PlayerPrefs.HasKey("Space4_3Score")){
			// Only a score of 1 earns grade 3.
			if (PlayerPrefs.GetInt("Space4_3Score")==1){LevelsMap.CompleteLevel(139, 3);}
			else if (PlayerPrefs.GetInt("Space4_3Score")>=2){LevelsMap.CompleteLevel(139, 1);}
		}else{return;}
		
		// Level 140, two-tier.
		if (PlayerPrefs.HasKey("Space4_4Score")){
			// A score of 3 gives CompleteLevel(140, 1).
			if (PlayerPrefs.GetInt("Space4_4Score")==1){LevelsMap.CompleteLevel(140, 3);}
			else if (PlayerPrefs.GetInt("Space4_4Score")>=2){LevelsMap.CompleteLevel(140, 1);}
		}else{return;}
		
		// Level 141, two-tier.
		if (PlayerPrefs.HasKey("Space4_5Score")){
			// A score of 1 gives grade 3.
			if (PlayerPrefs.GetInt("Space4_5Score")==1){LevelsMap.CompleteLevel(141, 3);}
			else if (PlayerPrefs.GetInt("Space4_5Score")>=2){LevelsMap.CompleteLevel(141, 1);}
		}else{return;}
		
		// Level 142, two-tier.
		if (PlayerPrefs.HasKey("Space4_6Score")){
			// A score of 0 makes no call.
			if (PlayerPrefs.GetInt("Space4_6Score")==1){LevelsMap.CompleteLevel(142, 3);}
			else if (PlayerPrefs.GetInt("Space4_6Score")>=2){LevelsMap.CompleteLevel(142, 1);}
		}else{return;}
		
		// Level 143, two-tier.
		if (PlayerPrefs.HasKey("Space4_7Score")){
			// A score of 2 or more gives grade 1.
			if (PlayerPrefs.GetInt("Space4_7Score")==1){LevelsMap.CompleteLevel(143, 3);}
			else if (PlayerPrefs.GetInt("Space4_7Score")>=2){LevelsMap.CompleteLevel(143, 1);}
		}else{return;}
		
		// The last Space4 key, level 144.
		if (PlayerPrefs.HasKey("Space4_8Score")){
			// Same two-tier grading as the rest of Space4.
			if (PlayerPrefs.GetInt("Space4_8Score")==1){LevelsMap.CompleteLevel(144, 3);}
			else if (PlayerPrefs.GetInt("Space4_8Score")>=2){LevelsMap.CompleteLevel(144, 1);}
		}else{return;}

		// Desert4 keys take levels 145 to 152, since with no Castle4 group Desert sits at
		// themeIndex 3 here: 120 + 24 + 1 = 145.
		if (PlayerPrefs.HasKey("Desert4_1Score")){
			// A score of 1 gives CompleteLevel(145, 3), and 2 or more gives (145, 1).
			if (PlayerPrefs.GetInt("Desert4_1Score")==1){LevelsMap.CompleteLevel(145, 3);}
			else if (PlayerPrefs.GetInt("Desert4_1Score")>=2){LevelsMap.CompleteLevel(145, 1);}
		}else{return;}
		
		// Level 146, two-tier.
		if (PlayerPrefs.HasKey("Desert4_2Score")){
			// A score of 2 gives grade 1.
			if (PlayerPrefs.GetInt("Desert4_2Score")==1){LevelsMap.CompleteLevel(146, 3);}
			else if (PlayerPrefs.GetInt("Desert4_2Score")>=2){LevelsMap.CompleteLevel(146, 1);}
		}else{return;}
		
		// Level 147, two-tier.
		if (PlayerPrefs.HasKey("Desert4_3Score")){
			// Only a score of 1 earns grade 3.
			if (PlayerPrefs.GetInt("Desert4_3Score")==1){LevelsMap.CompleteLevel(147, 3);}
			else if (PlayerPrefs.GetInt("Desert4_3Score")>=2){LevelsMap.CompleteLevel(147, 1);}
		}else{return;}
		
		// Level 148, two-tier.
		if (PlayerPrefs.HasKey("Desert4_4Score")){
			// A score of 4 gives CompleteLevel(148, 1).
			if (PlayerPrefs.GetInt("Desert4_4Score")==1){LevelsMap.CompleteLevel(148, 3);}
			else if (PlayerPrefs.GetInt("Desert4_4Score")>=2){LevelsMap.CompleteLevel(148, 1);}
		}else{return;}
		
		// Level 149, two-tier.
		if (PlayerPrefs.HasKey("Desert4_5Score")){
			// A score of 1 gives grade 3.
			if (PlayerPrefs.GetInt("Desert4_5Score")==1){LevelsMap.CompleteLevel(149, 3);}
			else if (PlayerPrefs.GetInt("Desert4_5Score")>=2){LevelsMap.CompleteLevel(149, 1);}
		}else{return;}
		
		// Level 150, two-tier.
		if (PlayerPrefs.HasKey("Desert4_6Score")){
			// A score of 0 or below makes no call.
			if (PlayerPrefs.GetInt("Desert4_6Score")==1){LevelsMap.CompleteLevel(150, 3);}
			else if (PlayerPrefs.GetInt("Desert4_6Score")>=2){LevelsMap.CompleteLevel(150, 1);}
		}else{return;}
		
		// Level 151, two-tier.
		if (PlayerPrefs.HasKey("Desert4_7Score")){
			// A score of 2 or more gives grade 1.
			if (PlayerPrefs.GetInt("Desert4_7Score")==1){LevelsMap.CompleteLevel(151, 3);}
			else if (PlayerPrefs.GetInt("Desert4_7Score")>=2){LevelsMap.CompleteLevel(151, 1);}
		}else{return;}
		
		// Level 152 is the final key, after which the method simply ends. With all 152 keys
		// present, it makes one CompleteLevel call per level, except for two-tier levels whose
		// score is 0 or below.
		if (PlayerPrefs.HasKey("Desert4_8Score")){
			// Same two-tier grading as the rest of Desert4.
			if (PlayerPrefs.GetInt("Desert4_8Score")==1){LevelsMap.CompleteLevel(152, 3);}
			else if (PlayerPrefs.GetInt("Desert4_8Score")>=2){LevelsMap.CompleteLevel(152, 1);}
		}else{return;}
	//...........................................4.........................................................
	
	}

}
