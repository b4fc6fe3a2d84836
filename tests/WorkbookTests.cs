using System.IO;
using Xunit;

namespace JalvoRia.VBReport.Tests
{
	public class WorkbookTests : ExcelStandIn
	{
		[Fact]
		public void WorkbooksOpenAddItemAndClose()
		{
			Workbook template = OpenTemplate();
			Assert.Equal("Report", template.Sheets(1).Name);
			// Opening a path that does not exist returns null instead of throwing.
			Assert.Null(workbooks.Open(Path.Combine(folder, "missing.json")));

			Workbook added = workbooks.Add();
			Assert.Equal(2, workbooks.Count);
			Assert.Equal("Sheet1", added.Sheets(1).Name);
			// Item is 1-based, and adding a workbook leaves the template at index 1.
			Assert.Equal("Report", workbooks.Item(1).Sheets(1).Name);

			Assert.True(workbooks.Close());
			Assert.Equal(0, workbooks.Count);
		}

		[Fact]
		public void SaveAsKeepsTheChangesAndSaveWritesBack()
		{
			Workbook workbook = OpenTemplate();
			workbook.Sheets(1).PageSetup.LeftHeader = "Page &P";
			workbook.Sheets("Data").Name = "Figures";
			workbook.Names.Item(1).NameValue = "GrandTotal";
			string output = Path.Combine(folder, "output.json");
			Assert.True(workbook.SaveAs(output));

			Workbook saved = workbooks.Open(output);
			Assert.Equal("Page &P", saved.Sheets(1).PageSetup.LeftHeader);
			// No line here sets CenterHeader, so "Sales" comes from the template and shows that
			// SaveAs keeps settings left untouched.
			Assert.Equal("Sales", saved.Sheets(1).PageSetup.CenterHeader);
			Assert.Equal("Figures", saved.Sheets(2).Name);
			Assert.Equal("GrandTotal", saved.Names.Item(1).NameValue);

			saved.Sheets(1).PageSetup.RightFooter = "Confidential";
			Assert.True(saved.Save());
			Assert.True(saved.Close(false));
			// The footer survives the reopen because Save wrote it before Close(false) discarded
			// nothing further.
			Assert.Equal("Confidential", workbooks.Open(output).Sheets(1).PageSetup.RightFooter);

			// A workbook created by Add and never given a file through SaveAs makes Save return
			// false.
			Assert.False(workbooks.Add().Save());
		}

		[Fact]
		public void PrintOutPrintsUnlessPreviewed()
		{
			Workbook workbook = OpenTemplate();
			Assert.True(workbook.PrintOut(1, 2, 3, false, "Office"));
			Assert.True(workbook.Sheets().PrintOut(1, 1, 1, true, "Office"));
			Assert.True(workbook.Sheets(1).PrintOut(2, 2, 1, false, "Office"));

			Assert.Equal(new[] { "Report,Data pages 1-2 x3 to Office", "Report pages 2-2 x1 to Office" }, application.Printed);
		}

		[Fact]
		public void ReleasedWithItsWorkbookASheetAnswersItsFallback()
		{
			Workbook workbook = OpenTemplate();
			Worksheet sheet = workbook.Sheets(1);
			// After Release, the sheet still exists but answers fallbacks: an empty name, Visible
			// -1 and a null cell.
			workbook.Release();

			Assert.Equal("", sheet.Name);
			Assert.Equal(-1, sheet.Visible);
			Assert.Null(sheet.Cells(1, 1));
		}
	}
}
