/*
 * Rules screen that shows one page image at a time. ruleSprites holds six pages in button order,
 * from the introduction at 0 to the variants at 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class RulesController : IScreen {

	public Image rulesImg;
	public RectTransform scrollRect;

	public Sprite[] ruleSprites;

	public void OnIntroductionClicked () {
		SetRuleImage (ruleSprites [0]);
	}

	public void OnComponentsClicked () {
		SetRuleImage (ruleSprites [1]);
	}

	public void OnSetupClicked () {
		SetRuleImage (ruleSprites [2]);
	}

	public void OnGameplayClicked () {
		SetRuleImage (ruleSprites [3]);
	}

	public void OnGameEndClicked () {
		SetRuleImage (ruleSprites [4]);
	}

	public void OnVariantsClicked () {
		SetRuleImage (ruleSprites [5]);
	}

	public override void OnPrepare () {
		rulesImg.sprite = ruleSprites [0];
	}

	public override bool OnNext () {
		return true;
	}

	private void SetRuleImage(Sprite sprite) {
		// The scroll content's world y is set to 0 before the page changes. OnPrepare swaps
		// straight to page 0 without this step.
		scrollRect.position = new Vector3 (scrollRect.position.x, 0f, scrollRect.position.z);
		rulesImg.sprite = sprite;
	}
}
