/*
 * Places the pick-up and drop-off markers in level mode. Each spawn method takes the point at
 * index SelectedLevel from its array, instantiates the marker there and starts LateOn. One second
 * later LateOn moves the passenger group or the station to that point. SelectedLevel comes from
 * PlayerPrefs in Start, and GameManagers updates it after a completed level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelHandler : MonoBehaviour
{
    public GameObject BusStation;
    public GameObject Passenger;
    /// <summary>
    /// Both arrays are indexed by SelectedLevel, so each needs an entry for every playable level.
    /// </summary>
    public Transform[] ParkingSpawnPoint=new Transform[0];
    public Transform[] DropSpawnPoint = new Transform[0];
    public GameObject PickPassanger;
    public GameObject DropPassanger;
    public static LevelHandler LevelHandler_ins;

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

    private bool BustopPos;
    private bool PassangerPos;
    /// <summary>
    /// Offset added to the passenger group at the pick marker.
    /// </summary>
    Vector3 pos = new Vector3(0, 4, -3);
    [HideInInspector]
    public Vector3 BusStopPos = new Vector3(0, 0, -6.7f);
    [HideInInspector]
    public int SelectedLevel;

    void Start()
    {
        SelectedLevel = PlayerPrefs.GetInt("Selected_Levels");
        LevelHandler_ins = this;
        PickPassnagerSpanwPoint();

    }

    public void DropPassangerSpwanPoint()
    {
        // Also leaves RandomParkingPoint on this drop point, where GameManagers later places the
        // station.
        RandomParkingPoint = DropSpawnPoint[SelectedLevel];
        DropPassangerPoint = Instantiate(DropPassanger, RandomParkingPoint.position, RandomParkingPoint.rotation);
        BustopPos = true;
        StartCoroutine(LateOn());
        Debug.Log("Selected Level is " + SelectedLevel);
    }

    public void PickPassnagerSpanwPoint()
    {
        RandomParkingPoint = ParkingSpawnPoint[SelectedLevel];
        PickPassangerPoint = Instantiate(PickPassanger, RandomParkingPoint.position, RandomParkingPoint.rotation);
        PassangerPos = true;
        StartCoroutine(LateOn());
    }
    /// <summary>
    /// With both flags set, the passenger move runs first and the station move one second after it.
    /// </summary>
    IEnumerator LateOn()
    {
        if (PassangerPos == true)
        {
            yield return new WaitForSeconds(1);
            // Parenting makes the group move with the marker. GameManagers detaches it before the
            // next pick.
            Passenger.transform.parent = PickPassangerPoint.transform;
            Passenger.transform.position = PickPassangerPoint.transform.position;
            Passenger.transform.position += pos;
            PassangerPos = false;

        }
        if (BustopPos == true)
        {
            yield return new WaitForSeconds(1);
            // Moves the BusStation object referenced here, not a spawned copy.
            BusStation.transform.position = RandomParkingPoint.transform.position;
            BusStation.transform.position += BusStopPos;
            BustopPos = false;
        }


    }
}
