/*
 * Keeps the list of chosen game variants as their toggles change and passes it to GameLogManager
 * on Next. Each rules button opens that variant's explanation in the shared popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class VariantsSetupController : IScreen {

	public PopupController popupController;
	public RectTransform wormholesPopupContent;
	public RectTransform blackholesPopupContent;
	public RectTransform unexploredSystemsPopupContent;
	public RectTransform openBordersPopupContent;

	/// <summary>
	/// The list is never cleared on Back or prepare, so choices survive leaving and returning to
	/// this screen. Entries keep the order they were turned on in, which ScoreController displays
	/// as given.
	/// </summary>
	private IList<VariantType> selectedVariants = new List<VariantType> ();

	public override bool OnNext () {
		GameLogManager.SetVariants (selectedVariants);
		return true;
	}

	public void OnWormholesToggled (bool isOn) {
		OnVariantToggled (VariantType.Wormholes);
	}

	public void OnBlackholesToggled (bool isOn) {
		OnVariantToggled (VariantType.Blackholes);
	}

	public void OnUnexploredSystemsToggled (bool isOn) {
		OnVariantToggled (VariantType.UnexploredSystems);
	}

	public void OnOpenBordersToggled (bool isOn) {
		OnVariantToggled (VariantType.OpenBorders);
	}

	public void OnWormholesRulesClicked () {
		popupController.Show (wormholesPopupContent);
	}

	public void OnBlackholesRulesClicked () {
		popupController.Show (blackholesPopupContent);
	}

	public void OnUnexploredSystemsRulesClicked () {
		popupController.Show (unexploredSystemsPopupContent);
	}

	public void OnOpenBordersRulesClicked () {
		popupController.Show (openBordersPopupContent);
	}

	/// <summary>
	/// The toggle's isOn value is ignored: each event flips membership, so the list matches the
	/// toggles only while every event reflects a real change.
	/// </summary>
	private void OnVariantToggled (VariantType variant) {
		if (selectedVariants.Contains(variant)) {
			selectedVariants.Remove(variant);
		} else {
			selectedVariants.Add(variant);
		}
	}
}
