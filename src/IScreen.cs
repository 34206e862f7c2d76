using UnityEngine;

/* A simple abstract class for the different screens the user may navigate through
 * in the scorepad app.
 */
public abstract class IScreen : MonoBehaviour {

	/* Called when the controller is about to be shown. This should be used
	 * to set up any state in the UI for display.
	 */
	public virtual void OnPrepare () {
		
	}

	/* Called when the Next or Forward button is clicked.
	 * Returns true if the UI is valid, and false if it should not continue.
	 */
	public abstract bool OnNext ();

	/* Called when the Back button is clicked. */
	public virtual void OnBack () {
		
	}
}
