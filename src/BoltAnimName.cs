/*
 * Supplies BoltAnimName's animation clip names by overriding ObjectAnimName; unlike AKAnimName it
 * also names an empty-state clip and a pistol sprinting clip, while the melee swings, GetSONE and
 * GetSTWO return string.Empty.
 */
using UnityEngine;

public class BoltAnimName:ObjectAnimName{

	public override string GetEmpty ()
	{
		return "[000232]Take 001";
	}

	public override string GetRifleSprinting ()
	{
		return "[000218]RifleSprinting";
	}

	public override string GetPistolSprinting ()
	{
		return "[000217]PistolSprinting";
	}

	public override string GetFire ()
	{
		// Fire, reload and ready reuse AKAnimName's action names but carry different bracketed
		// prefixes, so the two classes' strings differ.
		return "[000246]Fire";
	}

	public override string GetReLoad ()
	{
		return "[000261]Reload";
	}

	public override string GetReady ()
	{
		return "[000266]Ready";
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
