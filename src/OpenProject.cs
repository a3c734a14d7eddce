using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tags a tappable plot with the building id that LandMgr confirms.
/// </summary>
public class OpenProject : MonoBehaviour
{
    public int buildingId;//建筑id
}
