/*
 * Shows a privacy policy panel whose text comes from an XML TextAsset named privacy_policy in
 * Resources. Start hides the panel, sets the title and starts LoadPrivacy, which waits for the
 * asynchronous load and then fills the Text fields from string elements chosen by their name
 * attribute. EnablePanel and DisablePanel switch the panel's visibility and input through its
 * CanvasGroup and flip menuClickable on the camera's MenuScript the other way, so only one of the
 * two takes clicks.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;


public class PrivacyPolicyLoader : MonoBehaviour
{
	public static PrivacyPolicyLoader instance;

	public CanvasGroup privacyPanel;
	public Text privacyPolicyTitleText,privacyPolicyText,privacyPolicyLink,privacyPolicyEmail;
	public GameObject contentHolder;

	/// <summary>
	/// Body text is built by appending, so name_of_account and privacy_policy_body_text appear in
	/// the order they occur in the XML.
	/// </summary>
	string textPrivacyPolicy = string.Empty;
	string linkPrivacyPolicy = string.Empty;
	string emailPrivacyPolicy = string.Empty;

	void Awake()
	{
		if(instance != null)
		{
			Destroy(this.gameObject);
		}

		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		DisablePanel ();
		privacyPolicyTitleText.text = "Privacy Policy Geography Quiz";
		StartCoroutine (LoadPrivacy ());
	}

	IEnumerator LoadPrivacy()
	{
		ResourceRequest request = Resources.LoadAsync<TextAsset> ("privacy_policy");

		// Polls once per frame until the asynchronous load has finished.
		while (!request.isDone)
		{
			yield return null;
		}

		TextAsset asset = request.asset as TextAsset;

		XElement root = XElement.Parse(asset.ToString());

		XElement resources = root.Element("resources");
		// Only string elements that are direct children of the root are read.
		IEnumerable<XElement> strings = root.Elements("string");
		foreach( var item in strings )
		{
			if( item.Attribute("name").Value == "privacy_policy_link_text" )
			{
				// The link is the text of the element's a child, not the whole element's text.
				linkPrivacyPolicy = item.Element("a").Value;
			}

			if( item.Attribute("name").Value == "name_of_account" )
			{
				textPrivacyPolicy += item.Value;
			}

			if( item.Attribute("name").Value == "privacy_policy_body_text" )
			{
				textPrivacyPolicy += item.Value;
			}

			if( item.Attribute("name").Value == "email" )
			{
				emailPrivacyPolicy += item.Value;
			}
		}

		privacyPolicyLink.text = linkPrivacyPolicy;
		privacyPolicyText.text = textPrivacyPolicy;
		// Rich text lets markup tags inside the body render as formatting.
		privacyPolicyText.supportRichText = true;
		privacyPolicyEmail.text = emailPrivacyPolicy;
		// Switches contentHolder off and on across three frames, one yield each, and leaves it
		// active.
		contentHolder.SetActive (false);
		yield return null;

		contentHolder.SetActive (true);
		yield return null;
		contentHolder.SetActive (false);
		yield return null;
		contentHolder.SetActive (true);
	}

	public void DisablePanel()
	{
		// Alpha 0 hides the panel and blocksRaycasts false lets clicks pass through to the menu
		// behind it.
		privacyPanel.alpha = 0;
		privacyPanel.blocksRaycasts = false;
		privacyPanel.interactable = false;

		GameObject.Find ("Main Camera").GetComponent<MenuScript> ().menuClickable = true;
	}

	public void EnablePanel()
	{
		Debug.Log ("sad");
		privacyPanel.alpha = 1;
		privacyPanel.blocksRaycasts = true;
		privacyPanel.interactable = true;

		GameObject.Find ("Main Camera").GetComponent<MenuScript> ().menuClickable = false;
	}

	public void GoToSitePrivacyPolicy()
	{
		// Opens an empty link if LoadPrivacy has not finished yet.
		Application.OpenURL (linkPrivacyPolicy);
	}
}
