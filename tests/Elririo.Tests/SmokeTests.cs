using Bralatia.Elririo.ElririoConfiguration;
using Xunit;

namespace Elririo.Tests
{
	public class SmokeTests
	{
		[Fact]
		public void ConfigIsRead()
		{
			TestFolder.Reset();
			Assert.Contains("Elririo.mdb", ModuleConfig.GetSettings().ConnectionString);
		}
	}
}
