/// <summary>
/// The result of a round, handed to the score screen through LevelController.transmitObject.
/// </summary>
public class MissionReward {
	public enum Rank {
		C,
		B,
		A,
		S
	}

	public int time;
	public int kills;
	public int headshots;
	public int exp;
	public int wave;
	public int lostHP;
	public bool isSuccess;
	public int headshotCash;
	public Resource resource;
	public Resource endlessResource;
}
