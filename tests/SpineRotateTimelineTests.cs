using System;
using Spine;
using Xunit;

public class SpineRotateTimelineTests {
	static float Mod360 (float degrees) { return (degrees % 360 + 360) % 360; }

	[Fact]
	public void RotateTimeline_TurnsTheShortWayAndBlendsByAlpha () {
		var bone = new Bone(new BoneData("arm")); // setup rotation 0
		var skeleton = new Skeleton();
		skeleton.bones.Add(bone);
		var timeline = new RotateTimeline(2); // bone index 0
		timeline.SetFrame(0, 0f, 350f);
		timeline.SetFrame(1, 1f, 10f);

		bone.rotation = 42f; // before the first key: unchanged
		timeline.Apply(skeleton, 0f, -0.5f, null, 1f);
		Assert.Equal(42f, bone.rotation);

		bone.rotation = 0f; // between keys: 350 -> 10 passes through 0, not 180
		timeline.Apply(skeleton, 0f, 0.5f, null, 1f);
		Assert.Equal(0f, Mod360(bone.rotation), 3);
		timeline.Apply(skeleton, 0f, 0.25f, null, 1f);
		Assert.Equal(355f, Mod360(bone.rotation), 3);

		timeline.Apply(skeleton, 0f, 3f, null, 1f); // after the last key: holds the last angle
		Assert.Equal(10f, Mod360(bone.rotation), 3);

		bone.rotation = 0f; // alpha 0.5: halfway from the current rotation to the keyed one
		timeline.Apply(skeleton, 0f, 3f, null, 0.5f);
		Assert.Equal(5f, bone.rotation, 3);
	}
}
