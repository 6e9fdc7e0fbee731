/*
 * Plain holder of per-tire effect state; the marks index and particle time start at -1 rather than
 * zero.
 */
using UnityEngine;

namespace BRIDAVEX {
	public class TireFxData {
		public TireMarksRenderer lastRenderer;
		public float marksDelta;
		public TireParticleEmitter lastEmitter;
		public int lastMarksIndex = -1;
		public float lastParticleTime = -1f;
		public float slipTime;
	}
}
