using UnityEngine;
using System.Collections;

public class PopUpExample : MonoBehaviour {

	/* Exaple Howto
	 * You can copy this file and use it at your init script
	 * Just do not forget to setup appleid variable
	 * And apk url variable
	 */

	public string appleId = string.Empty;
	public string apdroidAppUrl = "market://details?id=com.google.earth";

	/// <summary>
	/// "Later" reads 0 when never stored, so the first launch sets it to 1 after 0.1 seconds and
	/// each later launch adds one.
	/// </summary>
	void Start () {
		// make sure we ask user several times
		// if they press "later" button~
		if(PlayerPrefs.GetInt("Later") != 0) {
			PlayerPrefs.SetInt("Later", PlayerPrefs.GetInt("Later") + 1);
		} else {
			StartCoroutine (Wait ());
		}
	}

	public void NativeRateUsPopUp(string RateUsTitle, string RateUsDetail) {

		// make sure we ask user several times
		// if they press "later" button~
		if (PlayerPrefs.GetInt ("Later") % 5 == 0) {

			// Decline is reset here, so only Rated can stop the prompt.
			PlayerPrefs.SetInt ("Decline", 0);

			// chek if user selected Decline or Yes options
			if (PlayerPrefs.GetInt ("Decline") == 0 && PlayerPrefs.GetInt ("Rated") == 0) {
				MobileNativeRateUs _rateUsObj = new MobileNativeRateUs (RateUsTitle, RateUsDetail);
				_rateUsObj.SetAppleId (appleId);
				_rateUsObj.SetAndroidAppUrl (apdroidAppUrl);
				_rateUsObj.OnComplete += OnRatePopUpClose;
				_rateUsObj.Start ();
			}
		}
	}

	public void NativeDialogPopUp (string nativeDialogTitle, string nativeDialogDetail) {
		MobileNativeDialog dialog = new MobileNativeDialog (nativeDialogTitle, nativeDialogDetail);
		dialog.OnComplete += OnDialogClose;
	}

	public void NativeMessegePopUp (string messegeTitle, string messegeDetail) {
		MobileNativeMessage message = new MobileNativeMessage (messegeTitle, messegeDetail); 
		message.OnComplete += OnMessageClose;
	}

	public void NativePreloaderPopUp (string nativePreloaderTitle, string nativePreloaderDetail) {
		MNP.ShowPreloader (nativePreloaderTitle, nativePreloaderDetail);
		// Invoke finds the method by name, so renaming OnPreloaderTimeOut silently stops the
		// auto-hide.
		Invoke ("OnPreloaderTimeOut", 3f);
	}

	public void NativePreloaderPopUpHide () {
		MNP.HidePreloader ();
	}

	private void OnPreloaderTimeOut() {
		MNP.HidePreloader ();
	}

	private void OnRatePopUpClose(MNDialogResult result) {
		switch(result) {
		case MNDialogResult.RATED:
			Debug.Log ("Rate Option pickied");
			break;
		case MNDialogResult.REMIND:
			Debug.Log ("Remind Option pickied");
			break;
		case MNDialogResult.DECLINED:
			Debug.Log ("Declined Option pickied");
			break;
		}
	}

	private void OnDialogClose(MNDialogResult result) {
		switch(result) {
		case MNDialogResult.YES:
			Application.Quit ();
			Debug.Log ("Yes button pressed");
			break;
		case MNDialogResult.NO:
			Debug.Log ("No button pressed");
			break;
		}
	}

	private void OnMessageClose() {

	}

	IEnumerator Wait() {
		yield return new WaitForSeconds(0.1f);
		PlayerPrefs.SetInt("Later", 1);
	}

}
