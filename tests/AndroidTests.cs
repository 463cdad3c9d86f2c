/*
 * Checks that Text2 stays empty after one screen press and reads "1" after a second press
 * elsewhere.
 */
using Xunit;

public class AndroidTests
{
    [Fact]
    public void SecondButtonShowsTheRetOfTheReply()
    {
        Play.Start();
        Play.Type("press 100 100");
        Assert.Equal("", Play.Text("Text2"));

        Play.Type("press 800 900");
        Assert.Equal("1", Play.Text("Text2"));
    }
}
