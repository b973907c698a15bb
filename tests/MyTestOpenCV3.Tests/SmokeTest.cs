using Xunit;
using MyTestOpenCV3.Analyzer;

namespace MyTestOpenCV3.Tests
{
    public class SmokeTest
    {
        [Fact]
        public void MenuIsRecognised()
        {
            using (var screen = GameStandIn.GameScreens.DiaryMenu("new"))
            {
                var result = new MenuAnalyzer(96, 96).MatchTemplate(screen);
                Assert.True(result.Result, result.MatchRate.ToString());
                Assert.Equal("メニュー（新規）", result.Template.Name);
            }
        }
    }
}
