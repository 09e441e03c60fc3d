/*
 * Runs both serializer samples back to back and checks their logged lines; the assembly attribute
 * makes every test here run one at a time.
 */
using DustinHorne.Json.Examples;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JsonSamplesTests
{
	[Fact]
	public void SamplesRoundTripThroughJsonAndBson()
	{
		Player.Reset();
		new JNSimpleObjectSample().Sample();
		new JNBsonSample().Sample();
		Assert.Equal("4", Player.Log[0]);
		Assert.Equal("Simple Object", Player.Log[2]);
		Assert.Empty(Player.Errors);
	}
}
