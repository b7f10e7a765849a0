using System;
using System.Globalization;
using Spine;

// Keys 350 degrees at 0 s and 10 degrees at 1 s: the bone turns the short way, through 0.
var bone = new Bone(new BoneData("arm"));
var skeleton = new Skeleton();
skeleton.bones.Add(bone);
var timeline = new RotateTimeline(2);
timeline.SetFrame(0, 0f, 350f);
timeline.SetFrame(1, 1f, 10f);
foreach (float t in new[] { 0f, 0.25f, 0.5f, 0.75f, 1f, 1.5f }) {
	timeline.Apply(skeleton, 0f, t, null, 1f);
	float mod = (bone.rotation % 360 + 360) % 360;
	Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:0.00} rotation={1:0.##} ({2:0.##} mod 360)", t, bone.rotation, mod));
}

// RotateTimeline.cs has `using UnityEngine;` but uses nothing from it; this empty namespace stands in.
namespace UnityEngine { }
