/*
 * Holds the player's saved progress: balances per money type, shop and base-building levels,
 * diamond-skill levels, the unlock order, the video boost counter and six parallel staff lists.
 * Awake sets the static Instance and runs Init, which loads everything from PlayerPrefs, counts
 * login days, gives a new save one staff member and computes the team bonus rate. Mutators such as
 * GetMoney, OpenBuilding, GetRole and RemoveRole change memory, write PlayerPrefs and refresh UI
 * or managers. Query methods combine the stored levels with the static data tables to derive
 * income, cycle time, water, power and capacity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据管理类
/// </summary>
public class GameData : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if a second GameData wakes, it overwrites this reference.
    /// </summary>
    public static GameData Instance;//单例模式方便调用   

    /// <summary>
    /// One balance per MoneyType, indexed by the enum's integer value. Init loads by name position
    /// and GetMoney saves by (int)type, so the enum values must run 0..N-1 in declaration order.
    /// </summary>
    private long[] money = new long[Enum.GetNames(typeof(MoneyType)).Length]; //money数量数组
    /// <summary>
    /// Counts down each frame; when it reaches zero, UpdateSave resets it to saveTimeMax, so its
    /// body runs about once per second.
    /// </summary>
    private float saveTime = 1;//存储的剩余时间
    private float saveTimeMax = 1;//存储时间
    public int logindays;   //登录天数
    public static int houseLevelMax;//建筑等级最大值
    public static int shopLevelMax;//商店等级最大值
    /// <summary>
    /// -1 means the shop is locked; BuildingLevelUp raises it to 0 when OpenBuilding unlocks it.
    /// </summary>
    public int[] levels;//所有商店的等级
    /// <summary>
    /// Each entry is an index into the roles lists, not a role id, or -1 when the shop has no
    /// staff.
    /// </summary>
    public int[] workingStaffs;//所有商店员工，员工数组index对应商店id

    /// <summary>
    /// Kept sorted and saved as one string such as "0_3_5_".
    /// </summary>
    public List<int> openProgress;//建筑开放顺序id数组
    public int[] baseBuildingLevel; //基础商店的等级（增加移速、容量、招募次数、购买设备折扣）

    /// <summary>
    /// Sum of bonusValue/100 over every complete team, set by UpdateRate.
    /// </summary>
    public float rate; //员工带来的对商店的收益增益
    public int[] diamondLevel;//钻石技能等级
    /// <summary>
    /// While above zero, GetConsume adds 1 to the income multiplier and GetSpeed halves the cycle
    /// time. UpdateSave lowers it by one per second, so it works as seconds of boost left. A new
    /// login day resets it.
    /// </summary>
    public int watchTimes;//看视频次数

    public static long levelNeed0 = 100;//点击升级按钮花费的钱

    //员工的说明
    public List<int> rolesId = new List<int>(); //员工id，对应RoleData表的员工id
    /// <summary>
    /// rolesId through rolesCountDown are parallel lists: index i in all six describes one staff
    /// member, so every add or remove must touch all six, as GetRole and RemoveRole do.
    /// </summary>
    public List<int> rolesLevel = new List<int>();//员工等级
    public List<int> rolesWorkIn = new List<int>();//员工在建筑物中的工作状态，若存储值为-1则当前员工是空闲状态
    public List<float> rolesLine = new List<float>();//院子被购买的时间
    public List<float> rolesSpend = new List<float>();//对商店的消费返还
    public List<float> rolesCountDown = new List<float>();//工作时候的倒计时

    private void Awake()
    {
        // Keeps the loaded data alive across scene loads.
        GameObject.DontDestroyOnLoad(gameObject);
        Instance = this;
        // Runs in Awake, so the data is loaded before any Start method runs.
        Init();
    }

    private void Start()
    {
    }

    private void Update()
    {
        UpdateSave();
    }

    private void UpdateSave()
    {
        // Frame time is subtracted each frame and the body runs only when the timer has run out.
        // At 60 fps that is roughly every 60th frame.
        saveTime -= Time.deltaTime;
        if (saveTime > 0) return;
        saveTime = saveTimeMax;

        // Uses up one second of video boost and persists it, so the remaining boost survives a
        // restart.
        if (watchTimes > 0)
        {
            watchTimes--;
            PlayerPrefs.SetInt("watchTimes", watchTimes);
        }
    }


    //这里读取档案不包括商品数量库存，把商品放在ISOBuildingSceneHolder的initialize里了
    private void Init()
    {
        // Dimension 1 of the price tables is the level axis, so its length is the number of
        // levels.
        houseLevelMax = House_data.price.GetLength(1);  //获得总体的house等级
        shopLevelMax = Shop_data.price.GetLength(1);  //获得总体的shop等级

        string[] types = Enum.GetNames(typeof(MoneyType));

        //读取money
        for (int i = 0; i < types.Length; i++) //所有的金币类型
        {
            // Balances are stored as strings because PlayerPrefs has no 64-bit integer; a missing
            // key reads as "0", and a non-numeric string makes Convert.ToInt64 throw.
            money[i] = Convert.ToInt64(PlayerPrefs.GetString(types[i], "0"));//从字符串转换，后面是缺省值
        }

        //levels[i]存储shopmanager的解锁状态，如果设置为-1，是未解锁的
        levels = new int[Shop_data.id.Length];
        workingStaffs = new int[Shop_data.id.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            // A missing key gives -1, so on a new save every shop starts locked.
            levels[i] = PlayerPrefs.GetInt("levels_" + i, -1);
        }
        for (int i = 0; i < workingStaffs.Length; i++)
        {
            // A missing key gives -1, meaning no staff in that shop.
            workingStaffs[i] = PlayerPrefs.GetInt("workingStaffs_" + i, -1);
        }

        //基础商店读取
        baseBuildingLevel = new int[House_data.id.Length];
        for (int i = 0; i < baseBuildingLevel.Length; i++)
        {
            baseBuildingLevel[i] = PlayerPrefs.GetInt("baseHouseLevel_" + i, 0);
        }

        //钻石技能读取
        diamondLevel = new int[EpicView_data.id.Length];
        for (int i = 0; i < diamondLevel.Length; i++)
        {
            diamondLevel[i] = PlayerPrefs.GetInt("diamondLevel_" + i, 0);
        }

        //加载Building的开放顺序
        string readStr = PlayerPrefs.GetString("openProgress", string.Empty);
        // With no saved order, building 0 is unlocked through OpenBuilding, which also raises its
        // level to 0 and saves the order.
        if (readStr.Equals(string.Empty))
        {
            OpenBuilding(0);
        }
        else
        {
            // OpenBuilding writes a trailing '_', e.g. "0_2_", so it is trimmed before the ids are
            // parsed with '_' as separator.
            openProgress = new List<int>(readStr.TrimEnd('_').GetInts('_'));
        }

        //读取看视频次数
        watchTimes = PlayerPrefs.GetInt("watchTimes", 0);

        //连续登陆天数
        logindays = PlayerPrefs.GetInt("LoginDays", 0);
        // When EasyCode.LoginSpacing returns true, the login-day counter goes up and the video
        // boost is cleared; both are persisted at once.
        if (EasyCode.LoginSpacing())  //如果登陆了
        {
            logindays++;
            PlayerPrefs.SetInt("LoginDays", logindays);
            watchTimes = 0;
            PlayerPrefs.SetInt("watchTimes", watchTimes);
        }

        // Must run after levels, workingStaffs, baseBuildingLevel and diamondLevel are loaded,
        // because an empty save calls GetRole and RoleWorkIn, which read and write those arrays.
        LoadRole(); //加载员工

        // Needed here because rolesId has just been filled and team completeness depends on it.
        UpdateRate();//更新rate
    }

    /// <summary>
    /// 得到金币
    /// </summary>
    /// <param name="type"></param>
    /// <param name="number"></param>
    public void GetMoney(MoneyType type, long number, bool saveNow = true)
    {
        // The old balance is passed to UpdateResources with the new one so the UI can show the
        // change.
        long before = money[(int)type];

        try
        {
            // A negative number spends. The sum is checked so that an overflowing result is
            // clamped to long.MaxValue instead of wrapping; e.g. long.MaxValue - 5 plus 10 gives
            // long.MaxValue.
            money[(int)type] = checked(money[(int)type] + number);
        }
        catch (OverflowException)
        {
            money[(int)type] = long.MaxValue;
        }

        // With saveNow false the new balance stays only in memory until a later call saves this
        // money type.
        if (saveNow)
        {
            PlayerPrefs.SetString(Enum.GetNames(typeof(MoneyType))[(int)type], money[(int)type].ToString());
        }

        // Only gold gains count toward the gold task; spending still refreshes the level-up and
        // house panels.
        if (type == MoneyType.Gold)
        {
            if (number > 0)
                UIRoot.instance.uiTask.Get(TaskType.gold, number, 0);

            UIRoot.instance.uiLevelUp.UpdateUI();

            UIRoot.instance.uiHouse.UpdateUI();
        }

        // Every money type refreshes the main resource display.
        UIRoot.instance.uiMain.UpdateResources((int)type, before, money[(int)type]);//刷新ui
    }

    /// <summary>
    /// 检查资源是否足够
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public long GetMoneyNumber(MoneyType type)
    {
        return money[(int)type];
    }

    /// <summary>
    /// 判断金币是否足够
    /// </summary>
    /// <param name="type"></param>
    /// <param name="need"></param>
    /// <returns></returns>
    public bool GetMoneyEnough(MoneyType type, long need)
    {
        // A balance equal to the need counts as enough.
        if (GetMoneyNumber(type) >= need)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 建筑物升级
    /// </summary>
    /// <param name="buildingId"></param>
    public void BuildingLevelUp(int buildingId)
    {
        // For a locked shop this turns -1 into 0, which is how unlocking works.
        int level = levels[buildingId] + 1;
        levels[buildingId] = level;
        PlayerPrefs.SetInt("levels_" + buildingId, level);

        //更新是否需要修复解锁状态
        if (LandMgr.instance != null)
        {
            // LandMgr may be absent in the current scene, so the lock refresh is skipped when
            // there is none.
            LandMgr.instance.UpdateLock();
        }
    }

    /// <summary>
    /// 基础建筑物升级
    /// </summary>
    /// <param name="buildingId"></param>
    public void BaseBuildingLevelUp(int buildingId)
    {
        int level = baseBuildingLevel[buildingId] + 1;
        baseBuildingLevel[buildingId] = level;
        // Persisted at once under the same key that Init reads.
        PlayerPrefs.SetInt("baseHouseLevel_" + buildingId, level);
    }

    /// <summary>
    /// 打开建筑物
    /// </summary>
    /// <param name="buildingId"></param>
    public void OpenBuilding(int buildingId)
    {
        // No duplicate check. The list is re-sorted so the saved string and Init's parsed list
        // keep the same ascending order.
        openProgress.Add(buildingId);
        openProgress.Sort();//排序
        string str = string.Empty;
        for (int i = 0; i < openProgress.Count; i++)
        {
            // Builds e.g. "0_3_5_": every id, including the last, is followed by '_'.
            str += openProgress[i] + "_";
        }
        PlayerPrefs.SetString("openProgress", str);
        // Raises the level by one, so a shop opened for the first time goes from -1 to 0.
        BuildingLevelUp(buildingId);//Building解锁后等级就从-1级变成0级

        //开启shop时，如果员工还在空缺，自动上岗一个员工到新开商店上
        if (rolesId.Count >= openProgress.Count)  //若员工数量不少于商店数量
        {
            //找到第一个空缺的位置
            for (int i = 0; i < rolesWorkIn.Count; i++)
            {
                if (rolesWorkIn[i] == -1)
                {
                    // Only when there are at least as many staff as open shops. The first idle
                    // staff member goes to the last entry of the sorted list, which is the highest
                    // unlocked id.
                    RoleWorkIn(i, openProgress[openProgress.Count - 1]);//将第一个空缺的员工安排到刚解锁的建筑中
                    break;
                }
            }
        }
        // Unity's bool conversion treats both null and a destroyed ShopManager as false.
        if (ShopManager.Instance)
            ShopManager.Instance.UpdateOpenNewShop();
        // Persists any staff assignment made above together with workingStaffs.
        SaveRole();
    }

    /// <summary>
    /// 存储员工
    /// </summary>
    public void SaveRole()
    {
        //存储roleId总数
        PlayerPrefs.SetInt("roleNumber", rolesId.Count);

        //循环存储员工数据
        for (int i = 0; i < rolesId.Count; i++)
        {
            // roleNumber is written first; entries above the new count stay in PlayerPrefs, but
            // LoadRole reads only up to roleNumber, so they are ignored.
            PlayerPrefs.SetInt("rolesId_" + i, rolesId[i]);
            PlayerPrefs.SetInt("rolesLevel_" + i, rolesLevel[i]);
            PlayerPrefs.SetInt("rolesWorkIn_" + i, rolesWorkIn[i]);
            PlayerPrefs.SetFloat("rolesLine_" + i, rolesLine[i]);
            PlayerPrefs.SetFloat("rolesSpend_" + i, rolesSpend[i]);
            PlayerPrefs.SetFloat("rolesCountDown_" + i, rolesCountDown[i]);
        }
        for (int i = 0; i < workingStaffs.Length; i++)
        {
            // workingStaffs is saved here too, so any staff change persists both directions of the
            // link.
            PlayerPrefs.SetInt("workingStaffs_" + i, workingStaffs[i]);
        }

        // A staff change can complete or break a team, so the bonus rate is recomputed after every
        // save.
        UpdateRate();
    }

    /// <summary>
    /// 读取员工
    /// </summary>
    private void LoadRole()
    {
        //读取roleId总数
        int roleNumber = PlayerPrefs.GetInt("roleNumber", 0);

        //循环读取员工
        for (int i = 0; i < roleNumber; i++)
        {
            rolesId.Add(PlayerPrefs.GetInt("rolesId_" + i, 0));
            rolesLevel.Add(PlayerPrefs.GetInt("rolesLevel_" + i, 0));
            // A missing work entry reads as -1, so that staff member loads as idle.
            rolesWorkIn.Add(PlayerPrefs.GetInt("rolesWorkIn_" + i, -1));
            rolesLine.Add(PlayerPrefs.GetFloat("rolesLine_" + i, 0));
            rolesSpend.Add(PlayerPrefs.GetFloat("rolesSpend_" + i, 0));
            rolesCountDown.Add(PlayerPrefs.GetFloat("rolesCountDown_" + i, 0));
        }
        if (roleNumber == 0) //否则一开始玩家没有卡片，也不存储
        {
            // A new save gets one staff member of role 0, placed in shop 0, which Init has just
            // unlocked, and saves at once.
            GetRole(0, false);
            RoleWorkIn(0, 0);
            SaveRole();
        }
    }

    /// <summary>
    /// 揽客
    /// </summary>
    /// <param name="id">员工id</param>
    public void GetRole(int id, bool random)
    {
        // New staff take the current level of base building 2.
        int level = baseBuildingLevel[2];
        rolesId.Add(id);
        rolesLevel.Add(level);
        rolesWorkIn.Add(-1);

        float epic = 1;
        if (diamondLevel[2] > 0)
        {
            // Diamond skill 2 at level n uses column n-1 of its property row; level 0 leaves epic
            // at 1.
            epic = 1 + EpicView_data.property[2, diamondLevel[2] - 1];
        }
        float rate1 = (level / (50f * epic)) + 0.2f;
        float lineRandom = UnityEngine.Random.Range(0, 0);
        rate1 = Role_data.line[id] * (1 + lineRandom);

        float rate2 = (level / (50f * epic)) + 0.2f;
        float spendRandom = UnityEngine.Random.Range(0, 0);
        rate2 = Role_data.spend[id] * (1 + spendRandom);

        float rate3 = (level / (50f * epic)) + 0.2f;
        float countDownRandom = UnityEngine.Random.Range(0, 0);
        rate3 = Role_data.countDown[id] * (1 + countDownRandom);

        // Appended at the same index as rolesId above, keeping the six lists aligned; the new
        // member starts idle (-1).
        rolesLine.Add(rate1);
        rolesSpend.Add(rate2);
        rolesCountDown.Add(rate3);

        SaveRole(); //存储一下数据
    }

    /// <summary>
    /// 解雇
    /// </summary>
    /// <param name="index"></param>
    public void RemoveRole(int index)
    {
        // All six lists lose the same index, keeping them aligned.
        rolesId.RemoveAt(index);
        rolesLevel.RemoveAt(index);
        rolesWorkIn.RemoveAt(index);
        rolesLine.RemoveAt(index);
        rolesSpend.RemoveAt(index);
        rolesCountDown.RemoveAt(index);

        //保存每一个员工的工作状态
        for (int i = 0; i < workingStaffs.Length; i++)
        {
            // workingStaffs holds list indices, so they must follow the removal. Example: removing
            // index 2 sets a shop holding 2 to -1 and moves a shop holding 3 to 2.
            if (workingStaffs[i] == index)
            {
                workingStaffs[i] = -1;
            }
            else if (workingStaffs[i] > index)
            {
                workingStaffs[i] -= 1;
            }
            PlayerPrefs.SetInt("workingStaffs_" + i, workingStaffs[i]);
        }

        // Rewrites the shortened lists and the smaller roleNumber, so the last old slot is ignored
        // on the next load.
        SaveRole(); //存储一下数据
    }

    /// <summary>
    /// 员工进入某个shop里面进行工作
    /// </summary>
    /// <param name="roleIndex"></param>
    /// <param name="workIndex"></param>
    public void RoleWorkIn(int roleIndex, int workIndex)
    {
        // Links both directions: the shop points to the staff index and the staff member records
        // the shop id.
        workingStaffs[workIndex] = roleIndex;
        rolesWorkIn[roleIndex] = workIndex;
        SaveRole(); //存储一下数据
    }

    /// <summary>
    /// 得到商店的员工id
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public int GetRoleIdInHouse(int buildingId)
    {
        // Turns the staff index into the role id; -1 is passed through for an empty shop.
        int id = workingStaffs[buildingId];
        if (id == -1) return id;
        else return rolesId[workingStaffs[buildingId]];
    }

    /// <summary>
    /// 得到商店的员工院子开放时间
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public float GetRoleIdInHouseLine(int buildingId)
    {
        // Reads the table value for the staff's role, not the per-staff rolesLine entry.
        if (workingStaffs[buildingId] == -1) return -1;
        else return Role_data.line[rolesId[workingStaffs[buildingId]]];
    }

    /// <summary>
    /// 得到商店的员工倒计时
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public float GetRoleIdInHouseCD(int buildingId)
    {
        // Precondition: the shop must have staff assigned, because the -1 from workingStaffs is
        // used directly as an index.
        return Role_data.countDown[rolesId[workingStaffs[buildingId]]];
    }

    /// <summary>
    /// 获得当前shop的等级
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public int GetHouseLevel(int buildingId)
    {
        return levels[buildingId];
    }

    /// <summary>
    /// 获得基础商店的等级
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public int GetBaseHouseLevel(int buildingId)
    {
        return baseBuildingLevel[buildingId];
    }

    /// <summary>
    /// 获得船舶大小
    /// </summary>
    /// <returns></returns>
    public float GetShips()
    {
        // Row 1 of House_data.value, indexed by the level of base building 1.
        int level = baseBuildingLevel[1];
        return House_data.value[1, level];
    }

    /// <summary>
    /// 计算揽客等级
    /// </summary>
    /// <returns></returns>
    public float GetShipsRole()
    {
        // Row 0 of House_data.value, indexed by the level of base building 0.
        int level = baseBuildingLevel[0];
        return House_data.value[0, level];
    }

    /// <summary>
    /// 更新gamedata中的rate
    /// </summary>
    public void UpdateRate()
    {
        // Example: if only the teams with bonusValue 10 and 25 are complete, rate becomes 0.35.
        float allRate = 0;
        for (int i = 0; i < RoleManualview_data.id.Length; i++)
        {
            if (Check(i))
            {
                allRate += RoleManualview_data.bonusValue[i] / 100f;
            }
        }
        rate = allRate;
    }

    /// <summary>
    /// 检查是否已经生成了这个团队了
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool Check(int index)
    {
        // Group ids in the table are 1-based while rolesId values are 0-based, hence the -1. A
        // team with length 0 counts as complete, and repeated role ids in rolesId count only once.
        for (int i = 0; i < RoleManualview_data.length[index]; i++)
        {
            int id = RoleManualview_data.group[index, i] - 1;
            if (!rolesId.Contains(id))
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// 获得shop营业额
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public long GetConsume(int buildingId)
    {
        // A shop not in openProgress earns nothing.
        if (!openProgress.Contains(buildingId)) return 0;
        int levelId = levels[buildingId]; //shop的等级

        int water = GetWater(buildingId);   //一个shop的水的需求量
        int electric = GetPower(buildingId);   //一个shop的电的需求量

        float[] assigned = LandResourceMgr.Instance.GetAssignedNumber(buildingId);//拿到这个商店资源分配的数量 分为水电两类

        int spend = Shop_data.spend[buildingId, levelId];//获得数据表中value的值
        // Each resource adds assigned/needed, averaged. Example: water needed 10 with 10 assigned
        // and power needed 20 with 10 assigned gives (1 + 0.5) * 0.5 = 0.75.
        float supplyRate = (assigned[0] / water + assigned[1] / electric) * 0.5f; //基础获得收益的基数，水电各占一半 
        float rate1 = rate;
        int roleId = GetRoleIdInHouse(buildingId);
        // Uses the role type's table spend bonus, not the per-staff rolesSpend value.
        float rate2 = roleId == -1 ? 0 : Role_data.spend[roleId];

        float rate3 = 0;
        if (diamondLevel[0] > 0)
        {
            rate3 = EpicView_data.property[0, diamondLevel[0] - 1];
        }

        float rate4 = 0;
        if (watchTimes > 0)
        {
            rate4 = 1;
        }

        // The bonuses add instead of multiplying. Example: spend 100, team 0.35 plus staff 0.5, no
        // skill and no boost, supply 0.75 gives 100 * 0.85 * 0.75 = 63.75, truncated to 63.
        return (int)(spend * (rate1 + rate2 + rate3 + rate4) * supplyRate);  //计算公式
    }

    /// <summary>
    /// 获得单间shop的倒计时
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public float GetSpeed(int buildingId)
    {
        // Shop_data.inhouse maps the shop to a group id, which selects diamond skill 5 + id.
        int id = Shop_data.inhouse[buildingId];  //拿到shop的编号 
        float speed = Shop_data.countDown[buildingId, levels[buildingId]];
        int levelEpic = diamondLevel[5 + id];
        if (levelEpic > 0)
        {
            // Example: base 10 seconds with a skill property of 0.2 gives 8; an active video boost
            // then halves it to 4.
            speed *= 1 - EpicView_data.property[5 + id, levelEpic - 1];
        }
        if (watchTimes > 0)
        {
            speed *= 0.5f;
        }
        return speed;
    }

    /// <summary>
    /// 获得shop水的单独消耗量
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public int GetWater(int buildingId)
    {
        int water = 0;
        if (levels[buildingId] != -1)
        {
            // A locked shop (-1) needs no water.
            water = Shop_data.water[buildingId, levels[buildingId]];
        }
        int levelEpic = diamondLevel[3];
        if (levelEpic > 0)
        {
            // The skill lowers the need by a fraction, truncated to int. Example: 15 with 0.1
            // gives 13.5, then 13.
            water = (int)(water * (1f - EpicView_data.property[3, levelEpic - 1]));
        }
        return water;
    }

    /// <summary>
    /// 获得shop电的单独消耗量
    /// </summary>
    /// <param name="buildingId"></param>
    /// <returns></returns>
    public int GetPower(int buildingId)
    {
        int power = 0;
        if (levels[buildingId] != -1)
        {
            power = Shop_data.electric[buildingId, levels[buildingId]];
        }
        int levelEpic = diamondLevel[4];
        if (levelEpic > 0)
        {
            // Same rule as GetWater, using diamond skill 4 and the electric table.
            power = (int)(power * (1f - EpicView_data.property[4, levelEpic - 1]));
        }
        return power;
    }

    /// <summary>
    /// 获得每秒收益
    /// </summary>
    public long GetSec()
    {
        float sec = 0;
        for (int i = 0; i < levels.Length; i++)
        {
            int levelId = levels[i];
            if (levelId >= 0) //shop的等级
            {
                // Spend times cycles per 60 seconds times 0.9, truncated per shop. Example: spend
                // 50 with countDown 10 gives 50 * 6 * 0.9 = 270.
                sec += (long)(Shop_data.spend[i, levelId] * (60f / Shop_data.countDown[i, levelId]) * 0.9f);
            }
        }
        int levelEpic = diamondLevel[0];
        if (levelEpic > 0)
        {
            // Diamond skill 0 scales the total, truncated again.
            sec = (long)(sec * (1 + EpicView_data.property[0, levelEpic - 1]));
        }
        return (long)sec;
    }

    /// <summary>
    /// 得到pack容量
    /// </summary>
    /// <returns></returns>
    public int GetPackCapacity()
    {
        int capacity = 24;
        int levelEpic = diamondLevel[1];
        if (levelEpic > 0)
        {
            // Example: a property of 0.5 turns the base 24 into 36.
            capacity = (int)(capacity * (1 + EpicView_data.property[1, levelEpic - 1]));
        }
        return capacity;
    }

    /// <summary>
    /// 提升钻石技能
    /// </summary>
    /// <param name="index"></param>
    public void SaveDiamondLevel(int index)
    {
        diamondLevel[index]++;
        // Persisted under the same key that Init reads.
        PlayerPrefs.SetInt("diamondLevel_" + index, diamondLevel[index]);
    }

    /// <summary>
    /// 加载开启过的建筑物
    /// </summary>
    public void LoadBuilding()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            // lands is indexed by the same shop ids as levels; only shops at level 0 or higher are
            // shown.
            LandMgr.instance.lands[i].gameObject.SetActive(levels[i] >= 0);
        }
    }

    /// <summary>
    /// 储存Vector3数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="vector"></param>
    public static void SetVector3(string key, Vector3 vector)
    {
        // Each component is stored under its own key with an _x, _y or _z suffix.
        PlayerPrefs.SetFloat(key + "_x", vector.x);
        PlayerPrefs.SetFloat(key + "_y", vector.y);
        PlayerPrefs.SetFloat(key + "_z", vector.z);
    }

    /// <summary>
    /// 读取Vector3数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static Vector3 GetVector3(string key)
    {
        // Missing keys read as 0, so a vector never saved comes back as Vector3.zero.
        float x = PlayerPrefs.GetFloat(key + "_x");
        float y = PlayerPrefs.GetFloat(key + "_y");
        float z = PlayerPrefs.GetFloat(key + "_z");
        return new Vector3(x, y, z);
    }
}
