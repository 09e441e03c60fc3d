/*
 * Fixed reel layouts for tutorial spins, each five rows of three symbol names, which differs from
 * SpinnerScript.Result's [3,5] shape. In ENERGY, entries [1,0], [2,0] and [3,0] are all energy_1.
 * NOTHING has no such run. readonly only stops the fields from being reassigned; callers can still
 * change array elements.
 */
using UnityEngine;

public class TutorialConstant {
	
	public static readonly string[,] NOTHING = new string[5,3] {
		{"attack_1","attack_4","defense_1"},
		{"energy_1","health_1","attack_4"},
		{"attack_2","attack_1","defense_1"},
		{"energy_2","attack_3","health_1"},
		{"defense_1","attack_4","health_1"}};

	public static readonly string[,] ENERGY = new string[5,3] {
		{"attack_1","attack_4","defense_1"},
		{"energy_1","health_1","attack_4"},
		{"energy_1","attack_1","defense_1"},
		{"energy_1","attack_3","health_1"},
		{"defense_1","attack_4","health_1"}};

	public static readonly string[,] DOUBLEENERGY = new string[5,3] {
		{"attack_1","attack_4","defense_1"},
		{"energy_1","energy_2","attack_4"},
		{"energy_1","energy_2","defense_1"},
		{"energy_1","energy_2","health_1"},
		{"defense_1","attack_4","health_1"}};

	public static readonly string[,] BASEBALLENERGY = new string[5,3] {
		{"attack_1","attack_3","defense_1"},
		{"energy_2","attack_2","attack_3"},
		{"energy_2","attack_2","defense_1"},
		{"energy_2","attack_2","health_1"},
		{"defense_1","attack_3","health_1"}};

	public static readonly string[,] CHAINSAWENERGY = new string[5,3] {
		{"attack_1","attack_3","defense_1"},
		{"energy_2","attack_4","attack_3"},
		{"energy_2","attack_4","defense_1"},
		{"energy_2","attack_4","health_1"},
		{"defense_1","attack_3","health_1"}};

    public static string[,] getRandomFixedResult()
    {
        // The integer Random.Range excludes its upper bound, so r is 0, 1 or 2. That returns
        // CHAINSAWENERGY two times in three and DOUBLEENERGY one time in three.
        int r = Random.Range(0, 3);
        if (r == 0)
        {
            return CHAINSAWENERGY;
        }
        else if (r == 1)
        {
            return DOUBLEENERGY;
        }
        else if (r == 2)
        {
            return CHAINSAWENERGY;
        }
        else if (r == 3)
        {
            return ENERGY;
        }
        return CHAINSAWENERGY;
    }
}
