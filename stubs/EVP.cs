// Stand-in for the EVP vehicle-physics package, which no registry serves: only the inputs that
// VehicleMobileInput writes, and the speed that the host sets. It drives no physics.
using UnityEngine;

namespace EVP {
	public class VehicleController : MonoBehaviour {
		public float throttleInput;
		public float brakeInput;
		public float steerInput;
		public float handbrakeInput;
		public float speed;
	}
}
