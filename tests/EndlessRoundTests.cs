using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class EndlessRoundTests
{
	readonly ITestOutputHelper o;
	public EndlessRoundTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Debug1()
	{
		Host host = new Host(Path.GetTempFileName(), 1, new StringWriter());
		GameSetting.GetInstance().refreshGameSetting();
		host.Load("endless_sniper");
		foreach (string l in File.ReadAllLines("/tmp/i3/round.txt"))
		{
			if (l.StartsWith("press Fire")) {
				Camera c0 = Camera.main; RaycastHit h;
				bool ok = Physics.Raycast(c0.transform.position, c0.transform.forward, out h, 100, 1 << 21);
				o.WriteLine("pre " + (c0.transform.forward*1000) + " hit " + ok + " " + (ok ? h.collider.name + h.point : ""));
				foreach (Collider cc in Object.FindObjectsOfType(typeof(Collider))) if (cc.gameObject.layer == 21) o.WriteLine("   col " + cc.name + " " + cc.enabled + " " + cc.transform.position + " " + cc.transform.lossyScale);
			}
			host.Command(l);
			if (l.StartsWith("press Fire") || l.StartsWith("untouch")) {
				Camera cam = Camera.main;
				o.WriteLine(l + " t=" + Time.time + " cam " + cam.transform.position + " fwd " + (cam.transform.forward*1000));
				foreach (GameObject z in GameObject.FindGameObjectsWithTag("Zombie")) o.WriteLine("  " + z.name + " " + z.transform.position + " hp " + z.GetComponent<FSMZombieAI>().hp + " " + z.GetComponent<FSMZombieAI>().stateMachine.currentState);
			}
			if (l.StartsWith("click Reload")) break;
		}
	}
}
