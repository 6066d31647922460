/*
 * Supplies AKAnimName's animation clip names by overriding ObjectAnimName: rifle sprinting, fire,
 * reload and ready return fixed clip names, while the empty state, pistol sprinting, both melee
 * swings, GetSONE and GetSTWO return string.Empty.
 */
using UnityEngine;

public class AKAnimName:ObjectAnimName{
	
	public override string GetEmpty ()
	{
		return string.Empty;
	}
	
	public override string GetRifleSprinting ()
	{
		return "[000218]RifleSprinting";
	}
	
	/// <summary>
	/// AKAnimName has no pistol sprinting clip, unlike BoltAnimName.
	/// </summary>
	public override string GetPistolSprinting ()
	{
		return string.Empty;
	}
	
	public override string GetFire ()
	{
		return "[000235]Fire";
	}
	
	public override string GetReLoad ()
	{
		return "[000251]Reload";
	}
	
	public override string GetReady ()
	{
		return "[000261]Ready";
	}
	
	public override string GetMeleeSwingLeft ()
	{
		return string.Empty ;
	}
	
	public override string GetMeleeSwingRight ()
	{
		return string.Empty ;
	}
	
	public override string GetSONE ()
	{
		return string.Empty ;
	}
	
	public override string GetSTWO ()
	{
		return string.Empty ;
	}
	
}
