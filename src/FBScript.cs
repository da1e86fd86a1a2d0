/*
 * Sets up the Facebook SDK on Awake, pausing game time while the SDK's overlay hides the game, and
 * exposes public calls to log in, share a link or post a feed story. If the SDK is already up,
 * Awake only records an app activation. Login and both shares report to HandleResult, which only
 * logs, so nothing chains: FBSharingLink logs in instead of sharing when no user is signed in, and
 * the share must be requested again.
 */
using UnityEngine;
using Facebook.Unity;
using System;
using System.Collections.Generic;

public class FBScript : MonoBehaviour {
	/// <summary>
	/// shareLink and shareImage go straight to new Uri in FBShareLink, so both must be absolute
	/// URIs.
	/// </summary>
	private string shareLink = "https://game-studio.example/page";
	private string shareTitle = "COMA - The Dream Begins";
	private string shareDescription = "A 2d special platform game, where the player has to move between ECG pulses for going to the end of way for discovering a real history about him.";
	private string shareImage = "https://files.example/logoComaFacebook.png";

	/// <summary>
	/// feedTo and feedMediaSource reach FeedShare as empty strings unchanged, while feedLink and
	/// feedImage are turned into a null Uri when empty.
	/// </summary>
	private string feedTo = string.Empty;
	private string feedLink = "https://game-studio.example/page";
	private string feedTitle = "COMA - The Dream Begins";
	private string feedCaption = "TelsaNia";
	private string feedDescription ="A 2d special platform game, where the player has to move between ECG pulses for going to the end of way for discovering a real history about him.";
	private string feedImage = "https://files.example/logoComaFacebook.png";
	private string feedMediaSource = string.Empty;

	void Awake(){
		if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(SetInit, OnHideUnity);
		} else {
			// Already initialized, signal an app activation App Event
			FB.ActivateApp();
		}
	}

	// Use this for initialization
	void Start () {


	}

	private void SetInit(){
		if (FB.IsInitialized) {
			FB.ActivateApp ();
			if (FB.IsLoggedIn) {
				Debug.Log ("FB is logged in");
			} else {
				Debug.Log ("FB is not logged in");
			}
		} else {

			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}

	private void OnHideUnity(bool isGameShown){
		if (!isGameShown) {
			// Time is set to exactly 0 or 1, so any other time scale in use before the overlay
			// appeared is not restored.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	public void FBLogin(){
		if (FB.IsLoggedIn) {
			Debug.Log ("Already logged in");
		} else {
			var perms = new List<string>(){"public_profile", "email", "user_friends"};
			FB.LogInWithReadPermissions(perms, HandleResult);
		}
	}
	
	public void FBSharingLink(){
		if (FB.IsLoggedIn) {
			FBShareLink ();
			Debug.Log ("FB is logged in");
		} else {
			FBLogin();
			Debug.Log ("FB is not logged in");
		}
	}

	public void FBFeedingShare(){
		FB.FeedShare(
			toId: feedTo,
			link: string.IsNullOrEmpty(feedLink) ? null : new Uri(feedLink),
			linkName: feedTitle,
			linkCaption: feedCaption,
			linkDescription: feedDescription,
			picture: string.IsNullOrEmpty(feedImage) ? null : new Uri (feedImage),
			mediaSource: feedMediaSource,
			callback: HandleResult);
	}

	private void FBShareLink(){
		FB.ShareLink(
			new Uri(shareLink),
			shareTitle,
			shareDescription,
			new Uri(shareImage),
			callback: HandleResult);
	}

	void HandleResult(IResult result) {
		if (result == null) {
			Debug.Log ("Null Response\n");
			return;
		}
		// Error is tested before Cancelled, so a cancelled result that also carries an error is
		// logged as an error.
		if (!string.IsNullOrEmpty (result.Error)) {
			Debug.Log ("Error - Check log for details Error Response:\n" +result.Error);
		} else if (result.Cancelled) {
			Debug.Log ("Cancelled - Check log for details Cancelled Response:\n" + result.RawResult);
		} else if (!string.IsNullOrEmpty (result.RawResult)) {
			Debug.Log ("Success - Check log for details Success Response:\n" + result.RawResult);
		} else {
			Debug.Log ("Empty Response\n");
		}
	}
}
