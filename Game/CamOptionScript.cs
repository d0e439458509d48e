/*
 * Runs the options panel, which switches between a settings view and a staff list under one shared
 * title sprite. Music and sound volumes are read from PlayerPrefs. Each step button moves a volume
 * by 0.1, clamped to 0..1, then updates the slider and sends both volumes to the AudioManager
 * object. The vibrate switch is stored in PlayerPrefs under "VibrateOn", which defaults to 1.
 * Initial must run before OnEvent, because it sets spTitle and finds the AudioManager.
 */
using UnityEngine;

public class CamOptionScript : MonoBehaviour {

	public GameObject m_MainUICamera;

	public GameObject m_MusicSlider;
	public GameObject m_SoundSlider;
	public GameObject[] m_SoundAudio;

	public GameObject m_ImgMusic;
	public GameObject m_ImgSound;
	/// <summary>
	/// Working volumes, each in 0..1. Slider steps change these values, and BtnSetting reloads them
	/// from PlayerPrefs.
	/// </summary>
	float m_fOrigMusicVolume;
	float m_fOrigSoundVolume;
	public GameObject[] m_BtnMusic;
	public GameObject[] m_BtnSound;

	public GameObject m_BtnVibrate;
	public GameObject m_ImgVibrate;
    public UISprite m_spVibrate;

	public GameObject m_BtnSetting;
	public GameObject m_BtnStaff;
	public GameObject m_BtnQuit;

	private UISprite spTitle;
	public GameObject m_TitleGO;
	public GameObject m_StaffList;

    GameObject m_AudioManager;

	// Use this for initialization
	public void Initial () {
    	m_AudioManager = GameObject.Find("AudioManager");
		spTitle = m_TitleGO.GetComponent<UISprite>();
		ShowAudioSlider();
		// The staff call comes first because each visibility method sets the title sprite even
		// when hiding. Calling settings last leaves the Options title showing.
		StaffPlaneVisibled(false);
		SettingPlaneVisibled(true);

		int iVibrate = PlayerPrefs.GetInt("VibrateOn", 1);
		SetVibrate(iVibrate);
	}

	/// <summary>
	/// Shows or hides every settings control, skipping any null button. The title sprite and scale
	/// are set even when isVisibled is false.
	/// </summary>
	private void SettingPlaneVisibled(bool isVisibled)
	{
		spTitle.spriteName = "title_Options";
		m_TitleGO.transform.localScale = new Vector3(287, 65, 1);
		m_MusicSlider.SetActive(isVisibled);
		m_SoundSlider.SetActive(isVisibled);
		SetBtnVisibled(m_BtnVibrate, isVisibled);
		m_ImgVibrate.SetActive(isVisibled);
		foreach (GameObject btnObj in m_BtnMusic)
		{
			SetBtnVisibled(btnObj, isVisibled);
		}
		foreach (GameObject btnObj in m_BtnSound)
		{
			SetBtnVisibled(btnObj, isVisibled);
		}
		m_ImgMusic.SetActive(isVisibled);
		m_ImgSound.SetActive(isVisibled);
	}

	private void SetBtnVisibled(GameObject btnObj, bool isVisibled)
	{
		if (btnObj == null)
		{
			return;
		}
		btnObj.SetActive(isVisibled);
	}

	private void StaffPlaneVisibled(bool isVisibled)
	{
		spTitle.spriteName = "title_Staff";
		m_TitleGO.transform.localScale = new Vector3(282, 72, 1);
		m_StaffList.SetActive(isVisibled);
	}

	public void ShowAudioSlider()
	{
		m_fOrigMusicVolume = PlayerPrefs.GetFloat("AudioVolume", 0.5f);
		m_fOrigSoundVolume = PlayerPrefs.GetFloat("SoundVolume", 0.5f);
		SetAudioSlider(m_MusicSlider, m_fOrigMusicVolume);
		SetAudioSlider(m_SoundSlider, m_fOrigSoundVolume);
	}

