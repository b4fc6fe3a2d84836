using System;
using System.IO;
using Xunit;

namespace JalvoRia.VBReport.Tests
{
	public class FormatFileNameTests
	{
		static readonly string dir = Path.Combine(Path.GetTempPath(), "out");
		static readonly string baseFileName = Path.Combine(dir, "report.xlsx");

		static FormatFileName Numbered()
		{
			FormatFileName format = new FormatFileName();
			format.Separator = "_";
			format.Digit = 3;
			return format;
		}

		[Fact]
		public void NameIsTheSourceNameWithStringDateAndNumber()
		{
			FormatFileName format = Numbered();
			format.AddString = true;
			format.StringValue = "Monthly";
			format.AddDate = true;
			format.DateFormat = "YYYY-MM-DD";

			string fileName = format.GetFileName(baseFileName, "Sales.xls", 7, ".xls");

			string date = DateTime.Now.ToString("yyyy-MM-dd");
			Assert.Equal(Path.Combine(dir, "Sales_Monthly_" + date + "_007.xlsx"), fileName);
		}

		[Fact]
		public void RulesPlaceAndSeparateTheAddedParts()
		{
			FormatFileName before = Numbered();
			before.AddPosition = AddPosition.Before;
			Assert.Equal(Path.Combine(dir, "007_Sales.xlsx"), before.GetFileName(baseFileName, "Sales.xls", 7, ".xls"));

			FormatFileName noName = Numbered();
			noName.UseFileName = false;
			Assert.Equal(Path.Combine(dir, "007.xlsx"), noName.GetFileName(baseFileName, "Sales.xls", 7, ".xls"));

			Assert.Equal(Path.Combine(dir, "Sales_007.xls"), Numbered().GetFileName(Path.Combine(dir, "report"), "Sales.xls", 7, ".xls"));
			Assert.Equal("Sales_007.xlsx", Numbered().GetFileName("report.xlsx", "Sales.xls", 7, ".xls"));

			FormatFileName noSeparator = Numbered();
			noSeparator.Separator = "";
			Assert.Equal(Path.Combine(dir, "Sales007.xlsx"), noSeparator.GetFileName(baseFileName, "Sales.xls", 7, ".xls"));

			FormatFileName emptyString = Numbered();
			emptyString.AddString = true;
			emptyString.StringValue = "";
			emptyString.AddNumber = false;
			Assert.Equal(Path.Combine(dir, "Sales.xlsx"), emptyString.GetFileName(baseFileName, "Sales.xls", 7, ".xls"));
		}
	}
}
