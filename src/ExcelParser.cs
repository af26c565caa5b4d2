/*
 * Returns one cell of a comma-separated sheet by column name and row, splitting the text into
 * lines only once.
 */
using System;
using UnityEngine;

public class ExcelParser : MonoBehaviour
{
	// comma-separated, the first line names the columns
	public TextAsset sheet;
	private string[] lines;
	public string GetValueByKey(string key, int row)
	{
		if (lines == null)
		{
			lines = sheet.text.Split('\n');
		}
		// Row 0 reads the first line after the header; a key absent from the header gives column
		// -1, and indexing with it throws.
		int column = Array.IndexOf(lines[0].Trim().Split(','), key);
		return lines[row + 1].Trim().Split(',')[column];
	}
}
