using CoreLib;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	[Fact]
	public void SetWithReparentKeepsTheCopiedLocalValues()
	{
		var from = new GameObject("From");
		from.transform.position = new Vector3(5, 1, 0);
		var source = new GameObject("Source");
		source.transform.parent = from.transform;
		source.transform.localPosition = new Vector3(2, 3, 0);
		source.transform.localScale = new Vector3(2, 2, 1);
		var target = new GameObject("Target");
		target.transform.position = new Vector3(-4, 0, 0);

		target.transform.Set(source.transform, true);

		Assert.Same(from.transform, target.transform.parent);
		Assert.Equal(new Vector3(2, 3, 0), target.transform.localPosition);
		Assert.Equal(new Vector3(7, 4, 0), target.transform.position);
		Assert.Equal(2, target.transform.localScale.x);
	}
}
