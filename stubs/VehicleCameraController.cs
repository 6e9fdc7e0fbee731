// Stand-in for the vehicle camera package (namespace BRIDAVEX): a damped follow of target, and the tyre
// effect types that the game's TireFxData names.
using UnityEngine;

namespace BRIDAVEX
{
    public class VehicleCameraController : MonoBehaviour
    {
        [System.Serializable]
        public class SmoothFollowSettings
        {
            public float distance = 10, height = 5, viewHeightRatio = 0.5f, heightDamping = 2, rotationDamping = 3;
        }

        public Transform target;
        public Transform targetFixedPosition;
        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

        void LateUpdate()
        {
            if (target == null)
                return;
            var s = smoothFollowSettings;
            Quaternion yaw = Quaternion.Slerp(Quaternion.Euler(0, transform.eulerAngles.y, 0), Quaternion.Euler(0, target.eulerAngles.y, 0),
                s.rotationDamping * Time.deltaTime);
            float y = Mathf.Lerp(transform.position.y, target.position.y + s.height, s.heightDamping * Time.deltaTime);
            Vector3 p = target.position - yaw * Vector3.forward * s.distance;
            transform.position = new Vector3(p.x, y, p.z);
            transform.LookAt(target.position + Vector3.up * s.height * s.viewHeightRatio);
        }
    }

    public class TireMarksRenderer : MonoBehaviour { }

    public class TireParticleEmitter : MonoBehaviour { }
}
