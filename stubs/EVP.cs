// Stand-in for the EVP vehicle physics asset: no physics, only the members the game's scripts use.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        // Set by whoever drives the bus.
        public float speed;
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }

    public class VehicleTelemetry : MonoBehaviour
    {
        public static VehicleTelemetry VehicleTele_ins;
        public VehicleController target;

        void Awake()
        {
            VehicleTele_ins = this;
        }
    }
}
