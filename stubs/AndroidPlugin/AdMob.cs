// Stand-in for the Android plugin's AdMob controller and banner (AndroidAdMobController,
// GoogleMobileAdBanner): no ad service; the ad settings go nowhere, and a banner only knows whether
// it is shown.
using UnityEngine;

public enum AndroidMonth { JANUARY }

public class GoogleMobileAdBanner
{
	public bool ShowOnLoad = true;

	public bool IsVisible { get; private set; }

	public void Show()
	{
		IsVisible = true;
	}

	public void Hide()
	{
		IsVisible = false;
	}
}

public class AndroidAdMobController : Singleton<AndroidAdMobController>
{
	/// <summary>
	/// The banner made last, or null before any.
	/// </summary>
	public GoogleMobileAdBanner banner { get; private set; }

	public void Init(string adUnitId)
	{
	}

	public void SetGender(GoogleGenger gender)
	{
	}

	public void AddKeyword(string keyword)
	{
	}

	public void SetBirthday(int year, AndroidMonth month, int day)
	{
	}

	public void TagForChildDirectedTreatment(bool tag)
	{
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		banner = new GoogleMobileAdBanner();
		return banner;
	}
}
