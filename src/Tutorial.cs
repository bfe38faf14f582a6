/*
 * Shows a five-page tutorial whose page image is picked by language, with one text object per
 * page. OnEnable returns to page 1, and each NExt call advances a page until the fifth call closes
 * the popup.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	[SerializeField]
	private UITexture tutoTexture;

	[SerializeField]
	private Texture[] kr_Texutre;

	[SerializeField]
	private Texture[] cn_Texutre;

	[SerializeField]
	private Texture[] en_Texutre;

	private int cnt = 1;

	private string language = "KR";

	private bool init;

	[SerializeField]
	private GameObject[] language_txt;

	/// <summary>
	/// Images are indexed from zero while cnt counts from 1; a language other than EN, CN or KR
	/// falls back to the KR set.
	/// </summary>
	private Texture GetTextureTuto
	{
		get
		{
			string text = this.language;
			if (text != null)
			{
				if (text == "EN")
				{
					return this.en_Texutre[this.cnt - 1];
				}
				if (text == "CN")
				{
					return this.cn_Texutre[this.cnt - 1];
				}
				if (text == "KR")
				{
					return this.kr_Texutre[this.cnt - 1];
				}
			}
			return this.kr_Texutre[this.cnt - 1];
		}
	}

	private void OnEnable()
	{
		this.cnt = 1;
		this.language = CsvData.GetInstance().GetLanguage();
		this.LanguageText();
		this.tutoTexture.mainTexture = this.GetTextureTuto;
	}

	private void LanguageText()
	{
		// Only the text object for the current page stays active.
		int num = this.cnt - 1;
		for (int i = 0; i < this.language_txt.Length; i++)
		{
			if (i == num)
			{
				this.language_txt[i].gameObject.SetActive(true);
			}
			else
			{
				this.language_txt[i].gameObject.SetActive(false);
			}
		}
	}

	public void NExt()
	{
		this.cnt++;
		this.LanguageText();
		if (this.cnt >= 6)
		{
			// This call runs only on the first completion in this component's lifetime.
			if (!this.init)
			{
				GameManager.gm.NaverCafeSdkHome();
			}
			this.init = true;
			GameManager.gm.POPUP_CLOSE(base.gameObject, 0);
		}
		else
		{
			this.tutoTexture.mainTexture = this.GetTextureTuto;
		}
	}
}
