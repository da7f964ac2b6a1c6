/*
 * Writes a fixed table of par values into PlayerPrefs, one int per hole. Each key is a world name,
 * a group number from 1 to 4 (1 to 3 for Castle), an underscore, a hole number from 1 to 8, then
 * Par. Nothing here reads the values back, so other code must build the exact same key string,
 * case included, to find a value. Every call overwrites whatever was stored under these 152 keys,
 * and no Save call is made here.
 */
using UnityEngine;

/// <summary>
/// Holds no state, and its one method is static, so it can be called without an instance in the
/// scene.
/// </summary>
public class LevelParPlayerPref : MonoBehaviour {

    /// <summary>
    /// Sets 19 groups of eight keys in a fixed order. SetInt changes PlayerPrefs in memory only, so
    /// the values reach disk at Unity's next save, such as a normal application quit. Calling it
    /// again stores the same values under the same keys.
    /// </summary>
    public static void SetPlayerPrefs()
    {
        //Savannah
        PlayerPrefs.SetInt("Desert1_1Par", 3);
        // The Desert1 pars, counting hole 1 on the line above, sum to 3+3+3+3+4+5+6+6 = 33.
        PlayerPrefs.SetInt("Desert1_2Par", 3);
        PlayerPrefs.SetInt("Desert1_3Par", 3);
        PlayerPrefs.SetInt("Desert1_4Par", 3);
        PlayerPrefs.SetInt("Desert1_5Par", 4);
        PlayerPrefs.SetInt("Desert1_6Par", 5);
        PlayerPrefs.SetInt("Desert1_7Par", 6);
        PlayerPrefs.SetInt("Desert1_8Par", 6);
        //Wild
        PlayerPrefs.SetInt("Desert2_1Par", 3);
        // The Desert2 holes total 3+3+3+3+5+4+4+5 = 30.
        PlayerPrefs.SetInt("Desert2_2Par", 3);
        PlayerPrefs.SetInt("Desert2_3Par", 3);
        PlayerPrefs.SetInt("Desert2_4Par", 3);
        PlayerPrefs.SetInt("Desert2_5Par", 5);
        PlayerPrefs.SetInt("Desert2_6Par", 4);
        PlayerPrefs.SetInt("Desert2_7Par", 4);
        PlayerPrefs.SetInt("Desert2_8Par", 5);
        //Library
        PlayerPrefs.SetInt("Desert3_1Par", 2);
        // Every Desert3 hole has par 2, for a total of 16.
        PlayerPrefs.SetInt("Desert3_2Par", 2);
        PlayerPrefs.SetInt("Desert3_3Par", 2);
        PlayerPrefs.SetInt("Desert3_4Par", 2);
        PlayerPrefs.SetInt("Desert3_5Par", 2);
        PlayerPrefs.SetInt("Desert3_6Par", 2);
        PlayerPrefs.SetInt("Desert3_7Par", 2);
        PlayerPrefs.SetInt("Desert3_8Par", 2);
        //Ruins
        PlayerPrefs.SetInt("Desert4_1Par", 2);
        // Desert4 repeats the all-2 pattern, for a total of 16.
        PlayerPrefs.SetInt("Desert4_2Par", 2);
        PlayerPrefs.SetInt("Desert4_3Par", 2);
        PlayerPrefs.SetInt("Desert4_4Par", 2);
        PlayerPrefs.SetInt("Desert4_5Par", 2);
        PlayerPrefs.SetInt("Desert4_6Par", 2);
        PlayerPrefs.SetInt("Desert4_7Par", 2);
        PlayerPrefs.SetInt("Desert4_8Par", 2);

        //Beach/Jungle
        PlayerPrefs.SetInt("Beach1_1Par", 3);
        // The Beach1 total is 30, and hole 3 at 6 is the group's highest par.
        PlayerPrefs.SetInt("Beach1_2Par", 3);
        PlayerPrefs.SetInt("Beach1_3Par", 6);
        PlayerPrefs.SetInt("Beach1_4Par", 3);
        PlayerPrefs.SetInt("Beach1_5Par", 3);
        PlayerPrefs.SetInt("Beach1_6Par", 5);
        PlayerPrefs.SetInt("Beach1_7Par", 3);
        PlayerPrefs.SetInt("Beach1_8Par", 4);
        //Shore
        PlayerPrefs.SetInt("Beach2_1Par", 2);
        // Beach2 is another group where every hole has par 2.
        PlayerPrefs.SetInt("Beach2_2Par", 2);
        PlayerPrefs.SetInt("Beach2_3Par", 2);
        PlayerPrefs.SetInt("Beach2_4Par", 2);
        PlayerPrefs.SetInt("Beach2_5Par", 2);
        PlayerPrefs.SetInt("Beach2_6Par", 2);
        PlayerPrefs.SetInt("Beach2_7Par", 2);
        PlayerPrefs.SetInt("Beach2_8Par", 2);
        //Lagoon
        PlayerPrefs.SetInt("Beach3_1Par", 4);
        // Beach3 totals 4+6+4+4+5+6+6+4 = 39, the largest group total in this table.
        PlayerPrefs.SetInt("Beach3_2Par", 6);
        PlayerPrefs.SetInt("Beach3_3Par", 4);
        PlayerPrefs.SetInt("Beach3_4Par", 4);
        PlayerPrefs.SetInt("Beach3_5Par", 5);
        PlayerPrefs.SetInt("Beach3_6Par", 6);
        PlayerPrefs.SetInt("Beach3_7Par", 6);
        PlayerPrefs.SetInt("Beach3_8Par", 4);
        //Huts
        PlayerPrefs.SetInt("Beach4_1Par", 3);
        // The Beach4 holes total 3+4+3+5+6+3+5+6 = 35.
        PlayerPrefs.SetInt("Beach4_2Par", 4);
        PlayerPrefs.SetInt("Beach4_3Par", 3);
        PlayerPrefs.SetInt("Beach4_4Par", 5);
        PlayerPrefs.SetInt("Beach4_5Par", 6);
        PlayerPrefs.SetInt("Beach4_6Par", 3);
        PlayerPrefs.SetInt("Beach4_7Par", 5);
        PlayerPrefs.SetInt("Beach4_8Par", 6);

        //River/Rain
        PlayerPrefs.SetInt("River1_1Par", 3);
        // The River1 pars sum to 31, with hole 5 highest at 6.
        PlayerPrefs.SetInt("River1_2Par", 3);
        PlayerPrefs.SetInt("River1_3Par", 3);
        PlayerPrefs.SetInt("River1_4Par", 4);
        PlayerPrefs.SetInt("River1_5Par", 6);
        PlayerPrefs.SetInt("River1_6Par", 4);
        PlayerPrefs.SetInt("River1_7Par", 3);
        PlayerPrefs.SetInt("River1_8Par", 5);
        //Falls
        PlayerPrefs.SetInt("River2_1Par", 2);
        // River2 sets par 2 on every hole.
        PlayerPrefs.SetInt("River2_2Par", 2);
        PlayerPrefs.SetInt("River2_3Par", 2);
        PlayerPrefs.SetInt("River2_4Par", 2);
        PlayerPrefs.SetInt("River2_5Par", 2);
        PlayerPrefs.SetInt("River2_6Par", 2);
        PlayerPrefs.SetInt("River2_7Par", 2);
        PlayerPrefs.SetInt("River2_8Par", 2);
        //Bridge
        PlayerPrefs.SetInt("River3_1Par", 3);
        // The River3 holes total 3+3+4+4+3+5+4+3 = 29.
        PlayerPrefs.SetInt("River3_2Par", 3);
        PlayerPrefs.SetInt("River3_3Par", 4);
        PlayerPrefs.SetInt("River3_4Par", 4);
        PlayerPrefs.SetInt("River3_5Par", 3);
        PlayerPrefs.SetInt("River3_6Par", 5);
        PlayerPrefs.SetInt("River3_7Par", 4);
        PlayerPrefs.SetInt("River3_8Par", 3);
        //Canyon
        PlayerPrefs.SetInt("River4_1Par", 2);
        // River4 sets par 2 on every hole, for a total of 16.
        PlayerPrefs.SetInt("River4_2Par", 2);
        PlayerPrefs.SetInt("River4_3Par", 2);
        PlayerPrefs.SetInt("River4_4Par", 2);
        PlayerPrefs.SetInt("River4_5Par", 2);
        PlayerPrefs.SetInt("River4_6Par", 2);
        PlayerPrefs.SetInt("River4_7Par", 2);
        PlayerPrefs.SetInt("River4_8Par", 2);

        //Space
        //Beach
        PlayerPrefs.SetInt("Space1_1Par", 3);
        // The Space1 total is 32, and hole 4 at 6 is the group's highest par.
        PlayerPrefs.SetInt("Space1_2Par", 3);
        PlayerPrefs.SetInt("Space1_3Par", 3);
        PlayerPrefs.SetInt("Space1_4Par", 6);
        PlayerPrefs.SetInt("Space1_5Par", 4);
        PlayerPrefs.SetInt("Space1_6Par", 4);
        PlayerPrefs.SetInt("Space1_7Par", 4);
        PlayerPrefs.SetInt("Space1_8Par", 5);
        //Crash
        PlayerPrefs.SetInt("Space2_1Par", 3);
        // Space2 totals 26, and only hole 7 differs from 3.
        PlayerPrefs.SetInt("Space2_2Par", 3);
        PlayerPrefs.SetInt("Space2_3Par", 3);
        PlayerPrefs.SetInt("Space2_4Par", 3);
        PlayerPrefs.SetInt("Space2_5Par", 3);
        PlayerPrefs.SetInt("Space2_6Par", 3);
        PlayerPrefs.SetInt("Space2_7Par", 5);
        PlayerPrefs.SetInt("Space2_8Par", 3);
        //Drone
        PlayerPrefs.SetInt("Space3_1Par", 3);
        // The Space3 holes total 3+3+3+5+5+4+3+5 = 31.
        PlayerPrefs.SetInt("Space3_2Par", 3);
        PlayerPrefs.SetInt("Space3_3Par", 3);
        PlayerPrefs.SetInt("Space3_4Par", 5);
        PlayerPrefs.SetInt("Space3_5Par", 5);
        PlayerPrefs.SetInt("Space3_6Par", 4);
        PlayerPrefs.SetInt("Space3_7Par", 3);
        PlayerPrefs.SetInt("Space3_8Par", 5);
        //Alien
        PlayerPrefs.SetInt("Space4_1Par", 2);
        // Space4 sets par 2 on every hole.
        PlayerPrefs.SetInt("Space4_2Par", 2);
        PlayerPrefs.SetInt("Space4_3Par", 2);
        PlayerPrefs.SetInt("Space4_4Par", 2);
        PlayerPrefs.SetInt("Space4_5Par", 2);
        PlayerPrefs.SetInt("Space4_6Par", 2);
        PlayerPrefs.SetInt("Space4_7Par", 2);
        PlayerPrefs.SetInt("Space4_8Par", 2);


        //Castle
        //Village
        PlayerPrefs.SetInt("Castle1_1Par", 2);
        // Castle1 sets par 2 on every hole.
        PlayerPrefs.SetInt("Castle1_2Par", 2);
        PlayerPrefs.SetInt("Castle1_3Par", 2);
        PlayerPrefs.SetInt("Castle1_4Par", 2);
        PlayerPrefs.SetInt("Castle1_5Par", 2);
        PlayerPrefs.SetInt("Castle1_6Par", 2);
        PlayerPrefs.SetInt("Castle1_7Par", 2);
        PlayerPrefs.SetInt("Castle1_8Par", 2);
        //Fort
        PlayerPrefs.SetInt("Castle2_1Par", 4);
        // The Castle2 holes total 4+5+3+3+3+4+4+4 = 30.
        PlayerPrefs.SetInt("Castle2_2Par", 5);
        PlayerPrefs.SetInt("Castle2_3Par", 3);
        PlayerPrefs.SetInt("Castle2_4Par", 3);
        PlayerPrefs.SetInt("Castle2_5Par", 3);
        PlayerPrefs.SetInt("Castle2_6Par", 4);
        PlayerPrefs.SetInt("Castle2_7Par", 4);
        PlayerPrefs.SetInt("Castle2_8Par", 4);
        //Palace
        PlayerPrefs.SetInt("Castle3_1Par", 2);
        // Castle3 sets par 2 on every hole; no Castle4 keys are written anywhere in this method.
        PlayerPrefs.SetInt("Castle3_2Par", 2);
        PlayerPrefs.SetInt("Castle3_3Par", 2);
        PlayerPrefs.SetInt("Castle3_4Par", 2);
        PlayerPrefs.SetInt("Castle3_5Par", 2);
        PlayerPrefs.SetInt("Castle3_6Par", 2);
        PlayerPrefs.SetInt("Castle3_7Par", 2);
        PlayerPrefs.SetInt("Castle3_8Par", 2);
    }

}
