using System.Reflection;
using Xunit;

namespace JalvoRia.VBReport.Tests
{
	public class NamesTests : ExcelStandIn
	{
		[Fact]
		public void NamesReadSetAndDelete()
		{
			Names names = OpenTemplate().Names;
			Name total = names.Item(1);
			Assert.Equal("Total", total.NameValue);
			Assert.Equal("=Report!$B$2", total.Value);
			Assert.Equal("=Report!R2C2", total.RefersToR1C1);

			total.RefersToR1C1 = "=Report!R3C2";
			total.NameValue = "Sum";
			Name again = names.Item(1);
			Assert.Equal("Sum", again.NameValue);
			Assert.Equal("=Report!R3C2", again.RefersToR1C1);

			again.Delete();
			Assert.Equal(0, names.Count);
		}

		[Fact]
		public void StylesAddAndMerge()
		{
			Workbook template = OpenTemplate();
			Workbook added = workbooks.Add();
			Assert.True(added.Styles.Add("Heading"));
			Assert.Throws<TargetInvocationException>(() => added.Styles.Add("Heading"));

			Assert.True(added.Styles.Merge(template));
			Assert.Throws<TargetInvocationException>(() => added.Styles.Add("Title"));
		}
	}
}
