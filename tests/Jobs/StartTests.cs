using UnityEngine;
using Xunit;

namespace Tests {
    public class StartTests {
        [Fact]
        public void FirstLaunchShowsLoginWithServerAddressFromBackend() {
            TestGame.Start();

            Assert.Equal("127.0.0.1", AdvancedConnector.CurrentHost);
            Assert.Equal(MainMenuGUI.UIState.LOGIN, MainMenuGUI.Instance.CurrentUiState);
            // The UI state is set at once, but the screen is visible only after frames.
            TestGame.Frames(20);
            Assert.True(MainMenuGUI.Instance.LoginScreen.gameObject.activeInHierarchy);
            TestGame.AssertNoErrors();
        }
    }
}
