/*
 * A first launch plays from the menu, through the tiger pick, into gameplay; a fresh save starts
 * with zero coins, player 0 and quest 0.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void TheExampleRunPlaysFromTheMainMenuIntoTheGameplayScene()
	{
		Play.NewGame();
		// Both state outputs land in this one joined string.
		string output = Play.Run("state", "send btn_Play OnClick btn_Play", "wait 0.5", "click Tiger_1", "wait 1", "send btn_Play BtnOnClick", "wait 5", "state");

		Assert.Contains("scene=MenuScene state=MAINMENU", output);
		Assert.Contains("scene=env_t-rex_02 state=GAMEPLAY", output);
		Assert.Contains("coins=0 playerID=0", output);
		Assert.Contains("quest=0", output);
		Assert.Empty(Play.Exceptions());
	}
}
