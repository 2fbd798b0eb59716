// Stand-in for the Android plugin's AdMob controller and banner (AndroidAdMobController,
// GoogleMobileAdBanner): no ad service; it keeps what it is given, and a banner only knows whether
// it is shown.
using System.Collections.Generic;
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
	private readonly List<string> _keywords = new List<string>();
	private string _unitId;
	private GoogleGenger _gender;
	private string _birthday;
	private bool _childDirected;

	/// <summary>
	/// The banner made last, or null before any.
	/// </summary>
	public GoogleMobileAdBanner banner { get; private set; }

	public void Init(string adUnitId)
	{
		_unitId = adUnitId;
	}

	public void SetGender(GoogleGenger gender)
	{
		_gender = gender;
	}

	public void AddKeyword(string keyword)
	{
		_keywords.Add(keyword);
	}

	public void SetBirthday(int year, AndroidMonth month, int day)
	{
		_birthday = year + "-" + ((int)month + 1) + "-" + day;
	}

	public void TagForChildDirectedTreatment(bool tag)
	{
		_childDirected = tag;
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		banner = new GoogleMobileAdBanner();
		return banner;
	}
}
