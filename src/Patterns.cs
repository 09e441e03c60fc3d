using System.Collections.Generic;

/// <summary>
/// Pay patterns of the 3x5 result. Pat5 holds, for each row, every run of 5, 4 and 3 adjacent reels
/// as [row, reel] cells: row r owns the ids r*6 .. r*6+5. checkRules finds the longest run of one
/// item on a line, wildcards standing for any item.
/// </summary>
public class Patterns
{
	private const int ROWS = 3;
	private const int REELS = 5;
	private const int MIN_RUN = 3;
	private const string WILDCARD = "wildcard";

	public static readonly int[][][] Pat5 = buildPatterns();

	private static int[][][] buildPatterns()
	{
		var list = new List<int[][]>();
		for (int row = 0; row < ROWS; row++)
			for (int len = REELS; len >= MIN_RUN; len--)
				for (int start = 0; start + len <= REELS; start++)
				{
					var cells = new int[len][];
					for (int i = 0; i < len; i++)
						cells[i] = new int[] { row, start + i };
					list.Add(cells);
				}
		return list.ToArray();
	}

	/// <summary>
	/// line is 1-based (1..3). Returns the pattern id of the longest run on that line (the first one
	/// when two are as long) with its item and length, or GPC.NO_PATTERN_FOUND. A run of wildcards
	/// alone names no item and does not count.
	/// </summary>
	public static int checkRules(int line, string[,] result, out MatchFoundDO match)
	{
		match = null;
		int row = line - 1, bestStart = -1, bestLen = 0;
		string bestItem = null;
		for (int start = 0; start < REELS; start++)
		{
			string item = null;
			int len = 0;
			for (int reel = start; reel < REELS; reel++, len++)
			{
				string cell = result[row, reel];
				if (string.IsNullOrEmpty(cell))
					break;
				if (isWildcard(cell))
					continue;
				if (item == null)
					item = cell;
				else if (item != cell)
					break;
			}
			if (item != null && len > bestLen)
			{
				bestLen = len;
				bestStart = start;
				bestItem = item;
			}
		}
		if (bestLen < MIN_RUN)
			return GPC.NO_PATTERN_FOUND;
		match = new MatchFoundDO(bestItem, bestLen);
		return getPatternId(row, bestStart, bestLen);
	}

	public static bool isWildcard(string itemId)
	{
		return itemId.StartsWith(WILDCARD);
	}

	/// <summary>
	/// Inverse of buildPatterns' order: per row 6 ids, lengths 5, 4, 3 holding 1, 2 and 3 starts.
	/// </summary>
	private static int getPatternId(int row, int start, int len)
	{
		int offset = 0;
		for (int l = REELS; l > len; l--)
			offset += REELS - l + 1;
		return row * 6 + offset + start;
	}
}
