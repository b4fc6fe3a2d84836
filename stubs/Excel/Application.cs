// Stand-in for Excel, which is not on these machines: a plain in-memory Application with only the
// members that the library calls by name. Printing is a device and is not rebuilt: see Printed.
using System.Collections.Generic;

namespace Excel
{
	/// <summary>
	/// Stands in for Excel's Application object.
	/// </summary>
	public class Application
	{
		/// <summary>
		/// Each PrintOut that was not a preview, one line a job: sheets, pages, copies and printer.
		/// </summary>
		public readonly List<string> Printed = new List<string>();
		internal Shape Clipboard;
		internal Workbook ActiveWorkbook;

		public Application()
		{
			Workbooks = new Workbooks(this);
			ActiveWindow = new Window();
		}

		public string Version
		{
			get { return "16.0"; }
		}

		public bool DisplayAlerts { get; set; } = true;

		public bool EnableEvents { get; set; } = true;

		/// <summary>
		/// A file format code (51: the workbook format); the stand-in writes one file form whatever it is.
		/// </summary>
		public int DefaultSaveFormat { get; set; } = 51;

		public Workbooks Workbooks { get; }

		public Window ActiveWindow { get; }

		/// <summary>
		/// The active cell of the active workbook's active sheet; null while no workbook is open.
		/// </summary>
		public Range ActiveCell
		{
			get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet.ActiveCell; }
		}

		public void Quit()
		{
			Workbooks.Close();
		}

		/// <summary>
		/// The stand-in holds no formulas, so there is nothing to calculate.
		/// </summary>
		public void CalculateFull()
		{
		}

		internal bool Print(IEnumerable<Worksheet> sheets, int from, int to, int copies, bool preview, string printerName)
		{
			// A preview is only shown on screen.
			if (!preview)
			{
				List<string> names = new List<string>();
				foreach (Worksheet sheet in sheets)
					names.Add(sheet.Name);
				Printed.Add(string.Join(",", names) + " pages " + from + "-" + to + " x" + copies + " to " + printerName);
			}
			return true;
		}
	}

	/// <summary>
	/// Stands in for Excel's active window.
	/// </summary>
	public class Window
	{
		public double Zoom { get; set; } = 100;
	}
}
