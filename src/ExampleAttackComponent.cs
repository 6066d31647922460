/*
 * Example attack handlers: melee only logs a message, while ranged spawns projectilePrefab at
 * launchPointWeapon with this object's rotation and gives it the attack data's damage.
 */
using UnityEngine;

public class ExampleAttackComponent : MonoBehaviour
{
	public GameObject					projectilePrefab;
	public Transform					launchPointWeapon;

	public void MeleeAttack (AIBehaviors_AttackData attackData)
	{
		Debug.Log("Melee attack");
	}

	public void RangedAttack (AIBehaviors_AttackData attackData)
	{
		GameObject go 		= Instantiate(projectilePrefab, launchPointWeapon.position, transform.rotation) as GameObject;
		go.GetComponent<ExampleProjectile>().damage = attackData.damage;
	}
}
