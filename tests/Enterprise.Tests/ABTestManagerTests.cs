/*
 * Checks that ABTestAccountHelper.WxDeviceTest and UninstallRetentionTest return the role
 * currently set under their own keys each time they are read.
 */
using ABTestManager;
using Torlavex.AppBase;
using Xunit;

namespace Enterprise.Tests
{
    public class ABTestManagerTests
    {
        [Fact]
        public void PropertiesReadTheirOwnKeysAtCallTime()
        {
            AppManager.Current.ABTest.SetRole("abWxDeviceTest", "b");
            Assert.Equal("b", ABTestAccountHelper.WxDeviceTest);
            // Changing the role after the first read must show through, which a value cached on
            // first read would fail.
            AppManager.Current.ABTest.SetRole("abWxDeviceTest", "a");
            Assert.Equal("a", ABTestAccountHelper.WxDeviceTest);

            AppManager.Current.ABTest.SetRole("UninstallRetentionTest_0701", "B");
            Assert.Equal("B", ABTestAccountHelper.UninstallRetentionTest);
        }
    }
}
