/*
 * Draws a row's pattern line by looking up point objects in a grid, filled on Awake from children
 * named by index, and placing that row's LineRenderer vertices on them.
 */
using UnityEngine;

public class LineDrawHandler : MonoBehaviour
{
	private const float LINE_POINTS = 5;

	public LineRenderer[] lines;
	public GameObject[] lineRows;

	private GameObject[,] linePointGrid;

	private void Awake()
	{
		linePointGrid = new GameObject[3, 5];
		savePoints();
	}

	private void savePoints()
	{
		for ( int i=0; i<lineRows.Length; i++ )
		{
			for ( int j=0; j<lineRows[i].transform.childCount; j++ )
			{
				linePointGrid[i,j] = lineRows[i].transform.FindChild( "" + j ).gameObject;
			}
		}
	}

	public void drawLine(int rowId, int patternId)
	{
		// Each pattern entry is a [row, column] pair into the grid; rowId is 1-based, so row 1
		// draws with lines[0].
		int lineLength = Patterns.Pat5[patternId].Length;
		lines[rowId - 1].SetVertexCount(lineLength);
		lines[rowId - 1].gameObject.SetActive(true);
		var positions = Patterns.Pat5[patternId];

		for (int i = 0; i < lineLength; i++)
		{
			Vector3 pos = linePointGrid[positions[i][0], positions[i][1]].transform.position;
			lines[rowId - 1].SetPosition(i, pos);
		}
	}

	public void disableLines()
	{
		for (int j = 0; j < lines.Length; j++)
		{
			lines[j].gameObject.SetActive(false);
		}
	}
}
