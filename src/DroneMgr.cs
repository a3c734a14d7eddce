/*
 * Hides a landed drone, shows the tip, and brings the drone back 60 seconds later.
 */
using UnityEngine;

public class DroneMgr : MonoBehaviour
{
    public static DroneMgr Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void DoDown(Drone d)
    {
        d.gameObject.SetActive(false);
        UIRoot.instance.uiBigShipTip.Show(1);
        // The coroutine runs on this manager, since a coroutine cannot run on the drone while the
        // drone is inactive.
        StartCoroutine(EasyCode.DelayInvoke(() => d.gameObject.SetActive(true), 60));
    }
}
