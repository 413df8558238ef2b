using NS_BundleVersionAndroid.NS_API;
using UnityEngine;
using Xunit;

public class StartUpTests : GameTest
{
    [Fact]
    public void VersionCheckWithTheLatestVersionLoadsTheNextSceneThroughSceneLoader()
    {
        using (LocalServer server = LocalServer.Answering("1.9\n"))
        {
            BuildSceneLoaderLevel();
            Create<DROPABLE_CheckVersionAndForceToUpdate>(("sceneToLoad", "menu3D"));

            Assert.True(Host.RunUntil(() => Shown("You have the latest version.") != null));
            Assert.NotNull(Shown("1.9"));
            Host.Frames(2);

            Assert.Equal(new[] { "sceneLoader", "menu3D" }, Host.LoadedLevels);
            Assert.Single(server.Received);
            Assert.Contains("CurrentBundleVersion.php", server.Received[0]);
        }
    }
}
