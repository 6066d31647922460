/// <summary>
/// What the pause panel (SnipUIPauseManager) tells the HUD that opened it.
/// </summary>
public interface IPauseCallback {
	void OnContinue();
	void OnExit();
	void OnUpdateLeftHandAimState(bool isOn);
	void OnUpdateMusicState(bool isOn);
	void OnUpdateSensitivity(float val);
	void OnUpdateSoundState(bool isOn);
}
