using Talsara.Util;
using Xunit;

namespace Lift.Tests
{
    public class TalsaraComponentsTests
    {
        [Fact]
        public void CopyUtilCopiesDeep()
        {
            var oSource = new System.Collections.Generic.List<string> { "a", "b" };
            var oCopy = CopyUtil.Instance.Copy(oSource);
            Assert.Equal(oSource, oCopy);
            Assert.NotSame(oSource, oCopy);
        }
    }
}
