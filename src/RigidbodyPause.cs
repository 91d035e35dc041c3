using UnityEngine;

/// <summary>
/// On the bus. While pause is set the body is held still, e.g. during the door sequence at a stop,
/// and released again when it is cleared.
/// </summary>
public class RigidbodyPause : MonoBehaviour
{
    public static RigidbodyPause Rigid_ins;

    [HideInInspector]
    public bool pause;

    Rigidbody body;

    private void Awake()
    {
        Rigid_ins = this;
        body = GetComponent<Rigidbody>();
    }

    void Update()
    {
        body.isKinematic = pause;
    }
}
