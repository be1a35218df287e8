/*
 * Drives the main menu: it opens and closes the settings, about and exit panels, opens store
 * pages, and flips the shared sound setting. On each enable it shows or hides the about button and
 * the rating prompt from LorroFenAdManager switches and a saved FiveStar flag. It also applies
 * GlobalInfo.soundFlag to the audio listener and the sound button sprite, the same way PressSound
 * does after a toggle.
 */
using UnityEngine;
using GameGlobalInfo;
using I2.Loc;

public class MainScript : MonoBehaviour
{
	public GameObject MainWin;
	public GameObject ExitWin;
	public UIButton soundSprite;
	public UIButton PlaySprite;

	public string AppFireWorks;
	public string AppAD;
	public string AppAudio;
	public GameObject SettingPanel;
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened menu.
	/// </summary>
	public static MainScript Instance = null;
	public GameObject _btnAboutUs;
	public GameObject FiveStar;

	public GameObject AboutUsPanel;

	void Awake(){
		Instance = this;
	}

	void OnEnable(){
		CheckToShowAboutUs();
		
		//This condition checks the Sound
		if( GameGlobalInfo.GlobalInfo.soundFlag ){
			AudioListener.volume = 1;
			soundSprite.normalSprite = "sound";
		} else {
			AudioListener.volume = 0;
			soundSprite.normalSprite = "sound off";
		}
	}


	public void FinshFiveStar(){
		Debug.Log("好评完毕");
		FiveStar.gameObject.SetActive(false);
		// Storing 1 keeps CheckToShowAboutUs from showing the prompt again, since a missing key
		// reads as 0.
		PlayerPrefs.SetInt("FiveStar",1);
		PlayerPrefs.Save();
	}

	private void CheckToShowAboutUs(){
		if(LorroFenAdManager.Instance.CanShowSwich("kefu")){
			_btnAboutUs.gameObject.SetActive(true);
		}
		else{
			_btnAboutUs.gameObject.SetActive(false);
		}

		// The prompt needs both the showMarket switch and an unset FiveStar flag.
		if(LorroFenAdManager.Instance.CanShowSwich("showMarket") && PlayerPrefs.GetInt("FiveStar",0) == 0){
			FiveStar.gameObject.SetActive(true);
		}
		else{
			FiveStar.gameObject.SetActive(false);
		}
	}

	void Update()
	{
	
	}
	
	public void OpenSettingPanel()
	{
		SettingPanel.SetActive(true);
	}

	public void CloseSettingPanel()
	{
		SettingPanel.SetActive(false);
	}
	
	public void OpenAboutUsPanel()
	{
		AboutUsPanel.SetActive(true);
	}

	public void CloseAboutUsPanel()
	{
		AboutUsPanel.SetActive(false);
	}

	public void LoadSelectLevel(){
		Application.LoadLevel("SelectLevel");
	}
	
	public void ShowExitWin()
	{
		MainWin.SetActive(false);
		ExitWin.SetActive(true);
	}
	
	public void PressYes()
	{
		Application.Quit();
	}
	
	public void PressNo()
	{
		MainWin.SetActive(true);
		ExitWin.SetActive(false);
	}
	
	
	public void PressMore()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	
	public void PressRate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.shark.deadly.marine.simulation");
	}
	
	public void PressSound()
	{
		// soundFlag is static, so the new value also applies when the GamePlay scene starts.
		GameGlobalInfo.GlobalInfo.soundFlag = ! GameGlobalInfo.GlobalInfo.soundFlag;
		
		if( GameGlobalInfo.GlobalInfo.soundFlag )
		{
			AudioListener.volume = 1;
			soundSprite.normalSprite = "sound";
		}
		else
		{
			AudioListener.volume = 0;
			soundSprite.normalSprite = "sound off";
		}
	}
}
