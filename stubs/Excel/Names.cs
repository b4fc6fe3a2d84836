// Stand-in for Excel: a workbook's defined names and styles.
using System;

namespace Excel
{
	/// <summary>
	/// Stands in for Excel's Names collection; Item indexes start at 1.
	/// </summary>
	public class Names
	{
		readonly Workbook workbook;

		internal Names(Workbook workbook)
		{
			this.workbook = workbook;
		}

		public int Count
		{
			get { return workbook.NameList.Count; }
		}

		public DefinedName Item(int index)
		{
			DefinedName name = workbook.NameList[index - 1];
			name.Workbook = workbook;
			return name;
		}
	}

	/// <summary>
	/// Stands in for Excel's Name (a class cannot hold a member named like itself). What is set is
	/// what is read back: no reference style is converted.
	/// </summary>
	public class DefinedName
	{
		internal Workbook Workbook;

		public string Name { get; set; }

		public string Value { get; set; }

		public string RefersToR1C1 { get; set; }

		public void Delete()
		{
			Workbook.NameList.Remove(this);
		}
	}

	/// <summary>
	/// Stands in for Excel's Styles collection, by style name.
	/// </summary>
	public class Styles
	{
		readonly Workbook workbook;

		internal Styles(Workbook workbook)
		{
			this.workbook = workbook;
		}

		/// <summary>
		/// Adds a style and returns it, as Excel does; a name the workbook holds already throws.
		/// </summary>
		public Style Add(string name)
		{
			if (workbook.StyleList.Contains(name))
				throw new ArgumentException("The style " + name + " exists already.");
			workbook.StyleList.Add(name);
			return new Style();
		}

		/// <summary>
		/// Adds the styles of another workbook that this one lacks.
		/// </summary>
		public bool Merge(Workbook workbook)
		{
			foreach (string name in workbook.StyleList)
			{
				if (!this.workbook.StyleList.Contains(name))
					this.workbook.StyleList.Add(name);
			}
			return true;
		}
	}

	/// <summary>
	/// Stands in for Excel's Style, which Styles.Add returns; the stand-in keeps styles by name
	/// alone, so it has no members.
	/// </summary>
	public class Style
	{
	}
}
