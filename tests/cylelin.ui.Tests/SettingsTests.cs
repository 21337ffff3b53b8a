using Newtonsoft.Json.Linq;
using Xunit;

// Settings that must survive a restart, and the rules the filters rest on.
public class SettingsTests
{
    static SettingsTests() { TestHost.Init(); }

    [Fact]
    public void ChangedSettingIsReadBackAfterARestart()
    {
        AppSettings.Instance.ThreadCount = 1;

        var restarted = (AppSettings)System.Activator.CreateInstance(typeof(AppSettings), true);

        Assert.Equal(1, restarted.ThreadCount);
    }

    [Fact]
    public void ListingFilterKeepsItsPatternThroughJson()
    {
        var filter = new ListingFilter(cylelin.lib.ListingFilterOperation.StartsWith, "logs/", System.DateTime.MinValue, System.DateTime.MinValue);

        ListingFilter back = ListingFilter.FromJson(JToken.Parse(filter.ToJson().ToString()));

        Assert.Equal("logs/", back.Text);
        Assert.Equal(filter.Operation, back.Operation);
    }
}
