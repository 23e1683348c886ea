using System.IO;
using UnityEngine;
using Xunit;

public class SessionTests
{
    [Fact]
    public void LoadingScreenActivatesMainAndWritesTheCharacter()
    {
        using (Game g = new Game())
        {
            g.cmd("wait 3");
            Assert.NotNull(g.root("Load"));
            Assert.Null(g.root("Main"));
            g.cmd("wait 3");
            Assert.Null(g.root("Load"));
            Assert.NotNull(g.root("Main").GetComponent<BattleManager>());
            Assert.Contains("KEY_LOAD_CHARA_NO\t0", File.ReadAllLines(Path.Combine(g.dir, "playerprefs.txt")));
            Assert.Empty(Host.Errors);
        }
    }
}
