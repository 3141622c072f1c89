using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MenuTests {
	readonly ITestOutputHelper o;
	public MenuTests(ITestOutputHelper o) { this.o = o; }

	[Theory]
	[InlineData("web", 1.5f)]
	[InlineData("web", 2f)]
	[InlineData("web", 0.8f)]
	[InlineData("android", 1.5f)]
	[InlineData("ios", 1.5f)]
	public void Explore(string plat, float w) {
		Play.Game(plat);
		GameController gc = Play.Controller;
		int jumps = 0;
		while (gc.state != gc.GAME_OVER && jumps < 25) {
			Vector3 p = Play.Bird.transform.position;
			Host.Drag(p.x, p.y, p.x + 0.3f, p.y - 0.5f);
			jumps++;
			for (int i = 0; i < w * 10 && gc.state != gc.GAME_OVER; i++) Host.Wait(0.1f);
			o.WriteLine("jump " + jumps + " state " + gc.state + " t " + Time.time + " score " + GameController.score + " bird " + Play.Bird.transform.position);
		}
		GameObject menu = GameObject.FindWithTag("Menu");
		for (int i = 0; i < 40; i++) { Host.Wait(0.1f); o.WriteLine(Time.time + " menu " + menu.transform.position.y); }
		o.WriteLine(Host.Show());
		o.WriteLine(string.Join("\n", Play.Printed));
		o.WriteLine(string.Join("\n", Engine.Errors));
	}
}
