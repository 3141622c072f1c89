using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ContactTests {
	readonly ITestOutputHelper o;
	public ContactTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Explore() {
		Play.Game();
		o.WriteLine(Host.Show());
		o.WriteLine("bird " + Play.Bird.transform.position + " t " + Time.time);
	}
}
