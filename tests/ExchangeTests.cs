/*
 * Drives the code-entry screen, the exchange screen and the device login against a Server object,
 * then checks coins, screen visibility, game state and the session. Server's first argument says
 * whether it answers, and a string such as "ABC=coins5b" pairs the one code it knows with the good
 * that code pays. Load starts the game and loads the menu with both screens. It then sets the
 * WEAPON state, which every exchange test checks is still set after the screens answer. Send is
 * the shared path from typed code to shown message.
 */
using UnityEngine;
using Xunit;

// Exchange codes and device login against the server's stand-in.
public class ExchangeTests
{
	// The Java side of nothing: a scene object that takes the login's callback.
	class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Counts LoginDone callbacks; the login test waits for it to reach 1, 2 and 3, one for
		/// each login call.
		/// </summary>
		public int calls;
		/// <summary>
		/// Reached only by name: its game object and the string "LoginDone" are handed to
		/// loginByDevNo.
		/// </summary>
		void LoginDone() { calls++; }
	}

	static void Load()
	{
		Game.Begin();
		Menu.Load(() => { Scene.Screen<Code>(); Scene.Screen<Exchange>(); });
		GameR.SetGameState(GameState.WEAPON);
	}

	// Types the code, taps the button and runs frames until the screen has shown its answer.
	static string Send(MonoBehaviour screen, UILabel input, string code, string button, string handler)
	{
		input.text = code;
		// The label is cleared so the wait below stays false until a new answer is written;
		// otherwise the second identical "无效兑换码" would end the wait at once.
		ShowMessage.msg.msgLabel.text = "";
		Scene.Click(Scene.Button(button, screen, handler));
		Server.Wait(() => ShowMessage.msg.msgLabel.text != "");
		return ShowMessage.msg.msgLabel.text;
	}

	[Fact]
	public void AKnownCodeIsPaidOutOnceAndAnUnknownOneIsRefused()
	{
		// The server answers and knows one code, ABC, paying the good coins5b.
		using (new Server(true, "ABC=coins5b"))
		{
			Load();
			Code code = Code.codeScript;
			code.ShowCode(true);
			Send(code, code.input, "ABC", "ConfirmButton", "CodeResponse");
			Assert.Equal("coins5b", GameManagerInterface.good_id);
			// Coins start at 200, as the server-down test shows, so this payout adds 500.
			Assert.Equal(700, PlayerRManager.player.coins);
			Assert.False(code.codeObj.gameObject.activeSelf);
			Assert.Equal(GameState.WEAPON, GameR.gameState);

			code.ShowCode(true);
			// The same code sent again is refused like an unknown one: a code pays once.
			Assert.Equal("无效兑换码", Send(code, code.input, "ABC", "ConfirmButton", "CodeResponse"));
			Assert.Equal("无效兑换码", Send(code, code.input, "NOPE", "ConfirmButton", "CodeResponse"));
			Assert.Equal(700, PlayerRManager.player.coins);
			Assert.True(code.codeObj.gameObject.activeSelf);
			// XSprite closes the screen without sending anything.
			Scene.Click(Scene.Button("XSprite", code, "CodeResponse"));
			Assert.False(code.codeObj.gameObject.activeSelf);
			Assert.Equal(GameState.WEAPON, GameR.gameState);
		}
	}

	[Fact]
	public void TheExchangeScreenSendsGameTwoAndClosesOnOK()
	{
		using (new Server(true, "XYZ=coins8b"))
		{
			Load();
			Exchange ex = Exchange.exchangeScript;
			ex.ShowExchange();
			Assert.Equal("无效兑换码", Send(ex, ex.input, "ABC", "Exchange", "ExchangeBtnResponse"));
			Assert.True(ex.exchangeObj.activeSelf);
			Send(ex, ex.input, "XYZ", "Exchange", "ExchangeBtnResponse");
			// From 200 to 1025: this code adds 825.
			Assert.Equal(1025, PlayerRManager.player.coins);
			Assert.False(ex.exchangeObj.activeSelf);
			Assert.Equal(GameState.WEAPON, GameR.gameState);
			ex.ShowExchange();
			Scene.Click(Scene.Button("OK", ex, "ExchangeBtnResponse"));
			Assert.False(ex.exchangeObj.activeSelf);
		}
	}

	[Fact]
	public void WithTheServerDownTheErrorIsShownAndNothingGranted()
	{
		using (new Server(false))
		{
			Load();
			Code code = Code.codeScript;
			code.ShowCode(true);
			string error = Send(code, code.input, "ABC", "ConfirmButton", "CodeResponse");
			Assert.NotEqual("无效兑换码", error);
			// A failed request sets ret to -1, shows a message other than the refusal text and
			// grants nothing.
			Assert.Equal(-1, GameManagerInterface.ret);
			Assert.Equal(200, PlayerRManager.player.coins);
			Assert.True(code.codeObj.gameObject.activeSelf);
		}
	}

	[Fact]
	public void ADeviceLoginSetsTheSessionAndPlayerAndARefusedOrFailedOneLeavesThem()
	{
		Load();
		Receiver r = new GameObject("Receiver").AddComponent<Receiver>();
		PlayerR p = PlayerRManager.player;
		GameManagerInterface.session = null;
		using (new Server(true))
		{
			// An empty device number is refused: the callback still fires, the session stays null
			// and pid keeps its earlier value.
			r.StartCoroutine(GameR.gameManagerInterface.loginByDevNo(5, "", 1, 4, "ann", r.gameObject, "LoginDone"));
			Server.Wait(() => r.calls == 1);
			Assert.Equal(1, r.calls);
			Assert.Null(GameManagerInterface.session);
			Assert.Equal("pid", p.pid);

			r.StartCoroutine(GameR.gameManagerInterface.loginByDevNo(5, "dev-7", 1, 3, "bob", r.gameObject, "LoginDone"));
			Server.Wait(() => r.calls == 2);
			Assert.NotNull(GameManagerInterface.session);
			Assert.Equal("1", p.pid);
			Assert.Equal("bob", p.name);
			Assert.Equal(3, p.head);
			Assert.True(p.data);
		}
		// The Server is disposed here, so the third login fails; the callback still runs and the
		// session and name stay as bob's login left them.
		string session = GameManagerInterface.session;
		r.StartCoroutine(GameR.gameManagerInterface.loginByDevNo(5, "dev-8", 1, 2, "cat", r.gameObject, "LoginDone"));
		Server.Wait(() => r.calls == 3);
		Assert.Equal(3, r.calls);
		Assert.Equal(session, GameManagerInterface.session);
		Assert.Equal("bob", p.name);
	}
}
