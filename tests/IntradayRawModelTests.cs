using Xunit;

namespace Talrotro.OfficeTools.DataModel.Tests
{
    public class IntradayRawModelTests
    {
        [Fact]
        public void ChangedIsRaisedOncePerRealChange()
        {
            var model = new IntradayRawModel();
            int changes = 0;
            model.Changed += (s, e) => changes++;
            model.ShowPrice = true;
            model.ShowPrice = false;
            model.ShowSpread = true;
            model.ShowSpread = true;
            Assert.Equal(2, changes);
        }
    }
}
