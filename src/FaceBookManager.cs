/*
 * Connects a Facebook plugin singleton to a status label. Listeners for init, authentication and
 * user-data events are added before Init is called, and each handler writes its outcome to
 * statutLbl. IsAuthenticated is set by OnAuth, which runs on the auth-succeeded event or from
 * OnInit when a session already exists, and loginEvent reads it to choose between logging in and
 * logging out.
 */
using UnityEngine;
using System;

public class FaceBookManager : MonoBehaviour
{
    public Board board;
    public Score score;
    public UILabel statutLbl;

    private bool IsAuthenticated = false;
	
	// Use this for initialization
    void Awake()
    {
        // Listeners are attached before Init so that the init and auth events have handlers when
        // they are raised.
        Singleton<SPFacebook>.instance.addEventListener("facebook_inited", OnInit);
        Singleton<SPFacebook>.instance.addEventListener("authentication_succeeded", OnAuth);
        Singleton<SPFacebook>.instance.addEventListener("user_data_loaded", OnUserDataLoaded);
        Singleton<SPFacebook>.instance.addEventListener("user_data_failed_to_load", OnUserDataLoadFailed);
			
        Singleton<SPFacebook>.instance.Init();
    }

    void OnInit()
    {
        if (Singleton<SPFacebook>.instance.IsLoggedIn)
        {
            OnAuth();
        }
        else
        {
            statutLbl.text = "user Login -> fail";
        }
    }

    void OnAuth()
    {
        IsAuthenticated = true;
        statutLbl.text = "user Login -> true";
    }

    void OnUserDataLoaded()
    {
        statutLbl.text = "User data loaded";
    }
    
    void OnUserDataLoadFailed()
    {
        statutLbl.text = "User data fail";
    }
	
	public void postScoreEvent() {
		doPostScore();
	}
	
	
   private void doPostScore() {
        // Posts fixed strings, with empty strings in the remaining slots. The label below changes
        // as soon as this call returns, not when the post completes.
        Singleton<SPFacebook>.instance.Post(
         String.Empty,
         "https://example.com/myapp/?storyID=thelarch",
         "The Larch",
         "I thought up a witty tagline about larches",
         "There are a lot of larch trees around here, aren't there?",
         "https://example.com/myapp/assets/1/larch.jpg",
         String.Empty,
         String.Empty,
         String.Empty
         );
		statutLbl.text = "Positng..";
    }
	
	public void loginEvent() {
		// This works as a toggle: a press while authenticated logs out and clears the flag instead
		// of logging in.
		if(!IsAuthenticated) {
			Singleton<SPFacebook>.instance.Login("email,publish_actions");
			statutLbl.text = "Log in...";
		} else {
			LogOut();
			statutLbl.text = "Logged out";
		}
	}
	
	private void LogOut()
    {
        IsAuthenticated = false;
        Singleton<SPFacebook>.instance.Logout();
    }
}
