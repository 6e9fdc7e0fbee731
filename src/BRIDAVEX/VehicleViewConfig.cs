/*
 * Component holding per-vehicle view settings: look-at and driver-view transforms, plus distance,
 * height, minimum height and damping values with defaults.
 */
using UnityEngine;

namespace BRIDAVEX {
	public class VehicleViewConfig : MonoBehaviour {
		public Transform lookAtPoint;
		public Transform driverView;
		public float viewMinHeight;
		public float viewDistance = 10;
		public float viewHeight = 3.5f;
		public float viewDamping = 3;
		public float viewMinDistance = 3.8f;
	}
}
