using UnityEngine;

/// <summary>
/// Zombie prefab names under Resources "Zombies/", in four tiers from common (t1) to rare (t4).
/// </summary>
public class Const {
	public const string CRAWL_ZOMBIE = "crawl_jiangshi";
	public const int MAX_CRAWL_ZOMBIES = 2;

	public static string[] t1 = { "MaleZombie", "FemaleZombie" };
	public static string[] t2 = { "nan_jiangshi", "nv_jiangshi" };
	public static string[] t3 = { CRAWL_ZOMBIE, "remote_jiangshi" };
	public static string[] t4 = { "dog_jiangshi" };

	/// <summary>
	/// Crawlers lie low and are hard to hit, so at most MAX_CRAWL_ZOMBIES crawl at once, counting the
	/// live ones and those earlier in the list; each crawler past that becomes a random t1 zombie.
	/// </summary>
	public static void ChangeCrawlZombies(string[] zombieList) {
		int crawlers = 0;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Zombie")) {
			FSMZombieAI ai = go.GetComponent<FSMZombieAI>();
			if (go.name == CRAWL_ZOMBIE && (ai == null || ai.isLive)) {
				crawlers++;
			}
		}
		for (int i = 0; i < zombieList.Length; i++) {
			if (zombieList[i] == CRAWL_ZOMBIE) {
				if (crawlers >= MAX_CRAWL_ZOMBIES) {
					zombieList[i] = t1[Random.Range(0, t1.Length)];
				} else {
					crawlers++;
				}
			}
		}
	}
}
