using Xunit;

public class ArcaniaTimeTests
{
    // The world map shows night from hour 21 to hour 7 and counts days from minute 0.
    [Fact]
    public void DayRunsFromHourEightThroughHourTwenty()
    {
        Assert.False(ArcaniaTime.IsDayTime(7 * 60 + 59));
        Assert.True(ArcaniaTime.IsDayTime(8 * 60));
        Assert.True(ArcaniaTime.IsDayTime(20 * 60 + 59));
        Assert.False(ArcaniaTime.IsDayTime(21 * 60));
        Assert.True(ArcaniaTime.IsDayTime(1440 + 12 * 60));
        Assert.Equal("Day: 2", ArcaniaTime.ReturnDateTimeFormat(2 * 1440 + 5));
    }
}
