/*
 * Picks a random transform from one of two arrays, instantiates a pickup or drop marker there, and
 * starts LateOn. After a one-second wait, LateOn moves the passenger onto the pickup marker or the
 * bus station beside the drop point. Start registers the static instance and spawns the first
 * pickup at once. RandomParkingPoint is shared by both spawn methods and read again after the
 * wait, so the bus station goes wherever it points when LateOn resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a pickup or drop point at a random transform, then one second later moves the passenger
/// or the bus station onto it. PickAndDrop reads RandomParkingPoint and the spawned points through
/// LimitLess_ins.
/// </summary>
public class LimitLess : MonoBehaviour
{

    public GameObject BusStation;
    public GameObject Passenger;
    public Transform[] ParkingSpawnPoint = new Transform[0];
    public Transform[] DropSpawnPoint = new Transform[0];
  /// <summary>
  /// Added to the drop point's position, so a point at (10, 0, 20) puts the bus station at (10, 0,
  /// 13.3).
  /// </summary>
  [HideInInspector]public Vector3 BusStopPos=new Vector3(0,0, -6.7f);
    /// <summary>
    /// Offset added to the pickup marker's position, so a marker at (10, 0, 20) puts the passenger
    /// at (10, 4, 17).
    /// </summary>
    Vector3 pos = new Vector3(0, 4, -3);
    public GameObject PickPassanger;
    public GameObject DropPassanger;
    public static LimitLess LimitLess_ins;

    [HideInInspector]
    public bool PassangerPick;

    [HideInInspector]
    public bool PassangerDrop;

    [HideInInspector]
    public Transform RandomParkingPoint;

    [HideInInspector]
    public GameObject DropPassangerPoint;

    [HideInInspector]
    public GameObject PickPassangerPoint;

    bool BustopPos;

    bool PassangerPos;

    void Start()
    {
        Time.timeScale = 1;
        LimitLess_ins = this;
        PickPassnagerSpanwPoint();
    }

   public void DropPassangerSpwanPoint()
    {
        // Random.Range with int arguments excludes the upper bound, so every index is valid, but
        // the array must hold at least one transform.
        RandomParkingPoint = DropSpawnPoint[Random.Range(0, DropSpawnPoint.Length)];
        
        DropPassangerPoint=Instantiate(DropPassanger, RandomParkingPoint.position, RandomParkingPoint.rotation);
        BustopPos = true;
        StartCoroutine(LateOn());
    }
    public void PickPassnagerSpanwPoint()
    {
        RandomParkingPoint = ParkingSpawnPoint[Random.Range(0, ParkingSpawnPoint.Length)];
        
        PickPassangerPoint=Instantiate(PickPassanger,RandomParkingPoint.position, RandomParkingPoint.rotation);
        PassangerPos = true;
        StartCoroutine(LateOn());
    }

    IEnumerator LateOn()
    {
        // If both flags are set, the two blocks run one after the other, two seconds in all, each
        // clearing its own flag.
        if (PassangerPos)
        {
            yield return new WaitForSeconds(1);
            // Parenting comes before positioning, so the passenger then moves with the marker.
            Passenger.transform.parent = PickPassangerPoint.transform;
            Passenger.transform.position = PickPassangerPoint.transform.position;
            Passenger.transform.position += pos;
            PassangerPos = false;
        }
        if (BustopPos)
        {
            yield return new WaitForSeconds(1);
            BusStation.transform.position = RandomParkingPoint.transform.position;
            BusStation.transform.position += BusStopPos;
            BustopPos = false;
            
            
        }
    }

}
