using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/* Does the scene's part, which no scene file does here: creates the root and the seven screens,
 * sets every field that their controllers read, and loads by activating the root. Sprites are
 * blank placeholders with a name. */
public class Scene {

	public readonly GameObject root;
	public readonly NavigationController navigation;
	public readonly MainMenuConroller mainMenu;
	public readonly MapSetupController mapSetup;
	public readonly VariantsSetupController variants;
	public readonly PlayersSetupController players;
	public readonly ScoreController score;
	public readonly HistoryController history;
	public readonly RulesController rules;
	public readonly PopupController popup;
	public readonly ToastController toast;

	/* The input fields by name, e.g. Player2Name or Player3Bonus. */
	public readonly Dictionary<string, InputField> fields = new Dictionary<string, InputField> ();
	private readonly HashSet<InputField> scoreFields = new HashSet<InputField> ();

	public Scene () {
		root = new GameObject ("Navigation");
		root.SetActive (false);
		navigation = root.AddComponent<NavigationController> ();
		root.AddComponent<PhoneHardwareInputController> ();
		Sprite[] raceSprites = Sprites ("Race1", "Race2", "Race3", "Race4");

		mainMenu = AddScreen<MainMenuConroller> ("MainMenu");
		mainMenu.logPlayButton = Add<Button> ("PlayButton", mainMenu.transform);
		Add<Text> ("PlayButtonText", mainMenu.logPlayButton.transform);

		mapSetup = AddScreen<MapSetupController> ("MapSetup");
		mapSetup.mapImage = Add<Image> ("MapImage", mapSetup.transform);
		mapSetup.mapTitle = Add<Text> ("MapTitle", mapSetup.transform);
		mapSetup.mapDescription = Add<Text> ("MapDescription", mapSetup.transform);
		mapSetup.regularGalaxySprites = Sprites ("RegularGalaxy2Players", "RegularGalaxy3Players", "RegularGalaxy4Players");
		mapSetup.separateGalaxySprites = Sprites ("SeparateGalaxies2Players", "SeparateGalaxies3Players", "SeparateGalaxies4Players");
		mapSetup.customGalaxySprite = new Sprite ("CustomGalaxy");
		mapSetup.regularGalaxyTitle = "Regular Galaxy";
		mapSetup.regularGalaxyDescription = "One shared galaxy for all players.";
		mapSetup.separateGalaxiesTitle = "Separate Galaxies";
		mapSetup.separateGalaxiesDescription = "Each player starts in a galaxy of their own.";
		mapSetup.customGalaxyTitle = "Custom";
		mapSetup.customGalaxyDescription = "A map of your own making.";

		variants = AddScreen<VariantsSetupController> ("Variants");
		variants.wormholesPopupContent = PopupContent ("Wormholes");
		variants.blackholesPopupContent = PopupContent ("Blackholes");
		variants.unexploredSystemsPopupContent = PopupContent ("UnexploredSystems");
		variants.openBordersPopupContent = PopupContent ("OpenBorders");

		players = AddScreen<PlayersSetupController> ("Players");
		players.playerColorHolders = new GameObject[4];
		players.playerInfoHolders = new GameObject[4];
		players.playerNameInputFields = new InputField[4];

		score = AddScreen<ScoreController> ("Score");
		score.dateText = Add<Text> ("Date", score.transform);
		score.mapTypeText = Add<Text> ("Map", score.transform);
		score.variantsText = Add<Text> ("Variants", score.transform);
		score.winnerText = Add<Text> ("Winner", score.transform);
		score.winningScoreText = Add<Text> ("WinningScore", score.transform);
		score.raceImage = Add<Image> ("WinnerRace", score.transform);
		score.raceSprites = raceSprites;
		score.playerNameHeaders = new Text[4];
		score.playerScoreHolders = new GameObject[4];
		score.playerScores = new GameObject[4];
		score.playerTotalScoresTexts = new Text[4];
		score.playerTotalDrawers = new GameObject[4];

		for (int i = 0; i < 4; i++) {
			string player = "Player" + (i + 1);
			Image color = Add<Image> (player + "Color", players.transform);
			color.sprite = new Sprite (player + "Color");
			players.playerColorHolders [i] = color.gameObject;
			players.playerInfoHolders [i] = Add (player + "Info", players.transform);
			players.playerNameInputFields [i] = AddField (player + "Name", players.playerInfoHolders [i].transform);

			GameObject holder = Add (player, score.transform);
			score.playerScoreHolders [i] = holder;
			score.playerNameHeaders [i] = Add<Text> (player + "Header", holder.transform);
			score.playerScores [i] = Add (player + "Scores", holder.transform);
			foreach (string row in new[] { "Planets", "Nebulae", "TradeStations", "Bonus" }) {
				scoreFields.Add (AddField (player + row, score.playerScores [i].transform));
			}
			score.playerTotalScoresTexts [i] = Add<Text> (player + "Total", holder.transform);
			Image drawer = Add<Image> (player + "TotalDrawer", holder.transform);
			drawer.sprite = new Sprite ("TotalDrawer");
			score.playerTotalDrawers [i] = drawer.gameObject;
			score.playerTotalDrawers [i].SetActive (false);
		}
		score.cancelButton = AddButton ("Cancel", score.transform);
		score.completeButton = AddButton ("Complete", score.transform);
		score.backButton = AddButton ("Back", score.transform);

		history = AddScreen<HistoryController> ("History");
		history.navigationController = navigation;
		history.contentPanel = (RectTransform) Add ("HistoryContent", history.transform).transform;
		HistoryRow historyRow = Add<HistoryRow> ("HistoryRow", null);
		historyRow.gameNumberText = Add<Text> ("GameNumber", historyRow.transform);
		historyRow.mapTypeText = Add<Text> ("Map", historyRow.transform);
		historyRow.dateText = Add<Text> ("Date", historyRow.transform);
		historyRow.winnerText = Add<Text> ("Winner", historyRow.transform);
		historyRow.winningScoreText = Add<Text> ("WinningScore", historyRow.transform);
		historyRow.winningRaceImage = Add<Image> ("WinnerRace", historyRow.transform);
		historyRow.raceSprites = raceSprites;
		history.rowPrefab = (RectTransform) historyRow.transform;

		rules = AddScreen<RulesController> ("Rules");
		rules.scrollRect = (RectTransform) Add ("RulesScroll", rules.transform).transform;
		rules.rulesImg = Add<Image> ("RulesPage", rules.scrollRect);
		rules.ruleSprites = Sprites ("RulesIntroduction", "RulesComponents", "RulesSetup", "RulesGameplay", "RulesGameEnd", "RulesVariants");

		popup = Add<PopupController> ("Popup", root.transform);
		popup.contentHolder = (RectTransform) Add ("PopupContent", popup.transform).transform;
		popup.gameObject.SetActive (false);
		variants.popupController = popup;

		toast = Add<ToastController> ("Toast", root.transform);
		toast.gameObject.AddComponent<Image> ().sprite = new Sprite ("ToastBackground");
		toast.content = Add<Text> ("ToastText", toast.transform);
		toast.gameObject.SetActive (false);
		players.toastController = toast;
		score.toastController = toast;

		navigation.mainMenuObjects = mainMenu;
		navigation.mapSetupObjects = mapSetup;
		navigation.variantsSetupObjects = variants;
		navigation.playersSetupObjects = players;
		navigation.scoreObjects = score;
		navigation.historyObjects = history;
		navigation.rulesObjects = rules;

		root.SetActive (true);
	}

