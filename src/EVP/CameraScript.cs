/*
 * Two serializable groups of default tuning values, one for orbit and one for smooth-follow
 * settings, which Unity shows as nested blocks in the inspector of any component holding them.
 * They only carry values, and the Space attributes just add gaps between groups of fields.
 */
using UnityEngine;

namespace EVP {
	[System.Serializable]
	public class CameraOrbitSettings {
		public float distance 			= 10f;
		
		[Space(5)]
		public float horizontalSpeed 	= 5f;
		public float verticalSpeed 		= 2.5f;
		public float distanceSpeed 		= 10f;
		
		[Space(5)]
		public float minVerticalAngle 	= -20f;
		public float maxVerticalAngle 	= 80f;
		public float minDistance 		= 5f;
		public float maxDistance 		= 50f;
		
		[Space(5)]
		public float orbitDamping 		= 4f;
		public float distanceDamping 	= 4f;
	}

	[System.Serializable]
	public class CameraSmoothFollowSettings {
		public float distance 			= 10f;
		public float height 			= 5f;
		public float viewHeightRatio 	= 0.5f;
		
		[Space(5)]
		public float heightDamping 		= 2f;
		public float rotationDamping 	= 3f;
		
		[Space(5)]
		public bool followVelocity 		= true;
		public float velocityDamping 	= 5f;
	}

}
