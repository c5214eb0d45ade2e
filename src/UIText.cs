/*
 * Fills a UI Text from the language manager's string for the configured key and switches font and
 * size depending on the current language. The font assigned in the editor is captured in Awake.
 * SetText reapplies everything each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIText : MonoBehaviour
{

	[SerializeField]
	private string key;
	private Font fontdefault;
	public int size = 0;
	public bool changesize = false;
	public Font font = null;

	private void Awake()
	{
		this.fontdefault = base.gameObject.GetComponent<Text>().font;
	}

	private void OnEnable()
	{
		this.SetText();
	}

	/// <summary>
	/// Simplified Chinese uses the assigned font and size; other languages restore the captured
	/// default font and, if changesize is set, use size minus 3, so size 24 becomes 21.
	/// </summary>
	public void SetText()
	{
		if (MonoSingleton<LanguageMgr>.Instance().language == SystemLanguage.ChineseSimplified)
		{
			base.gameObject.GetComponent<Text>().font = this.font;
			base.gameObject.GetComponent<Text>().fontSize = this.size;
		}
		else
		{
			base.gameObject.GetComponent<Text>().font = this.fontdefault;
			if (this.changesize)
			{
				base.gameObject.GetComponent<Text>().fontSize = this.size - 3;
			}
		}
		if (!string.IsNullOrEmpty(this.key))
		{
			string text = MonoSingleton<LanguageMgr>.Instance().GetText(this.key);
			text = UIText.ReplaceChar(text, '@', '\n');
			// An empty lookup result leaves the existing text untouched.
			if (!string.IsNullOrEmpty(text))
			{
				base.gameObject.GetComponent<Text>().text = text;
			}
		}
	}

	/// <summary>
	/// Builds the result one character at a time, swapping each chr1 for chr2; "a@b" becomes "a",
	/// newline, "b".
	/// </summary>
	private static string ReplaceChar(string str, char chr1, char chr2)
	{
		string result = string.Empty;
		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] != chr1)
			{
				result += str[i];
			}
			else
			{
				result += chr2;
			}
		}
		return result;
	}

}
