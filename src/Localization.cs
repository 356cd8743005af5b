/*
 * Loads one text resource per language as an array of lines and serves entries by 1-based line
 * number through static helpers. The first instance survives scene loads and loads the file in
 * Awake. Any later duplicate destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class Localization :  MonoBehaviour
{
	public static Localization use;
	public string folder = "Language";
	int size = 500;
	string currentLanguage;
	public string saveName;
	string[] text;
	TextAsset currentFile;
	
	public void Awake ()
	{
		if(use == null)
		{
			DontDestroyOnLoad(gameObject);
			use = this;
			ResetPath();
			currentLanguage = use.text[0];
		}
		else
			Destroy(gameObject);
	}
	
	public static string GetText(int v)
	{
		// Number 1 maps to the first line. Zero or out-of-range numbers give an empty string,
		// which is why event fields treat 0 as "keep the inline text".
		return (v > 0 && v <= use.text.Length)? use.text[v - 1] : string.Empty;
	}
	public static string[] GetArray(int v, string s)
	{
		// Splits one 1-based line on the first character of s only.
		return use.text[v - 1].Split(s[0]);
	}
	public void ResetPath()
	{
		// A saved "lang" preference wins; otherwise the system language picks the file name.
		saveName = PlayerPrefs.GetString("lang");
		if(saveName == string.Empty)
			if(Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
				saveName = "Русский";
			else if(Application.systemLanguage == SystemLanguage.Japanese)
				saveName = "Japanese";
			else if(Application.systemLanguage == SystemLanguage.German)
				saveName = "German";
			else
				saveName = "English";
		currentFile = (TextAsset)Resources.Load(folder + "/" + saveName);
		text = currentFile.text.Split('\n');
	}
}
