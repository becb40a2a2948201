using Xunit;

public class LobbyTests
{
    [Fact]
    public void LobbyStartsWithMainViewAndFirstStartTip()
    {
        using (var play = new Play("map"))
        {
            play.Do("wait 1");
            Assert.True(play.Shown("NativeManager"));
            Assert.True(play.Shown("Canvas/UIparent/MainView/Gift"));
            Assert.True(play.Shown("Canvas/UIparent/MainView/Scan"));
            Assert.True(play.Shown("Canvas/UIparent/MainView/Exit"));
            Assert.True(play.Shown("Canvas/UIparent/MainTipView"));
        }
    }
}
