// Stand-in for Excel: the sheets of a workbook, their cells and page setup. One fixed cell size:
// columns 48 points wide, rows 15 points high, the first cell at (0, 0).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;

namespace Excel
{
	/// <summary>
	/// Stands in for Excel's Sheets collection of a workbook; Item indexes start at 1.
	/// </summary>
	public class Sheets
	{
		readonly Workbook workbook;

		internal Sheets(Workbook workbook)
		{
			this.workbook = workbook;
		}

		public int Count
		{
			get { return workbook.SheetList.Count; }
		}

		public Worksheet this[int index]
		{
			get { return workbook.SheetList[index - 1]; }
		}

		/// <summary>
		/// The sheet of that name; an unknown name throws.
		/// </summary>
		public Worksheet this[string name]
		{
			get
			{
				Worksheet sheet = workbook.SheetList.Find(s => s.Name == name);
				if (sheet == null)
					throw new ArgumentException("No sheet is named " + name + ".");
				return sheet;
			}
		}

		/// <summary>
		/// Adds a new sheet before the active one, as Excel does, and makes it active.
		/// </summary>
		public Worksheet Add()
		{
			Worksheet sheet = new Worksheet { Name = Worksheet.Unused("Sheet{0}", 1, workbook.SheetNames()) };
			workbook.Insert(workbook.SheetList.IndexOf(workbook.ActiveSheet), sheet);
			workbook.ActiveSheet = sheet;
			return sheet;
		}

		// Excel's Copy copies every sheet of the collection, in order, to before or after the sheet
		// given by name as Before or After; as on Worksheet, a method of one parameter stands for
		// each. It returns nothing.
		public void Copy(Worksheet Before)
		{
			foreach (Worksheet sheet in workbook.SheetList.ToArray())
				sheet.CopyTo(Before, 0);
		}

		public void Copy(object After)
		{
			Worksheet next = (Worksheet)After;
			foreach (Worksheet sheet in workbook.SheetList.ToArray())
				next = sheet.CopyTo(next, 1);
		}

		/// <summary>
		/// This collection is every sheet of the workbook, and a workbook keeps at least one.
		/// </summary>
		public bool Delete()
		{
			throw new InvalidOperationException("A workbook must keep at least one sheet.");
		}

		public bool PrintOut(int from, int to, int copies, bool preview, string printerName)
		{
			return workbook.Application.Print(workbook.SheetList, from, to, copies, preview, printerName);
		}
	}

	/// <summary>
	/// Stands in for Excel's Worksheet.
	/// </summary>
	public class Worksheet
	{
		internal Workbook Workbook;
		Range activeCell;

		public string Name { get; set; }

		/// <summary>
		/// -1 visible, 0 hidden, 2 very hidden.
		/// </summary>
		public int Visible { get; set; } = -1;

		public PageSetup PageSetup { get; set; } = new PageSetup();

		[JsonInclude]
		internal List<Shape> ShapeList { get; set; } = new List<Shape>();
		[JsonInclude]
		internal List<ChartObject> ChartList { get; set; } = new List<ChartObject>();

		[JsonIgnore]
		public Shapes Shapes
		{
			get { return new Shapes(this); }
		}

		[IndexerName("Cells")]
		public Range this[int row, int column]
		{
			get { return new Range(this, row, column); }
		}

		internal Range ActiveCell
		{
			get { return activeCell ?? (activeCell = new Range(this, 1, 1)); }
			set { activeCell = value; }
		}

		/// <summary>
		/// Deletes the sheet; the last one of a workbook throws.
		/// </summary>
		public bool Delete()
		{
			if (Workbook.SheetList.Count == 1)
				throw new InvalidOperationException("A workbook must keep at least one sheet.");
			int index = Workbook.SheetList.IndexOf(this);
			Workbook.SheetList.RemoveAt(index);
			if (Workbook.ActiveSheet == this)
				Workbook.ActiveSheet = Workbook.SheetList[Math.Min(index, Workbook.SheetList.Count - 1)];
			return true;
		}

		// Excel's Copy takes Before or After by name and returns nothing; a method of one parameter
		// stands for each, and the two differ in the parameter's type only so that both can be
		// declared.
		public void Copy(Worksheet Before)
		{
			CopyTo(Before, 0);
		}

