/*
 * Records the chosen truck in LevelModel and logs a page view; no panel change happens here.
 */
using UnityEngine;

public class GUISelectTruckScreen : MonoBehaviour
{
    public void SelectTruck1()
    {
        // Truck 1 is WHEEL_4 and truck 2 is WHEEL_3.
        LevelModel.Instance.truckType = LevelModel.TruckTypes.WHEEL_4;
        Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GUI/" + "SelectTruck" + "/" + LevelModel.Instance.truckType.ToString());
    }

    public void SelectTruck2()
    {
        LevelModel.Instance.truckType = LevelModel.TruckTypes.WHEEL_3;
        Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GUI/" + "SelectTruck" + "/" + LevelModel.Instance.truckType.ToString());
    }
}
