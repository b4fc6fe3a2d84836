using System.IO;
using System.Drawing;
using Xunit;

namespace JalvoRia.VBReport.Tests
{
	public class ShapeTests : ExcelStandIn
	{
		[Fact]
		public void ShapesFindMoveScaleCopyAndDelete()
		{
			Worksheet sheet = OpenTemplate().Sheets(1);
			Shapes shapes = sheet.Shapes();
			Assert.Equal(1, shapes.Count);
			Shape logo = sheet.Shapes("Logo");

			logo.IncrementLeft(5);
			logo.IncrementTop(-10);
			Assert.Equal(new PointF(15, 10), new PointF(shapes.Item(1).Left, shapes.Item(1).Top));

			logo.LockAspectRatio = true;
			logo.Height = 100;
			Assert.Equal(200, logo.Width);

			logo.Copy();
			Assert.True(sheet.Paste(sheet.Cells(3, 2)));
			Shape pasted = sheet.Shapes(2);
			Assert.Equal(new PointF(48, 30), new PointF(pasted.Left, pasted.Top));
			Assert.Equal(new SizeF(200, 100), new SizeF(pasted.Width, pasted.Height));

			logo.Delete();
			Assert.Equal(1, shapes.Count);
		}

		[Fact]
		public void ChartsPlaceNameExportAndCopy()
		{
			Workbook workbook = OpenTemplate();
			Worksheet sheet = workbook.Sheets(1);
			Assert.Equal(1, sheet.ChartObjects().Count);
			ChartObject chartObject = sheet.ChartObjects(1);
			Assert.Equal("Chart 1", chartObject.Name);
			Assert.Equal(new RectangleF(96, 30, 200, 100), new RectangleF((float)chartObject.Left, (float)chartObject.Top, (float)chartObject.Width, (float)chartObject.Height));
			Assert.Equal(new Point(2, 2), chartObject.TopLeftCell);
			Assert.Equal(new Point(6, 8), chartObject.BottomRightCell);

			Chart chart = chartObject.Chart;
			Assert.Equal("Sales chart", chart.Name);
			string image = Path.Combine(folder, "chart.png");
			Assert.True(chart.Export(image, "PNG", false));
			Assert.True(File.Exists(image));
			Assert.False(chart.Export(Path.Combine(folder, "missing", "chart.png"), "PNG", false));

			chart.ChartArea.Copy();
			Worksheet data = workbook.Sheets(2);
			Assert.True(data.Paste(null));
			Shape picture = data.Shapes(1);
			Assert.Equal(new SizeF(200, 100), new SizeF(picture.Width, picture.Height));
		}
	}
}
