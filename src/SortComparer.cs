using System;
using System.Collections;

namespace JalvoRia.VBReport
{
	/// <summary>
	/// Orders SheetNameInfo entries by sheet name, ignoring case, so it matches the ordering
	/// SearchComparer expects.
	/// </summary>
	class SortComparer : IComparer
	{
		public int Compare(Object data1, Object data2)
		{
			String filename1 = ((SheetNameInfo)data1).sheetName.ToLower();
			// ToLower uses the current culture, so sorting and searching must run under the same
			// culture.
			String filename2 = ((SheetNameInfo)data2).sheetName.ToLower();

			return filename1.CompareTo(filename2);
		}
	}
}
