/*
 * Spawns a list of zombie prefabs one at a time as children of this object and marks the event
 * done once they are all dead. OnEventStart resets the flags, loads each prefab from Resources by
 * name, then starts two coroutines: GenerateZombies, which spawns one zombie every deltaTime
 * seconds, and checkZombieAlive, which polls once a second. The event only finishes after spawning
 * has completed, because isKillAll also needs isGeneratorAll.
 */
using UnityEngine;
using System.Collections;

public class EndlessSniperZombieGenerator : SZEvent {
	public int num;
	public float deltaTime = 1.0f;
	public Vector3 randomPositionRange;
	public bool randomDirection;
	public string [] zombieList;
	public EndlessZombieProfile endlessZombieProfile;

	private bool isGeneratorAll;
	private bool isStarted;
	
	private GameObject[] zombieObjects;
	/// <summary>
	/// Counts the children whose FSMZombieAI reports isLive, so every child of this object is
	/// expected to carry that component.
	/// </summary>
	public int aliveZombie() {
		int counter = 0;
		for (int i = 0, length = this.transform.childCount; i < length; i++) {
			if (this.transform.GetChild(i).gameObject.GetComponent<FSMZombieAI>().isLive) {
				counter ++;
			}
		}
		
		return counter;
	}
	
		
	/// <summary>
	/// Polls each second; once isKillAll holds it sets isDone and notifies any OnEventDone
	/// listener.
	/// </summary>
	private IEnumerator checkZombieAlive() {
		while (!isKillAll()) {
			yield return new WaitForSeconds(1);
		}
		
		isDone = true;
		
		if (OnEventDone != null)
			
			OnEventDone(this);
	}
	
	
	/// <summary>
	/// Spawns num zombies, taking the prefab at the same index in zombieObjects, so num is paired
	/// with the loaded list entry by entry.
	/// </summary>
	protected IEnumerator GenerateZombies() {
		for (int i = 0; i < num; i++) {
			Quaternion randomQuat;
			if (randomDirection) {
				randomQuat = Random.rotation;
				// Keeps only the yaw of the random rotation so spawned zombies stay upright.
				randomQuat.eulerAngles = new Vector3(0, randomQuat.eulerAngles.y, 0);
			} else {
				randomQuat = this.transform.rotation;
			}
			// Offsets run one way from the spawner, from 0 up to the range on each axis; with
			// position (10,0,0) and range (4,0,2), x lands in 10–14 and z in 0–2.
			Vector3 randomPosition = new Vector3(this.transform.position.x + Random.Range(0f, randomPositionRange.x),
			                                     this.transform.position.y + Random.Range(0f, randomPositionRange.y),
												 this.transform.position.z + Random.Range(0f, randomPositionRange.z));
			GameObject prefab = zombieObjects[i];
			Debug.Log("zombieList:" + zombieList[i]);
			Transform zombie = Instantiate(prefab.transform, randomPosition, randomQuat) as Transform;
			Debug.Log("Zombie:" + prefab.name);
			zombie.gameObject.name = prefab.name;
			zombie.GetComponent<FSMZombieAI>().endlessZombieProfile = endlessZombieProfile;
			zombie.parent = this.transform;
			zombie.GetComponent<FSMZombieAI>().attackRange = 6f;
			FSMZombieAI zombieAI = zombie.GetComponent<FSMZombieAI>();
			zombieAI.speed /= 2;
			zombie.gameObject.SetActive(true);

			yield return new WaitForSeconds(deltaTime);
		}
		// Set only after the last wait, which lets isKillAll tell "none spawned yet" apart from
		// "all killed".
		this.isGeneratorAll = true;
	}
	
	public bool isKillAll() {
		
		return (((aliveZombie()) <= 0) && this.isStarted && this.isGeneratorAll);
		
	}
	
	
	protected override void OnEventEnd() {
		
		base.OnEventEnd();
		Debug.Log("Zombie_Generator OnEventEnd");
		
	}
	
	
	protected override void OnEventStart() {
		
		base.OnEventStart();
		isStarted = true;
		isDone = false;
		isGeneratorAll = false;
		// Prefabs must be loaded here, before GenerateZombies starts, because that coroutine reads
		// zombieObjects.
		zombieObjects = new GameObject[zombieList.Length];
		Const.ChangeCrawlZombies(zombieList);
		for (int i = 0; i < zombieList.Length; i++) {
			zombieObjects[i] = Resources.Load("Zombies/" + zombieList[i], typeof(GameObject)) as GameObject;
		}
		
		StartCoroutine("GenerateZombies");
		StartCoroutine("checkZombieAlive");
		
	}
	
	
	protected void Start() {
		
		// A generator whose event has not started yet reads as done.
		isDone = true;
		
	}
}
