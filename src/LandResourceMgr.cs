/*
 * Shares the water and power output of base buildings 3 and 4 among the buildings in index order.
 * Earlier opened buildings are served first, and later ones get what is left. Results are read
 * back per building through GetAssignedNumber.
 */
using UnityEngine;

public class LandResourceMgr : MonoBehaviour
{
    public static LandResourceMgr Instance;
    private float[] waterArray;//记录每个建筑物的分配到的水量
    private float[] powerArray;//记录每个建筑物的分配到的电量

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UpdateAssigned();
    }

    /// <summary>
    /// 更新每个建筑物被分配的资源数量
    /// </summary>
    public void UpdateAssigned()
    {
        // The arrays are rebuilt from scratch, so this must be called again after any level
        // change; UIEpic does so for epics 3 and 4.
        waterArray = new float[GameData.Instance.levels.Length];
        powerArray = new float[GameData.Instance.levels.Length];
        int waterLevel = GameData.Instance.baseBuildingLevel[3];
        int powerLevel = GameData.Instance.baseBuildingLevel[4];

        float myWater = House_data.value[3, waterLevel];
        float myPower = House_data.value[4, powerLevel];
        for (int i = 0; i < waterArray.Length; i++)
        {
            int level = GameData.Instance.levels[i];
            int needWater = GameData.Instance.GetWater(i);
            int needPower = GameData.Instance.GetPower(i);
            // Unopened buildings get nothing and do not reduce the pool.
            if (level == -1)//没开通
            {
                waterArray[i] = 0;
                powerArray[i] = 0;
            }
            else
            {
                // Greedy fill: with 10 water and needs of 4, 4 and 4, the buildings receive 4, 4
                // and 2, and anything after them gets 0.
                if (myWater > needWater)
                {
                    waterArray[i] = needWater;
                    myWater -= needWater;
                }
                else
                {
                    waterArray[i] = myWater;
                    myWater = 0;
                }

                if (myPower > needPower)
                {
                    powerArray[i] = needPower;
                    myPower -= needPower;
                }
                else
                {
                    powerArray[i] = myPower;
                    myPower = 0;
                }
            }

        }
    }

    /// <summary>
    /// Returns {water, power}; the values are only meaningful after UpdateAssigned has run, which
    /// Start ensures.
    /// </summary>
    public float[] GetAssignedNumber(int buildingId)
    {
        float[] res = new float[2];
        res[0] = waterArray[buildingId];
        res[1] = powerArray[buildingId];
        return res;
    }
}
