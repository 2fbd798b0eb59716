/*
 * Sets up a top banner ad on Start. It builds the ad unit id from a fixed prefix plus a value
 * computed in initkey, configures targeting on the shared AdMob controller, and then creates the
 * banner that showBanner later shows or hides.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour {
	GoogleMobileAdBanner _banner;
	public UILabel debugLbl;

	string banner_id1 = "ca-app-pub-";
	string banner_id2 = string.Empty;
	
	
	//Show or hide the banner
	public void showBanner(bool enable){
		if(enable)
			_banner.Show();
		else
			_banner.Hide();
	}

	void initkey() {
		string par = Localization.Get("panda") + "KEY_PLACEHOLDER" + 8 + "z";
		banner_id2 = Panda.get("UmwmrEUPLP5ITw5AO8bmxj8M+AJb9X8pwtnGq9bZH2s=", par);
	}
	
	// Use this for initialization
	void Start () {

		// initkey must run before Init, because banner_id2 stays empty until then.
		initkey();

		Debug.Log ("ads manager");
		Singleton<AndroidAdMobController>.instance.Init (banner_id1 + banner_id2);
		Singleton<AndroidAdMobController>.instance.SetGender(GoogleGenger.Male); 
		Singleton<AndroidAdMobController>.instance.AddKeyword("game"); 
		Singleton<AndroidAdMobController>.instance.AddKeyword("chess"); 
		Singleton<AndroidAdMobController>.instance.AddKeyword("puzzle"); 
		Singleton<AndroidAdMobController>.instance.SetBirthday(1999,AndroidMonth.JANUARY,1);
		Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(true);
		
		createBanner ();
		
		// ShowOnLoad is turned off so the banner stays hidden until showBanner(true) is called.
		_banner.ShowOnLoad = false;
	}
	
	// create a banner on the top
	void createBanner(){
		this._banner = Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
	}

	// Update is called once per frame
	void Update () {
	}
}
