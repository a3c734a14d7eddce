using UnityEngine;

/// <summary>
/// Plain data holder: Start and Update are empty, so only type and buildingId matter.
/// </summary>
public class GoodPlayObject : MonoBehaviour
{
    //0是行李，1是礼物
    public int type;
    public int buildingId;   //改动，原先是index

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
