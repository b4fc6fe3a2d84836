using Xunit;

namespace JalvoRia.VBReport.Tests
{
	public class DocumentsTests
	{
		[Fact]
		public void FindsADocumentByItsNameAndNullForAnother()
		{
			Documents documents = new Documents();
			Document sales = new Document("Sales");
			documents.Add(new Document("Stock"));
			documents.Add(sales);

			Assert.Same(sales, documents["Sales"]);
			Assert.Null(documents["Orders"]);
		}
	}
}
