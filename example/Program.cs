using System;
using System.IO;

namespace JalvoRia.VBReport.Example
{
	/// <summary>
	/// Runs a report on the Excel stand-in: the host's part is to make the application and hand it
	/// to Workbooks, as ExcelApplication does after activation.
	/// </summary>
	static class Program
	{
		static void Main()
		{
			Excel.Application application = new Excel.Application();
			Workbooks workbooks = new Workbooks(application.GetType(), application);
			string template = Path.Combine(AppContext.BaseDirectory, "template.json");
			Workbook workbook = workbooks.Open(template);
			Worksheet sheet = workbook.Sheets(1);

			sheet.PageSetup.CenterHeader = "Sales report";
			sheet.PageSetup.FirstPageNumber = 3;
			Console.WriteLine("header: " + sheet.PageSetup.LeftHeader + " | " + sheet.PageSetup.CenterHeader + ", first page number 3");

			sheet.Name = "Sales";
			sheet.Copy(sheet, false);
			Console.WriteLine("sheets: " + sheet.Name + ", " + workbook.Sheets(2).Name + ", " + workbook.Sheets(3).Name);

			Shape logo = sheet.Shapes("Logo");
			logo.IncrementLeft(24);
			Console.WriteLine("logo moved to: " + logo.Left + ", " + logo.Top);

			ChartObject chartObject = sheet.ChartObjects(1);
			Console.WriteLine("chart " + chartObject.Name + " covers cells " + chartObject.TopLeftCell + " to " + chartObject.BottomRightCell);
			string folder = Directory.CreateTempSubdirectory("vbreport-").FullName;
			string image = Path.Combine(folder, "chart.png");
			Console.WriteLine("chart exported: " + chartObject.Chart.Export(image, "PNG", false) + ", " + image);

			Name total = workbook.Names.Item(1);
			Console.WriteLine("name: " + total.NameValue + " refers to " + total.Value);

			FormatFileName format = new FormatFileName();
			format.AddDate = true;
			format.DateFormat = "YYYYMMDD";
			format.Separator = "_";
			string output = format.GetFileName(Path.Combine(folder, "report.json"), template, 1, ".json");
			Console.WriteLine("saved: " + workbook.SaveAs(output) + ", " + output);
			workbooks.Close();
		}
	}
}
