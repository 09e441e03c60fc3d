using UnityEngine;


/// <summary>
/// Holds the move chosen for the bot as one of the constants below; ids from DYNAMIC_START upward
/// name the dynamic rows in order.
/// </summary>
public class DoBotMove
{
	public const int NO_MOVE = 0;		// Nothing choosen
	public const int PUNCH = 1;			// Decided to do punch
	public const int KICK = 2;			// Decided to do kick
	public const int DYNAMIC_START = 3;	// Starts the first dynamic row, each dynamix row has a id in increment ex by 3,4 5
	public const int D1 = 3;	// First dynamix row
	public const int D2 = 4;	// Second dynamix
	public const int D3 = 5;	// Third dynamix
	public int id;
	
	public DoBotMove(int pId) {
		this.id = pId;
	}
}
