using System.IO;
using UnityEngine;
using Xunit;

public class StoryMissionTests
{
	[Fact]
	public void Trace()
	{
		string prefs = Path.GetTempFileName();
		File.Copy("/tmp/i7/p.txt", prefs, true);
		Host host = new Host(prefs, int.Parse(System.Environment.GetEnvironmentVariable("SEED") ?? "1"), new StringWriter());
		GameSetting.GetInstance().refreshGameSetting();
		host.Load(System.Environment.GetEnvironmentVariable("SCENE") ?? "sniper_zombie_1"); host.Frame();
		using (StreamWriter w = new StreamWriter("/tmp/i7/trace.txt"))
		{
			int f = 0;
			foreach (string cmd in File.ReadAllLines(System.Environment.GetEnvironmentVariable("SCRIPT")))
			{
				if (!cmd.StartsWith("wait")) { w.WriteLine("CMD " + cmd + " @" + Time.time.ToString("0.00")); w.Write(host.Command(cmd)); continue; }
				int n = (int)(float.Parse(cmd.Substring(5)) * 30);
				for (int i = 0; i < n; i++, f++)
				{
					host.Frame();
					if (f % 15 != 0) continue;
					FPSPlayer p = Object.FindObjectOfType(typeof(FPSPlayer)) as FPSPlayer;
					string line = Time.time.ToString("0.0") + " ts=" + Time.timeScale + (p != null ? " hp=" + p.hitPoints + " ar=" + p.proofPoints : "");
					foreach (GameObject g in GameObject.FindGameObjectsWithTag("Zombie"))
					{
						Component ai = g.GetComponent<FSMZombieAI>() ?? (Component)g.GetComponent<ZombieAIV2>() ?? g.GetComponent<ZombieFlyAI>();
						float hp = ai is FSMZombieAI ? ((FSMZombieAI)ai).hp : ai is ZombieAIV2 ? ((ZombieAIV2)ai).hp : ((ZombieFlyAI)ai).hp;
						Vector3 v = g.transform.position;
						line += " | " + g.name + " (" + v.x.ToString("0.0") + "," + v.y.ToString("0.0") + "," + v.z.ToString("0.0") + ") hp" + hp;
					}
					line += " | kill " + GameObject.Find("KillNumLabel")?.GetComponent<UILabel>().text;
					w.WriteLine(line);
				}
			}
			w.WriteLine("END " + Application.loadedLevelName);
		}
	}
}
