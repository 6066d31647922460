/*
 * A scripted event that, once started, spawns num enemies one at a time, deltaTime seconds apart,
 * at random offsets from its own position. It parents each enemy under itself and passes on
 * mission and straightFlyDistance. A second coroutine checks once a second and marks the event
 * done, raising OnEventDone, when spawning has finished and no child reports itself live.
 */
using UnityEngine;
using System.Collections;

public class ZombieFlyGenerator : SZEvent {

	public int num;
	public float deltaTime = 1;
	public float straightFlyDistance = 2.0f;

    public Vector3 randomPositionRange;
    public Transform[] zombieList;
    bool isGeneratorAll = false;
    bool isStarted = false;

    //　指定した生成数分ゾンビを生成
    protected IEnumerator GenerateZombies()
    {
    	Debug.Log ("GenerateZombies");
        for (int i = 0; i < num; i++)
        {
            // Offsets are only positive; for example, a range of 4 on x places enemies anywhere
            // from 0 to 4 ahead on that axis.
            Vector3 position = new Vector3(transform.position.x + Random.Range(0, randomPositionRange.x), transform.position.y + Random.Range(0, randomPositionRange.y), transform.position.z + Random.Range(0, randomPositionRange.z));
            Transform t = zombieList[Random.Range(0, zombieList.Length)];
            Transform zombie = Instantiate(t, position, transform.rotation) as Transform;
            zombie.gameObject.name = t.name;
            zombie.gameObject.SetActive(true);
            // Parenting each enemy here is what lets aliveZombie count the enemies through this
            // transform's children.
            zombie.parent = transform;
            // Each prefab needs both an FSMZombieAI and an FSMFlyZombieAI component.
            zombie.GetComponent<FSMZombieAI>().mission = mission;
            zombie.gameObject.GetComponent<FSMFlyZombieAI>().straightFlyDistance = straightFlyDistance;
            yield return new WaitForSeconds(deltaTime);
        }
		isGeneratorAll = true;
    }

    //　生存数の取得
    public int aliveZombie()
    {
        int count = 0;
        // Every child is counted, so every child must carry an FSMZombieAI.
        foreach (Transform t in transform)
        {
            if (t.gameObject.GetComponent<FSMZombieAI>().isLive)
            {
                count++;
            }
        }
        return count;
    }

    //　全員撃破したか
    public bool isKillAll()
    {
		// isGeneratorAll keeps the event from finishing early while the alive count is still zero,
		// before or between spawns.
		return aliveZombie()<=0 && isStarted && isGeneratorAll;
    }

    IEnumerator checkZombieAlive(){
			while(!isKillAll())
			{
				yield return new WaitForSeconds(1f);
			}
			isDone = true;
			if(OnEventDone != null){
				OnEventDone(this);
			}
    }
	protected override void OnEventStart(){
		base.OnEventStart();
        isStarted = true;
        isDone = false;
        // The flags are reset so the event can be started again.
        isGeneratorAll = false;
		StartCoroutine("GenerateZombies");
		StartCoroutine("checkZombieAlive");
	} 

	protected override void OnEventEnd(){
		base.OnEventEnd();
		Debug.Log("Zombie_Generator OnEventEnd");
	} 

	void OnDrawGizmos(){
		base.OnDrawGizmos();
		Vector3 from = this.transform.position;
		// The editor line shows the straight flight path that spawned enemies take before they
		// start steering.
		Vector3 direction = this.transform.rotation * new Vector3(0,0,straightFlyDistance);
		Debug.DrawLine(from,direction + from,Color.red);
	}

}
