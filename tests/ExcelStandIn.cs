using System;
using System.IO;

namespace JalvoRia.VBReport.Tests
{
	/// <summary>
	/// Hands the stand-in Application to Workbooks, as ExcelApplication does after activation, and
	/// writes the template the tests open.
	/// </summary>
	public abstract class ExcelStandIn : IDisposable
	{
		protected readonly Excel.Application application = new Excel.Application();
		protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
		protected readonly Workbooks workbooks;

		protected ExcelStandIn()
		{
			workbooks = new Workbooks(application.GetType(), application);
		}

		protected string Template()
		{
			string fileName = Path.Combine(folder, "template.json");
			File.WriteAllText(fileName, @"{
  ""SheetList"": [
    { ""Name"": ""Report"", ""PageSetup"": { ""CenterHeader"": ""Sales"" },
      ""ShapeList"": [ { ""Name"": ""Logo"", ""Left"": 10, ""Top"": 20, ""Width"": 100, ""Height"": 50 } ],
      ""ChartList"": [ { ""Name"": ""Chart 1"", ""Left"": 96, ""Top"": 30, ""Width"": 200, ""Height"": 100,
                         ""Chart"": { ""Name"": ""Sales chart"" } } ] },
    { ""Name"": ""Data"", ""Visible"": 0 }
  ],
  ""NameList"": [ { ""Name"": ""Total"", ""Value"": ""=Report!$B$2"", ""RefersToR1C1"": ""=Report!R2C2"" } ],
  ""StyleList"": [ ""Normal"", ""Title"" ]
}");
			return fileName;
		}

		protected Workbook OpenTemplate()
		{
			return workbooks.Open(Template());
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}
	}
}
