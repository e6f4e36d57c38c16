using UnityEngine;
using Xunit;

// The stand-in's scene, time and input are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	[Fact]
	public void RangeHelpersMapWithoutClamping()
	{
		Assert.Equal(150, MathUtil.Remap(5, 0, 10, 100, 200));
		Assert.Equal(250, MathUtil.Remap(15, 0, 10, 100, 200));
		Assert.Equal(0.25f, MathUtil.UnLerp(2.5f, 0, 10));
	}
}