	/* Puts text in the named field and ends the edit, which the score fields report to the
	 * score screen. */
	public void Type (string fieldName, string text) {
		InputField field = fields [fieldName];
		field.text = text;
		if (scoreFields.Contains (field)) {
			score.OnScoreEditEnd (field.text);
		}
	}

	private static GameObject Add (string name, Transform parent) {
		var gameObject = new GameObject (name);
		gameObject.transform.SetParent (parent);
		return gameObject;
	}

	private static T Add<T> (string name, Transform parent) where T : Component, new() {
		return Add (name, parent).AddComponent<T> ();
	}

	private T AddScreen<T> (string name) where T : IScreen, new() {
		T screen = Add<T> (name, root.transform);
		screen.gameObject.SetActive (false);
		return screen;
	}

	private InputField AddField (string name, Transform parent) {
		fields [name] = Add<InputField> (name, parent);
		return fields [name];
	}

	private static GameObject AddButton (string label, Transform parent) {
		Button button = Add<Button> (label + "Button", parent);
		Add<Text> (label + "ButtonText", button.transform).text = label;
		return button.gameObject;
	}

	/* A placeholder prefab for a variant's rules, outside the scene. */
	private static RectTransform PopupContent (string variant) {
		GameObject content = Add (variant + "Rules", null);
		Add<Text> (variant + "RulesText", content.transform).text = variant + " rules (placeholder)";
		return (RectTransform) content.transform;
	}

	private static Sprite[] Sprites (params string[] names) {
		return System.Array.ConvertAll (names, name => new Sprite (name));
	}
}
