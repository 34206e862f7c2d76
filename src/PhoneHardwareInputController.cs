using UnityEngine;

public class PhoneHardwareInputController : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// detects device back button pressed 
		if (Input.GetKeyDown (KeyCode.Escape)) {          
			// KeyCode.Escape is the device back button, so pressing it on any screen quits the
			// whole app rather than going back a screen.
			Application.Quit ();
		}
	}
}
