using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Bus choice screen. The chosen index is kept for GameManagers.VehicalSpawner, so it has to be
/// within the range of Vehicals.
/// </summary>
public class VehicleSelection : MonoBehaviour
{
    public static int activeObjectIdx;

    public void SelectVehicle(int index)    //Vehicle button
    {
        activeObjectIdx = index;
        SceneManager.LoadScene("Level_Selection");
    }
}
