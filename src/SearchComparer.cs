/*
 * Compares a SheetNameInfo's sheet name with a plain string, ignoring case by lowering both.
 */
using System;
using System.Collections;

namespace JalvoRia.VBReport
{
	class SearchComparer : IComparer
	{
		public int Compare(Object data1, Object data2)
		{
			String sheetName1 = ((SheetNameInfo)data1).sheetName.ToLower();
			String sheetName2 = ((String)data2).ToLower();

			return sheetName1.CompareTo(sheetName2);
		}
	}
}
