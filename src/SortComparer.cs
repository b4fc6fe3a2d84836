/*
 * Orders two SheetNameInfo entries by sheet name, lowering both first, which matches the rule
 * SearchComparer uses.
 */
using System;
using System.Collections;

namespace JalvoRia.VBReport
{
	class SortComparer : IComparer
	{
		public int Compare(Object data1, Object data2)
		{
			String sheetName1 = ((SheetNameInfo)data1).sheetName.ToLower();
			String sheetName2 = ((SheetNameInfo)data2).sheetName.ToLower();

			return sheetName1.CompareTo(sheetName2);
		}
	}
}
