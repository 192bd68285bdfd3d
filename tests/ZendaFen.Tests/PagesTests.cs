using Xunit;

public class PagesTests
{
    [Fact]
    public void PowerSettingIsOfferedOnlyForContactlessAndMiniReaders()
    {
        Assert.True(Profile.IsSupportedDevice("OK 5422-CL 0"));
        Assert.True(Profile.IsSupportedDevice("OK 5027 KB Mini 0"));
        Assert.False(Profile.IsSupportedDevice("OK 5427 CK 0"));
        Assert.False(Profile.IsSupportedDevice("OK 3111 0"));
    }
}
