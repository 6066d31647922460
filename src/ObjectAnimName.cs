using UnityEngine;

/// <summary>
/// The actual clip names of one weapon model's animations; a name is empty where the model has no such clip.
/// </summary>
public abstract class ObjectAnimName : MonoBehaviour {
	public abstract string GetEmpty();
	public abstract string GetRifleSprinting();
	public abstract string GetPistolSprinting();
	public abstract string GetFire();
	public abstract string GetReLoad();
	public abstract string GetReady();
	public abstract string GetMeleeSwingLeft();
	public abstract string GetMeleeSwingRight();
	public abstract string GetSONE();
	public abstract string GetSTWO();
}
