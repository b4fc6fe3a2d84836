using System.Drawing;
using Xunit;

namespace JalvoRia.VBReport.Tests
{
	public class ExcelApplicationTests
	{
		[Fact]
		public void WithoutExcelEveryMemberGivesItsFallback()
		{
			ExcelApplication application = new ExcelApplication();

			Assert.False(application.IsValid);
			Assert.Null(application.Workbooks());
			Assert.Equal(-1, application.ActiveWindowZoom);
			Assert.Equal(new Point(1, 1), application.ActiveCellAddress);
			application.Dispose();
		}
	}
}
