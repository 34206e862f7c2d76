/*
 * Switches between the app's screens by activating one IScreen and deactivating the previous one,
 * following fixed Next and Back routes for each screen. Every move consults the current screen
 * first: Next proceeds only if its OnNext returns true, while Back always calls OnBack and then
 * moves. The screen about to appear normally gets OnPrepare before it is activated, and the device
 * sleep timeout is set on every switch.
 */
using UnityEngine;

public class NavigationController : MonoBehaviour {

	public enum Screen {
		MainMenu,
		MapSetup,
		Variants,
		Players,
		Score,
		History,
		HistoryScore,
		Rules
	}

	public IScreen mainMenuObjects;
	public IScreen mapSetupObjects;
	public IScreen variantsSetupObjects;
	public IScreen playersSetupObjects;
	public IScreen scoreObjects;
	public IScreen historyObjects;
	public IScreen rulesObjects;

	private IScreen currentScreenObject;
	private Screen currentScreen;

	private int originalScreenTimeout;

	private void Awake () {
		// The timeout is saved before any switch so that leaving the score screen can restore the
		// device's own setting.
		originalScreenTimeout = UnityEngine.Screen.sleepTimeout;
		setCurrentScreen (null, mainMenuObjects, Screen.MainMenu, true);
	}

	public void OnNextClicked () {
		if (!currentScreenObject.OnNext ()) {
			return;
		}

		switch (currentScreen) {
			case Screen.MainMenu:
				// When a game log is already running, setup is skipped and play resumes on the
				// score screen.
				if (GameLogManager.IsRunning()) {
					setCurrentScreen (mainMenuObjects, scoreObjects, Screen.Score, true);
				} else {
					setCurrentScreen (mainMenuObjects, mapSetupObjects, Screen.MapSetup, true);
				}
				break;
			case Screen.MapSetup:
				setCurrentScreen (mapSetupObjects, variantsSetupObjects, Screen.Variants, true);
				break;
			case Screen.Variants:
				setCurrentScreen (variantsSetupObjects, playersSetupObjects, Screen.Players, true);
				break;
			case Screen.Players:
				setCurrentScreen(playersSetupObjects, scoreObjects, Screen.Score, true);
				break;
			case Screen.Score:
				setCurrentScreen (scoreObjects, mainMenuObjects, Screen.MainMenu, true);
				break;
			// History, HistoryScore and Rules have no Next route, so Next leaves them in place.
			default:
				break;
		}
	}

	public void OnBackClicked () {
		currentScreenObject.OnBack ();

		switch (currentScreen) {
			case Screen.MapSetup:
				setCurrentScreen(mapSetupObjects, mainMenuObjects, Screen.MainMenu, true);
				break;
			case Screen.Variants:
				setCurrentScreen(variantsSetupObjects, mapSetupObjects, Screen.MapSetup, true);
				break;
			case Screen.Players:
				setCurrentScreen(playersSetupObjects, variantsSetupObjects, Screen.Variants, true);
				break;
			case Screen.Score:
				setCurrentScreen(scoreObjects, mainMenuObjects, Screen.MainMenu, true);
				break;
			case Screen.History:
				setCurrentScreen(historyObjects, mainMenuObjects, Screen.MainMenu, true);
				break;
			case Screen.HistoryScore:
				// The score screen was reached from history, so Back returns there and prepares
				// the game list again.
				setCurrentScreen(scoreObjects, historyObjects, Screen.History, true);
				break;
			case Screen.Rules:
				setCurrentScreen(rulesObjects, mainMenuObjects, Screen.MainMenu, true);
				break;
			default:
				break;
		}
	}

	public void OnHistoryClicked () {
		setCurrentScreen (mainMenuObjects, historyObjects, Screen.History, true);
	}

	public void OnRulesClicked () {
		setCurrentScreen (mainMenuObjects, rulesObjects, Screen.Rules, true);
	}

	public void ShowScoreForGame (Game game) {
		// Preparing is skipped because ScoreController.OnPrepare would stamp a new date and start
		// a game log; the stored game is loaded right after instead.
		setCurrentScreen(historyObjects, scoreObjects, Screen.HistoryScore, false);
		((ScoreController)scoreObjects).ShowScoreForGame (game);
	}

	private void setCurrentScreen(IScreen screenToHide, IScreen screenToShow, Screen screen, bool prepare = true) {
		if (prepare) {
			screenToShow.OnPrepare ();
		}

		if (screenToHide != null) {
			screenToHide.gameObject.SetActive (false);
		}
		screenToShow.gameObject.SetActive (true);

		currentScreen = screen;
		currentScreenObject = screenToShow;

		// For the score screen, keep the screen from turning off while the user adds scores
		if (currentScreen == Screen.Score) {
			// Only the live Score value keeps the screen awake; HistoryScore, like every other
			// screen, gets the saved timeout back.
			UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
		} else {
			UnityEngine.Screen.sleepTimeout = originalScreenTimeout;
		}

	}
}