		public void Copy(object After)
		{
			CopyTo((Worksheet)After, 1);
		}

		/// <summary>
		/// Inserts a copy of the sheet at next's place plus offset, and returns the copy.
		/// </summary>
		internal Worksheet CopyTo(Worksheet next, int offset)
		{
			Worksheet copy = Workbook.Copy(this);
			copy.Name = Unused(Name + " ({0})", 2, next.Workbook.SheetNames());
			next.Workbook.Insert(next.Workbook.SheetList.IndexOf(next) + offset, copy);
			return copy;
		}

		/// <summary>
		/// Makes this the active sheet, and its workbook the active one; like Excel's, it returns
		/// nothing.
		/// </summary>
		public void Select(bool replace)
		{
			Workbook.ActiveSheet = this;
			Workbook.Application.ActiveWorkbook = Workbook;
		}

		public bool PrintOut(int from, int to, int copies, bool preview, string printerName)
		{
			return Workbook.Application.Print(new Worksheet[] { this }, from, to, copies, preview, printerName);
		}

		/// <summary>
		/// Adds the clipboard's shape under a new name, at the destination cell's top-left corner when
		/// one is given; an empty clipboard throws. Like Excel's, it returns nothing.
		/// </summary>
		public void Paste()
		{
			Paste(null);
		}

		public void Paste(Range destination)
		{
			Shape clipboard = Workbook.Application.Clipboard;
			if (clipboard == null)
				throw new InvalidOperationException("The clipboard is empty.");
			Shape shape = Workbook.Copy(clipboard);
			shape.Name = Unused("Picture {0}", 1, ShapeList.ConvertAll(s => s.Name));
			if (destination != null)
			{
				shape.Left = (float)destination.Left;
				shape.Top = (float)destination.Top;
			}
			ShapeList.Add(shape);
		}

		public ReadOnlyCollection<ChartObject> ChartObjects()
		{
			return ChartList.AsReadOnly();
		}

		public ChartObject ChartObjects(int index)
		{
			return ChartList[index - 1].On(this);
		}

		/// <summary>
		/// The first name of the form that names does not hold, counting from first.
		/// </summary>
		internal static string Unused(string format, int first, List<string> names)
		{
			for (int n = first; ; n++)
			{
				string name = string.Format(format, n);
				if (!names.Contains(name))
					return name;
			}
		}
	}

	/// <summary>
	/// Stands in for one cell of Excel's Range.
	/// </summary>
	public class Range
	{
		internal const double ColumnWidth = 48;
		internal const double RowHeight = 15;
		readonly Worksheet sheet;

		internal Range(Worksheet sheet, int row, int column)
		{
			this.sheet = sheet;
			Row = row;
			Column = column;
		}

		public int Row { get; }

		public int Column { get; }

		internal double Left
		{
			get { return (Column - 1) * ColumnWidth; }
		}

		internal double Top
		{
			get { return (Row - 1) * RowHeight; }
		}

		/// <summary>
		/// Makes this the active cell of its sheet, and the sheet the active one.
		/// </summary>
		public bool Select()
		{
			sheet.Select(true);
			sheet.ActiveCell = this;
			return true;
		}

		public bool Activate()
		{
			return Select();
		}

		/// <summary>
		/// The cell that holds the point (left, top) of the sheet.
		/// </summary>
		internal static Range At(Worksheet sheet, double left, double top)
		{
			return new Range(sheet, (int)(top / RowHeight) + 1, (int)(left / ColumnWidth) + 1);
		}
	}

	/// <summary>
	/// Stands in for Excel's PageSetup: the first page number and the header and footer sections.
	/// </summary>
	public class PageSetup
	{
		/// <summary>
		/// -4105 is Excel's automatic numbering.
		/// </summary>
		public int FirstPageNumber { get; set; } = -4105;
		public string LeftHeader { get; set; } = "";
		public string CenterHeader { get; set; } = "";
		public string RightHeader { get; set; } = "";
		public string LeftFooter { get; set; } = "";
		public string CenterFooter { get; set; } = "";
		public string RightFooter { get; set; } = "";
	}
}
