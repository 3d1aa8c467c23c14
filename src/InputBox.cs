/*
 * Handles edits to the player-name field. It lowercases the text, shows the placeholder object
 * only when the field is empty, and enables the continue button only at three or more characters.
 * It stores the name in GameManager and in the PlayerPrefs key "m_pname", which RegesterUserScreen
 * reads back.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class InputBox : MonoBehaviour
{
	public GameObject ipText;
	public GameObject dummyObject;
	public GameObject continueButn;
	public GameObject requiredText;
	public Text welcometext;
	public void onClickedInputBox(InputField text)
	{
        Debug.Log("1111111111111111111111111111    "+ text);
		// The name is read from ipText, not from the text argument.
		string nameStr = ipText.GetComponent<InputField>().text;
		nameStr = nameStr.ToLower();
		if (nameStr.Length > 0)
		{
			dummyObject.SetActive(false);
		}
		else
		{
			dummyObject.SetActive(true);
		}

		if (nameStr.Length > 2)
		{
			continueButn.SetActive(true);
			requiredText.SetActive(false);
		}
		else
		{
			continueButn.SetActive(false);
			requiredText.SetActive(true);
		}

		GameManager._obj.m_userName = nameStr;
		PlayerPrefs.SetString("m_pname",nameStr);
		ShowUserName(nameStr);
	}
		
	// On game's menu display user name
	private void ShowUserName(string name )
	{
		if (Application.loadedLevelName == "MenuScene")
		{
			string welcomeStr = FirstCharToUpper(name);
			if (welcomeStr.Length > GameManager._obj.maxNameLength)
			{
				// Cuts over-long names: with maxNameLength 8, "alexander" becomes "Alexander" (9
				// chars), keeps "Alexande" and shows as "Alexande..".
				welcomeStr = welcomeStr.Remove(GameManager._obj.maxNameLength, welcomeStr.Length - GameManager._obj.maxNameLength);
				welcomeStr += "..";
			}
			welcometext.text = "Welcome "+ welcomeStr;
		}
	}
	// Converting firstChar to Captial
	private string FirstCharToUpper(string input)
	{
		return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
	}

}
