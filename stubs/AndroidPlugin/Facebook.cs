// Stand-in for the Android plugin's Facebook client (SPFacebook): no Facebook service; Init answers
// at once, Login on the next frame, and a post is printed.
using System;
using UnityEngine;

public class SPFacebook : Singleton<SPFacebook>
{
	public bool IsLoggedIn { get; private set; }

	public void Init()
	{
		dispatch("facebook_inited");
	}

	public void Login(string scopes)
	{
		PlayerLoop.nextFrame(() =>
		{
			IsLoggedIn = true;
			dispatch("authentication_succeeded");
		});
	}

	public void Logout()
	{
		IsLoggedIn = false;
	}

	public void Post(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string actionName, string actionLink, string reference)
	{
		Console.WriteLine("[Facebook] posted: " + link + " | " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + picture);
	}
}
