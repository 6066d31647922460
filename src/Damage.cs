/// <summary>
/// A hit sent with the ApplyDamage messages: the amount and who dealt it.
/// </summary>
public class Damage {
	public float damage;
	public object target;

	public Damage(float damage, object target) {
		this.damage = damage;
		this.target = target;
	}
}
