using System;
using Xunit;
using ZenvoLin.Class.Static;
using ZenvoLin.Class.Singleton;

namespace ZenvoLin.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Smoke()
        {
            Assert.True(SClsCommonUtil.IsNullValue(""));
            Assert.Equal(2, SClsCommonUtil.StringByte("あ"));
            Assert.Equal("2024/02/29", STClsCommonDateCalc.GetInstance().DateAdd(ZenvoLin.EnumCommon.DateInterval.MONTH, 1, new DateTime(2024,1,31)).ToString("yyyy/MM/dd"));
        }
    }
}
