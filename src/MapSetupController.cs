/*
 * Lets the user pick a map layout and a player count of two to four, and refreshes the preview
 * image, title and description after each change. OnNext hands both choices to GameLogManager when
 * the user moves on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSetupController : IScreen {

	public Image mapImage;
	public Text mapTitle;
	public Text mapDescription;

	public Sprite[] regularGalaxySprites;
	public Sprite[] separateGalaxySprites;
	public Sprite customGalaxySprite;
	public string regularGalaxyTitle;
	public string regularGalaxyDescription;
	public string separateGalaxiesTitle;
	public string separateGalaxiesDescription;
	public string customGalaxyTitle;
	public string customGalaxyDescription;

	private MapType[] allMaps;
	private MapType mapType;
	private int numberOfPlayers = 2;

	private void Awake () {
		allMaps = (MapType[]) System.Enum.GetValues (typeof(MapType));

		SetupUI ();
	}

	public override bool OnNext () {
		GameLogManager.SetMapAndNumberOfPlayers (mapType, numberOfPlayers);
		return true;
	}

	public void OnNextMapClicked () {
		// Cycling treats each enum value's integer as its position in allMaps, so the values must
		// run 0, 1, 2 in declaration order. Stepping forward from the last map wraps to the first,
		// and stepping back from the first wraps to the last.
		int index = (int) mapType + 1;
		if (index == allMaps.Length) {
			index = 0;
		}
		mapType = allMaps [index];
		SetupUI ();
	}

	public void OnPreviousMapClicked () {
		int index = (int) mapType - 1;
		if (index < 0) {
			index = allMaps.Length - 1;
		}
		mapType = allMaps [index];
		SetupUI ();
	}

	public void OnTwoPlayersToggled (bool isOn) {
		OnNumberOfPlayersToggled(isOn, 2);
	}

	public void OnThreePlayersToggled (bool isOn) {
		OnNumberOfPlayersToggled(isOn, 3);
	}

	public void OnFourPlayersToggled (bool isOn) {
		OnNumberOfPlayersToggled(isOn, 4);
	}

	/// <summary>
	/// Only a toggle turning on changes the count. When switching from three to four, three reports
	/// off and four reports on, so the count ends at four whatever order the events arrive in.
	/// </summary>
	private void OnNumberOfPlayersToggled (bool isOn, int selectedNumberOfPlayers) {
		if (isOn) {
			numberOfPlayers = selectedNumberOfPlayers;
		}
		SetupUI ();
	}

	private void SetupUI() {
		switch (mapType) {
			case MapType.RegularGalaxy:
				// The sprite arrays are indexed by player count minus two: two players use entry 0
				// and four players use entry 2.
				mapImage.sprite = regularGalaxySprites [numberOfPlayers - 2];
				mapTitle.text = regularGalaxyTitle;
				mapDescription.text = regularGalaxyDescription;
				break;
			case MapType.SeparateGalaxies:
				mapImage.sprite = separateGalaxySprites [numberOfPlayers - 2];
				mapTitle.text = separateGalaxiesTitle;
				mapDescription.text = separateGalaxiesDescription;
				break;
			case MapType.Custom:
				mapImage.sprite = customGalaxySprite;
				mapTitle.text = customGalaxyTitle;
				mapDescription.text = customGalaxyDescription;
				break;
		}
	}
}
