/*
 * A scripted event that spawns enemies in bursts, once a second, until endTime seconds after it
 * starts. The size of each burst is read from generateCurve at the whole number of seconds
 * elapsed. Enemies are parented under this object and receive mission and straightFlyDistance. A
 * second coroutine checks once a second and marks the event done, raising OnEventDone, once the
 * time is past endTime and no child reports itself live.
 */
using UnityEngine;
using System.Collections;

public class ZombieFlyGeneratorCurve : SZEvent {

	public AnimationCurve generateCurve;
	public float straightFlyDistance = 2.0f;
    public Vector3 randomPositionRange;
    public Transform[] zombieList;
    private bool isStarted = false;
    private float markTime = 0;

    //　指定した生成数分ゾンビを生成
    protected IEnumerator GenerateZombies()
	{
    	Debug.Log ("GenerateZombies");
		while(true)
		{
			// Elapsed time is cut to whole seconds; for example, 3.7 seconds reads the curve at 3.
			float currentTime = (int)(Time.time - markTime);
			// The curve value is truncated, so 2.9 spawns 2 enemies and any value below 1 spawns
			// none.
			int spawnCount = (int)generateCurve.Evaluate(currentTime);
	        for (int i = 0; i < spawnCount; i++)
	        {
	            // Offsets here run both ways, from minus to plus each range.
	            Vector3 position = new Vector3(transform.position.x + Random.Range(-randomPositionRange.x, randomPositionRange.x), transform.position.y + Random.Range(-randomPositionRange.y, randomPositionRange.y), transform.position.z + Random.Range(-randomPositionRange.z, randomPositionRange.z));
	            Transform t = zombieList[Random.Range(0, zombieList.Length)];
	            Transform zombie = Instantiate(t, position, transform.rotation) as Transform;
	            zombie.gameObject.name = t.name;
	            zombie.gameObject.SetActive(true);
	            zombie.parent = transform;
				zombie.GetComponent<FSMZombieAI>().mission = mission;
            	zombie.gameObject.GetComponent<FSMFlyZombieAI>().straightFlyDistance = straightFlyDistance;
	        }
			// The check comes after spawning, so one last burst happens at the first tick past
			// endTime.
			if((Time.time - markTime) > endTime)
			{
				break;
			}
			else
			{
				yield return new WaitForSeconds(1f);
			}
		}
    }

	public int aliveZombie()
    {
        int count = 0;
        foreach (Transform t in transform)
        {
            if (t.gameObject.GetComponent<FSMZombieAI>().isLive)
            {
                count++;
            }
        }
        return count;
    }

    public bool isKillAll()
    {
		// Requiring the time to be past endTime keeps the event from finishing when the enemies
		// are wiped out between bursts.
		return aliveZombie()<=0 && isStarted && (Time.time - markTime) > endTime && isStarted;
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
        // Both the burst timing and the end condition measure time from this moment.
        markTime = Time.time;
        isDone = false;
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
		Vector3 direction = this.transform.rotation * new Vector3(0,0,straightFlyDistance);
		Debug.DrawLine(from,direction + from,Color.red);
	}
}
