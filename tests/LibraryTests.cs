/*
 * Tests the CoreLib GameObject and Transform extension helpers on hand-built hierarchies:
 * slash-separated child paths with a trailing wildcard, collecting objects by tag, deferred
 * destruction, and copying a transform together with its parent.
 */
using System;
using CoreLib;
using UnityEngine;
using Xunit;

public class LibraryTests
{
	[Fact]
	public void HierarchyHelpersFindCopyAndDestroy()
	{
		var root = new GameObject("Root");
		var arm = new GameObject("Arm");
		arm.transform.parent = root.transform;
		var hand = new GameObject("HandLeft");
		hand.transform.parent = arm.transform;
		hand.tag = "weapon";
		root.tag = "weapon";

		// The wildcard segment matches HandLeft only when the second argument is true; without it
		// the same path gives null.
		Assert.Same(hand, root.FindChild("Arm/Hand*", true));
		Assert.Null(root.FindChild("Arm/Hand*"));
		// The tag search includes the root itself, listed before its descendants.
		Assert.Equal(new[] { root, hand }, root.FindChildObjectsWithTag("weapon"));

		GameObjectUtils.DestroyObject(root);
		// Destruction is deferred: the objects still exist until the next frame runs, and then
		// both the root and its child are gone.
		Assert.False(root == null);
		Engine.RunFrame(0.02f);
		Assert.True(root == null && hand == null);
	}

	[Fact]
	public void MissingPathSegmentGivesNullAndAnEmptyTagThrows()
	{
		var root = new GameObject("Root");
		new GameObject("Arm").transform.parent = root.transform;

		Assert.Null(root.FindChild("Leg/Arm", true));
		Assert.Null(root.FindChild("Arm/Hand*", true));
		Assert.Throws<ArgumentException>(() => root.FindChildObjectsWithTag(""));
	}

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

		// With reparenting, the target takes the source's parent and local values, so its world
		// position is From (5,1,0) plus local (2,3,0), which is (7,4,0).
		target.transform.Set(source.transform, true);

		Assert.Same(from.transform, target.transform.parent);
		Assert.Equal(new Vector3(2, 3, 0), target.transform.localPosition);
		Assert.Equal(new Vector3(7, 4, 0), target.transform.position);
		Assert.Equal(2, target.transform.localScale.x);
	}
}
