using UnityEngine;

namespace EVP {
	/// <summary>
	/// Follow camera: stays smoothFollowSettings.distance behind and height above the target, the height
	/// and the turn damped, looking at a point viewHeightRatio times height above the target. With no
	/// target it does nothing.
	/// </summary>
	public class VehicleCameraController : MonoBehaviour {
		public Transform target;
		public CameraSmoothFollowSettings smoothFollowSettings = new CameraSmoothFollowSettings();

		void LateUpdate () {
			if (target == null) return;

			CameraSmoothFollowSettings s = smoothFollowSettings;
			Vector3 wanted = target.rotation * Vector3.forward;
			Vector3 current = transform.rotation * Vector3.forward;
			float yaw = Mathf.LerpAngle(Mathf.Atan2(current.x, current.z) * Mathf.Rad2Deg,
				Mathf.Atan2(wanted.x, wanted.z) * Mathf.Rad2Deg, s.rotationDamping * Time.deltaTime);

			Vector3 position = target.position - Quaternion.Euler(0, yaw, 0) * Vector3.forward * s.distance;
			position.y = Mathf.Lerp(transform.position.y, target.position.y + s.height, s.heightDamping * Time.deltaTime);
			transform.position = position;
			transform.LookAt(target.position + Vector3.up * (s.height * s.viewHeightRatio));
		}
	}
}
