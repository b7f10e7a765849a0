using System.Collections.Generic;
using UnityEngine;

namespace Spine {
	/// <summary>
	/// Key frames are packed as [time, angle] pairs, two floats per key.
	/// </summary>
	public class RotateTimeline : CurveTimeline {
		protected const int PREV_FRAME_TIME = -2;
		protected const int FRAME_VALUE = 1;

		internal int boneIndex;
		internal float[] frames;

		public RotateTimeline (int frameCount) : base(frameCount) {
			frames = new float[frameCount << 1];
		}

		/** The index of the bone in {@link Skeleton#getBones()} that will be changed by this timeline. */
		public int BoneIndex { get { return boneIndex; } set { boneIndex = value; } }
		/** The time in seconds and rotation in degrees for each key frame. */
		public float[] Frames { get { return frames; } set { frames = value; } }

		/** Sets the time in seconds and the angle which will be used for the rotation at the specified key frame. */
		public void SetFrame (int frameIndex, float time, float angle) {
			frameIndex <<= 1;
			frames[frameIndex] = time;
			frames[frameIndex + 1] = angle;
		}

		public override void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha) {
			float[] frames = this.frames;
			// Before the first key the bone is left unchanged.
			if (time < frames[0]) return; // Time is before first frame.

			Bone bone = skeleton.bones[boneIndex];

			if (time >= frames[frames.Length - 2]) { // Time is after last frame.
				// The target is the setup rotation plus the last key angle. The difference is
				// wrapped to -180..180 so the bone turns the short way, e.g. 350 becomes -10.
				float amount = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
				while (amount > 180)
					amount -= 360;
				while (amount < -180)
					amount += 360;
				bone.rotation += amount * alpha;
				return;
			}

			// Interpolate between the previous frame and the current frame.
			int frameIndex = Animation.binarySearch(frames, time, 2);
			// frameIndex points at the next key's time. The previous key's time is at frameIndex -
			// 2 and its angle at frameIndex - 1.
			float prevFrameValue = frames[frameIndex - 1];
			float frameTime = frames[frameIndex];
			// 0 at the previous key and 1 at the next, e.g. keys at 1 s and 2 s with time 1.25
			// give 0.25.
			float percent = 1 - (time - frameTime) / (frames[frameIndex + PREV_FRAME_TIME] - frameTime);
			percent = GetCurvePercent((frameIndex >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			float amount2 = frames[frameIndex + FRAME_VALUE] - prevFrameValue;
			// The key-to-key delta is wrapped so interpolation takes the short way. The result is
			// wrapped again against the bone's current rotation.
			while (amount2 > 180)
				amount2 -= 360;
			while (amount2 < -180)
				amount2 += 360;
			amount2 = bone.data.rotation + (prevFrameValue + amount2 * percent) - bone.rotation;
			while (amount2 > 180)
				amount2 -= 360;
			while (amount2 < -180)
				amount2 += 360;
			// alpha blends from the current rotation: 1 sets the keyed pose, 0 leaves the bone as
			// it is.
			bone.rotation += amount2 * alpha;
		}
	}
}
