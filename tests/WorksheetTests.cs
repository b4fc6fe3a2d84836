using System.Drawing;
using Xunit;

namespace JalvoRia.VBReport.Tests
{
	public class WorksheetTests : ExcelStandIn
	{
		/// <summary>
		/// Reads names through the 1-based Item, so assertions compare the sheets in their current
		/// order.
		/// </summary>
		static string[] Names(Sheets sheets)
		{
			string[] names = new string[sheets.Count];
			for (int i = 0; i < names.Length; i++)
				names[i] = sheets.Item(i + 1).Name;
			return names;
		}

		[Fact]
		public void SheetsAddCopyAndDelete()
		{
			Workbook workbook = OpenTemplate();
			Sheets sheets = workbook.Sheets();
			Worksheet report = sheets.Item("Report");
			Worksheet data = sheets.Item(2);

			// Copying the whole collection with false places the copies after Data, which is the
			// last sheet, and names them with a " (2)" suffix.
			Assert.True(sheets.Copy(data, false));
			Assert.Equal(new[] { "Report", "Data", "Report (2)", "Data (2)" }, Names(sheets));

			// Add inserts the new sheet first and makes it the active sheet.
			Worksheet added = sheets.Add();
			Assert.Equal("Sheet1", added.Name);
			Assert.Equal("Sheet1", workbook.ActiveSheet().Name);
			// True places the copy before Data, as "Report (3)", and false places it after Data,
			// as "Report (4)". The suffix counts on from the existing copies.
			Assert.True(report.Copy(data, true));
			Assert.True(report.Copy(data, false));
			Assert.Equal(new[] { "Sheet1", "Report", "Report (3)", "Data", "Report (4)", "Report (2)", "Data (2)" }, Names(sheets));

			Assert.True(added.Delete());
			Assert.Equal(6, sheets.Count);
			// Delete on the whole collection returns false.
			Assert.False(sheets.Delete());
		}

		[Fact]
		public void NameVisibleAndSelect()
		{
			Workbook workbook = OpenTemplate();
			Worksheet data = workbook.Sheets(2);
			// In the template, Data starts with Visible 0. After it is set to -1 and renamed,
			// selecting it makes it the active sheet.
			Assert.Equal(0, data.Visible);
			data.Visible = -1;
			data.Name = "Figures";

			Assert.True(data.Select(true));
			Worksheet active = workbook.ActiveSheet();
			Assert.Equal("Figures", active.Name);
			Assert.Equal(-1, active.Visible);
		}

		[Fact]
		public void CellsSelectAndActivateMoveTheActiveCell()
		{
			Worksheet sheet = OpenTemplate().Sheets(2);
			// Cells takes the row first, so Cells(5, 3) is column 3, row 5, which is checked as
			// Point(3, 5).
			Assert.True(sheet.Cells(5, 3).Select());
			ActiveCell cell = new ActiveCell(application.GetType(), application);
			Assert.Equal(new Point(3, 5), new Point(cell.Column, cell.Row));

			Assert.True(sheet.Cells(2, 7).Activate());
			cell = new ActiveCell(application.GetType(), application);
			Assert.Equal(new Point(7, 2), new Point(cell.Column, cell.Row));
		}

		[Fact]
		public void ActiveWindowZoom()
		{
			ActiveWindow window = new ActiveWindow(application.GetType(), application);
			window.Zoom = 75;
			// A newly built ActiveWindow reads 75 back, so the zoom is held by the application,
			// not by the wrapper instance.
			Assert.Equal(75, new ActiveWindow(application.GetType(), application).Zoom);
		}
	}
}
