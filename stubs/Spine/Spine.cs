// Replacement of the Spine runtime: the pieces Spine.RotateTimeline stands on (written from its calls).
using System.Collections.Generic;

namespace Spine {
	/// <summary>A timeline keyed along a curve; every curve here is linear (no caller sets another).</summary>
	public abstract class CurveTimeline {
		public CurveTimeline (int frameCount) { }

		/// <summary>Eases 0..1 between key frameIndex and the next; linear, so the percent is returned as is.</summary>
		public float GetCurvePercent (int frameIndex, float percent) { return percent; }

		/// <summary>Poses the skeleton at time, blending by alpha from its current pose.</summary>
		public abstract void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);
	}

	public static class Animation {
		/// <summary>Index into values of the first key whose time is after target; keys are step floats wide,
		/// the time first. The last key's index when none is after target.</summary>
		public static int binarySearch (float[] values, float target, int step) {
			int low = 0, high = values.Length / step - 1;
			while (low < high) {
				int mid = (low + high) >> 1;
				if (values[mid * step] > target) high = mid; else low = mid + 1;
			}
			return low * step;
		}
	}

	public class Skeleton {
		public List<Bone> bones = new List<Bone>();
	}

	public class BoneData {
		public string name;
		public float rotation; // setup rotation, degrees
		public BoneData (string name) { this.name = name; }
	}

	public class Bone {
		public BoneData data;
		public float rotation; // current rotation, degrees
		public Bone (BoneData data) { this.data = data; rotation = data.rotation; }
	}

	/// <summary>An event fired by a timeline (none here fires any).</summary>
	public class Event { }
}
