/*
 * Runs the pause panel that SnipUIManager spawns and gives an IPauseCallback. On Start it loads
 * sensitivity, music, sound and aim hand from the stored configuration into its controls, shows
 * and unlocks the cursor, and saves. Each control handler writes its setting back and then
 * notifies the callback, so the receiver reads values that are already updated. Close and exit
 * save all four settings first; close also restores the aiming cursor and destroys the panel.
 */
using UnityEngine;

public class SnipUIPauseManager : MonoBehaviour {
	/// <summary>
	/// Must be set right after the panel is created, before any control handler runs.
	/// </summary>
	public IPauseCallback iPauseCallback;
	public UISlider sensitivitySlider;
	public SnipUISwitcher musicSwitcher;
	public SnipUISwitcher soundSwitcher;
	public SnipUISwitcher leftAimSwitcher;

	/// <summary>
	/// Closies the pause UI
	/// </summary>
	public void OnClose(){
		// Hides and locks the cursor again for aiming as play resumes.
		Screen.showCursor = false;
		Screen.lockCursor = true;
		saveState();
		iPauseCallback.OnContinue();
		Destroy(gameObject);
	}

	public void OnExit(){
		saveState();
		iPauseCallback.OnExit();
	}

	public void OnUpdateLeftHandAimState(bool isOn){
		// A switcher in the UP position means the option is on.
		GameSetting.GetInstance().playerConfiguration.isLeftHandAim = (leftAimSwitcher.mode == SnipUISwitcher.MODE.UP);
		iPauseCallback.OnUpdateLeftHandAimState(isOn);
	}

	public void OnUpdateMusicState(bool isOn){
		GameSetting.GetInstance().playerConfiguration.isMusicOn = (musicSwitcher.mode == SnipUISwitcher.MODE.UP);
		iPauseCallback.OnUpdateMusicState(isOn);
	}

	public void OnUpdateSensitivity(float val){
		GameSetting.GetInstance().playerConfiguration.sensitivity = sensitivitySlider.sliderValue;
		iPauseCallback.OnUpdateSensitivity(val);
	}	

	public void OnUpdateSoundState(bool isOn){
		GameSetting.GetInstance().playerConfiguration.isSoundOn = (soundSwitcher.mode == SnipUISwitcher.MODE.UP);
		iPauseCallback.OnUpdateSoundState(isOn);
	}	

	/// <summary>
	/// Copies every control back into the configuration and saves once, so closing keeps changes
	/// even if a handler never fired.
	/// </summary>
	private void saveState(){
		GameSetting.GetInstance().playerConfiguration.sensitivity = sensitivitySlider.sliderValue;
		GameSetting.GetInstance().playerConfiguration.isMusicOn = (musicSwitcher.mode == SnipUISwitcher.MODE.UP);
		GameSetting.GetInstance().playerConfiguration.isSoundOn = (soundSwitcher.mode == SnipUISwitcher.MODE.UP);
		GameSetting.GetInstance().playerConfiguration.isLeftHandAim = (leftAimSwitcher.mode == SnipUISwitcher.MODE.UP);
		
		GameSetting.GetInstance().save();
	}

	// Use this for initialization
	void Start () {
		sensitivitySlider.sliderValue = (float)GameSetting.GetInstance().playerConfiguration.sensitivity;
		musicSwitcher.mode = GameSetting.GetInstance().playerConfiguration.isMusicOn ? SnipUISwitcher.MODE.UP : SnipUISwitcher.MODE.DOWN;
		soundSwitcher.mode = GameSetting.GetInstance().playerConfiguration.isSoundOn ? SnipUISwitcher.MODE.UP : SnipUISwitcher.MODE.DOWN;
		leftAimSwitcher.mode = GameSetting.GetInstance().playerConfiguration.isLeftHandAim ? SnipUISwitcher.MODE.UP : SnipUISwitcher.MODE.DOWN;
		
		Screen.showCursor = true;
		Screen.lockCursor = false;
		GameSetting.GetInstance().save();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