	/// <summary>
	/// The cases are chosen by button name. BtnQuit and BtnBack both close this panel and reopen
	/// the main UI camera.
	/// </summary>
	public void OnEvent(string btnName)
	{
		switch (btnName)
		{
			case "BtnSetting":
				StaffPlaneVisibled(false);
				SettingPlaneVisibled(true);
				ShowAudioSlider();
				break;
			case "BtnStaff":
				SettingPlaneVisibled(false);
				StaffPlaneVisibled(true);
				break;
			case "BtnQuit":
			case "BtnBack":
				gameObject.SetActive(false);
				CamMainUIScript camMainScript = m_MainUICamera.GetComponent<CamMainUIScript>();
				if (camMainScript)
				{
					camMainScript.OpenCamera();
				}
				break;
			case "BtnMusic1":
				// Steps do not accumulate past the bounds. For example, 0.05 - 0.1 clamps to 0,
				// and 0.95 + 0.1 clamps to 1.
				m_fOrigMusicVolume -= 0.1f;
            	if (m_fOrigMusicVolume < 0.0f)
            	{
            		m_fOrigMusicVolume = 0.0f;
            	}
				SetAudioSlider(m_MusicSlider, m_fOrigMusicVolume);
				SetAudioOption();
				break;
			case "BtnMusic2":
				m_fOrigMusicVolume += 0.1f;
            	if (1.0f < m_fOrigMusicVolume)
            	{
            		m_fOrigMusicVolume = 1.0f;
            	}
				SetAudioSlider(m_MusicSlider, m_fOrigMusicVolume);
				SetAudioOption();
				break;
			case "BtnSound1":
				m_fOrigSoundVolume -= 0.1f;
            	if (m_fOrigSoundVolume < 0.0f)
            	{
            		m_fOrigSoundVolume = 0.0f;
            	}
				SetAudioSlider(m_SoundSlider, m_fOrigSoundVolume);
				SetAudioOption();
				break;
			case "BtnSound2":
				m_fOrigSoundVolume += 0.1f;
            	if (1.0f < m_fOrigSoundVolume)
            	{
            		m_fOrigSoundVolume = 1.0f;
            	}
				SetAudioSlider(m_SoundSlider, m_fOrigSoundVolume);
				SetAudioOption();
				break;
			case "BtnVibrate":
				// Flips the stored flag between 0 and 1 and saves it. The stored value is read
				// again rather than kept in a field.
				int iVibrate = PlayerPrefs.GetInt("VibrateOn", 1);
				if (iVibrate == 0)
				{ iVibrate = 1; }
				else
				{ iVibrate = 0; }
				PlayerPrefs.SetInt("VibrateOn", iVibrate);
				SetVibrate(iVibrate);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Any value other than 0 shows the on sprite. Nothing changes if either vibrate reference is
	/// missing.
	/// </summary>
	private void SetVibrate(int iVibrate)
	{
		if (m_BtnVibrate == null)
		{
			return;
		}
		if (m_spVibrate == null)
		{
			return;
		}
		if (iVibrate == 0)
		{
			m_spVibrate.spriteName = "switch_off";
		}
		else
		{
			m_spVibrate.spriteName = "switch_on";
		}
	}

	/// <summary>
	/// DontRequireReceiver lets the message go through silently when the AudioManager has no
	/// matching handler.
	/// </summary>
	private void SetAudioOption()
    {
        if (m_AudioManager != null)
        {
            m_AudioManager.SendMessage("SetAudioVolume", m_fOrigMusicVolume, SendMessageOptions.DontRequireReceiver);
  			m_AudioManager.SendMessage("SetSoundVolume", m_fOrigSoundVolume, SendMessageOptions.DontRequireReceiver);
        }
    }

	/// <summary>
	/// Returns 0 when the object or its AudioSource is missing.
	/// </summary>
	private float GetAudioVolume(GameObject AudioObj)
	{
		if (!AudioObj)
      		return 0;
		AudioSource audioSource = AudioObj.GetComponent<AudioSource>();
		if (!audioSource)
			return 0.0f;
		return audioSource.volume;
	}

	private void SetAudioVolume(GameObject AudioObj, float fVolume)
    {
		if (!AudioObj)
			return ;
    	AudioSource audioSource = AudioObj.GetComponent<AudioSource>();
		if (!audioSource)
			return ;
		audioSource.volume = fVolume;
	}

	/// <summary>
	/// Skips silently if the object has no UISlider.
	/// </summary>
	private void SetAudioSlider(GameObject AudioObj, float fValue)
    {
		if (!AudioObj)
			return ;
		UISlider slider = AudioObj.GetComponent<UISlider>();
		if (!slider)
			return ;
		slider.sliderValue = fValue;
	}
}
