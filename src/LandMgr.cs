/*
 * Runs the land scene. Start sets up the screen, lock markers and opening animations in that
 * order, then shows plots, trees and locks from GameData.levels. Each frame, a press and release
 * on the same object with little pointer movement counts as a tap. A tap opens the level-up, house
 * or confirmation view. Each frame also refreshes the upgrade arrows and plot animations against
 * the gold balance. Camera moves go through CameraController, and offline time is recorded when
 * the app pauses or quits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LandMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other components can reach it once this object has awakened.
    /// </summary>
    public static LandMgr instance;
    public Animator buildingTween;
    /// <summary>
    /// Index i is house i; UpdateArrow shows an arrow when the gold balance covers that house's
    /// next upgrade.
    /// </summary>
    public List<Animator> arrowListHouse = new List<Animator>();
    /// <summary>
    /// Index i is shop i, using the same affordability rule as the house arrows, and hidden while
    /// the shop is unopened.
    /// </summary>
    public List<Animator> arrowListShop = new List<Animator>();
    /// <summary>
    /// Filled by InitLock with one marker per woodsOpen entry, so index i is building i; UpdateLock
    /// reads it by that index.
    /// </summary>
    public List<GameObject> lockObjList = new List<GameObject>();
    public CameraController mainCamera;//主摄像机
    public Transform[] Trees;
    /// <summary>
    /// Entry i is the plot for building i; the code toggles its parent object to show or hide the
    /// plot.
    /// </summary>
    public OpenProject[] woodsOpen;
    /// <summary>
    /// Whatever is assigned in the inspector is replaced in InitWoodsOpenAnim with one Animator per
    /// woodsOpen entry.
    /// </summary>
    public Animator[] woodsAnim;
    public Transform[] lands;//记录哪里有树木
    public Canvas uiCanvas;
    public GameObject arrowItem;
    public GameObject lockObjItem;
    public Transform[] baseHouse;

    private Vector3 startPos;//初始位置
    /// <summary>
    /// Screen-pixel distance between press and release, recomputed on release and compared with
    /// line.
    /// </summary>
    private float maxLineAction;//滑动量
    /// <summary>
    /// Set on press and compared on release, so a tap only counts when both land on the same
    /// object.
    /// </summary>
    private GoodPlayObject curObject;//点击到的物体
    private OpenProject curOpenObject;

    /// <summary>
    /// Holds the id passed to the confirmation tip on the last matching plot tap.
    /// </summary>
    public int curBuildingId;

    //计算相机缩放和移动
    private Vector3[] landCameraPos = new Vector3[]
    {
        new Vector3 (-180, -45, 0),
        new Vector3 (-160, -45, 0),
        new Vector3 (-170, -55, 0),
        new Vector3 (-150, -65, 0),
        new Vector3 (-135, -65, 0),
        new Vector3 (-140, -70, 0),
        new Vector3 (-145, -40, 0),
        new Vector3 (-150, -40, 0),
        new Vector3 (-135, -40, 0),
        new Vector3 (-115, -50, 0),
        new Vector3 (-125, -55, 0),
        new Vector3 (-105, -55, 0),
        new Vector3 (-120, -20, 0),
        new Vector3 (-95, -20, 0),
        new Vector3 (-115, -30, 0),
        new Vector3 (-85, -40, 0),
        new Vector3 (-100, -40, 0),
        new Vector3 (-90, -45, 0),
        new Vector3 (-70, -50, 0),
        new Vector3 (-50, -70, 0),
        new Vector3 (-55, -70, 0),
        new Vector3 (-100, -70, 0),
        new Vector3 (-80, -70, 0),
        new Vector3 (-110, -80, 0),
    };
    /// <summary>
    /// Camera targets for base houses, used by MoveToBaseIndex; with five entries the valid indices
    /// are 0 to 4.
    /// </summary>
    private Vector3[] baseCameraPos = new Vector3[] {
        new Vector3 (-240, -40, 0),
        new Vector3 (-210, -39, 0),
        new Vector3 (-185, -30, 0),
        new Vector3 (-145, -10, 0),
        new Vector3 (-170, -20, 0),
    };

    /// <summary>
    /// Largest press-to-release movement, in pixels, that still counts as a tap; a 75-pixel drag
    /// opens nothing.
    /// </summary>
    private float line = 60;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;//防止睡眠
        Application.targetFrameRate = 60;
        // Offline earnings are set up before building visibility is computed.
        UIRoot.instance.uiOffline.Init();
        InitArrow();
        // Must run before Init, because Init reaches UpdateLock, which indexes lockObjList and
        // woodsOpen together.
        InitLock();
        // Fills woodsAnim before the first Update calls UpdateWoodAnim.
        InitWoodsOpenAnim();
        Init();
        UpdateLock();
    }

    // Update is called once per frame
    void Update()
    {
        // Mouse button 0 also reports a single touch on mobile, which Unity simulates as the mouse
        // by default.
        if (Input.GetMouseButtonDown(0))
        {
            TouchStart();
        }
        if (Input.GetMouseButtonUp(0))
        {
            TouchEnd();
        }
        UpdateArrow();
        UpdateWoodAnim();
    }

    void TouchStart()
    {
        // Cleared first, so a press blocked by an open view or by UI leaves no stale target that a
        // later release could match.
        curObject = null;
        curOpenObject = null;

        // Returning here leaves both targets null, so the release cannot open a building or plot.
        if (UIRoot.instance.ViewsIsOpen())
        {
            return;
        }
        if (IsPointerOverGameObject())
        {
            return;
        }
        maxLineAction = 0f;
        startPos = Input.mousePosition;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Only the first collider hit is inspected, and it may carry both components.
        if (Physics.Raycast(ray, out hit))
        {
            GoodPlayObject obj = hit.collider.gameObject.GetComponent<GoodPlayObject>();
            if (obj != null)
            {
                curObject = obj;
            }
            OpenProject op = hit.collider.gameObject.GetComponent<OpenProject>();
            if (op != null)
            {
                curOpenObject = op;
            }
        }
    }
    void TouchEnd()
    {
        // Drone taps and lock taps act on the release alone; building and plot taps also need the
        // matching press stored in curObject or curOpenObject.
        if (UIRoot.instance.ViewsIsOpen())
        {
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            // Drone taps are ignored while the guide is visible, and they return early so nothing
            // else under the pointer reacts.
            if (hit.collider.CompareTag("Drone"))
            {
                if (UIRoot.instance.uiGuide.gameObject.activeSelf)
                {
                    return;
                }
                Drone d = hit.collider.GetComponent<DroneCollision>().drone;
                DroneMgr.Instance.DoDown(d);
                return;
            }

            OpenProject op = hit.collider.gameObject.GetComponent<OpenProject>();
            if (op != null)
            {
                // The confirmation only opens when the press was on this same plot.
                if (curOpenObject == op)
                {
                    curBuildingId = curOpenObject.buildingId;
                    UIRoot.instance.uiSureTip.Tip(curBuildingId);
                    return;
                }
            }

            UnLock unlock = hit.collider.gameObject.GetComponent<UnLock>();
            if (unlock != null)
            {
                // Text 212 is split on '_' and the two parts wrap the red name of the preceding
                // building, followed by the level it must reach. For example, "A_B" with level 5
                // gives "A" + name + "B5". The preceding building is the one UpdateLock compares
                // against.
                string[] texts = LanguageMgr.Instance.GetById(212).Split('_');
                int level = Shop_data.nextSohpLevel[unlock.buildingId];
                string text = texts[0] + "<color=red>" + LanguageMgr.Instance.GetById(Shop_data.name[unlock.buildingId-1]) + "</color>" + texts[1] + level;
                UIRoot.instance.uiTip.Tip(text);
            }

            // Execution falls through from the lock tip, so a collider that also carries
            // GoodPlayObject can open its view as well.
            GoodPlayObject obj = hit.collider.gameObject.GetComponent<GoodPlayObject>();
            if (obj == null)
            {
                return;
            }
            if (curObject != obj)
            {
                return;
            }
            // For example, a press at (100,100) and a release at (130,140) give a distance of 50,
            // which is under 60 and counts as a tap.
            maxLineAction = Vector3.Magnitude(Input.mousePosition - startPos);
            if (maxLineAction < line)
            {
                // Type 0 buildings open the level-up view; every other type opens the house view.
                if (obj.type == 0)
                {
                    UIRoot.instance.uiLevelUp.InitOpen(obj.buildingId);
                }
                else
                {
                    UIRoot.instance.uiHouse.Init(obj.buildingId);
                    UIRoot.instance.Open(UIRoot.instance.uiHouse);
                }
            }
        }
    }

    //移动到某一个建筑物
    public void MoveToIndex(int index)
    {
        // landCameraPos has 24 entries, so the index must be 0 to 23.
        mainCamera.MoveToPos(landCameraPos[index]);
    }

    public void MoveToBaseIndex(int index)
    {
        mainCamera.MoveToPos(baseCameraPos[index]);
    }
    public void MoveToPos(Vector3 pos)
    {
        mainCamera.MoveToPos(pos);
    }

    /// <summary>
    /// Only the lands entry depends on buildingId. Plot markers, trees and locks are recomputed for
    /// every building on each call.
    /// </summary>
    public void UpdateBuildActive(int buildingId)
    {
        int buildingLevel = GameData.Instance.levels[buildingId];
        // A level of -1 means the building is not opened, so its land spot stays hidden.
        lands[buildingId].gameObject.SetActive(buildingLevel >= 0);//开启树木显示位置

        // All plot markers are hidden first, so only the rules below decide which ones are
        // visible.
        for (int i = 0; i < woodsOpen.Length; i++)
        {
            woodsOpen[i].transform.parent.gameObject.SetActive(false);
        }

        //打开未开通的建筑
        for (int i = 1; i < woodsOpen.Length; i++)
        {
            // Plot i is shown when it is unopened and the building before it is opened; plot 0 is
            // never shown by this loop. For example, levels {2,0,-1,-1} show only plot 2.
            woodsOpen[i].transform.parent.gameObject.SetActive(GameData.Instance.levels[i] == -1 && (GameData.Instance.levels[i - 1] != -1));
        }

        //关闭所有树
        for (int i = 0; i < Trees.Length; i++)
        {
            // Every tree is hidden first; the loop below re-shows them from the highest opened
            // building.
            Trees[i].gameObject.SetActive(false);
        }
        //打开以开通的树
        for (int i = lands.Length - 1; i >= 0; i--)
        {
            // Scanning downward, the first hit is the highest opened building. The break below
            // ensures only that building decides the trees.
            if (GameData.Instance.levels[i] != -1)//如果i之前的没开发的树
            {
                // Buildings are grouped three per tree. For i = 4, max = 2: Trees[2] is hidden,
                // Trees[3] onward are shown, and woodsOpen[6]'s plot is shown in place of the
                // hidden tree.
                int max = i / 3 + 1;
                for (int j = max; j < Trees.Length; j++)
                {
                    Trees[j].gameObject.SetActive(true);
                    if (j == max)
                    {
                        woodsOpen[max * 3].transform.parent.gameObject.SetActive(true);
                        Trees[j].gameObject.SetActive(false);
                    }
                }
                break;
            }
        }
        // UpdateLock runs last and may override the plot visibility set above, based on the
        // previous building's level.
        UpdateLock();
    }

    /// <summary>
    /// Calls UpdateBuildActive for every building, then starts the first guide step.
    /// </summary>
    void Init()
    {
        for (int i = 0; i < GameData.Instance.levels.Length; i++)
        {
            UpdateBuildActive(i);
        }
        UIRoot.instance.uiGuide.Guide0();
    }

    /// <summary>
    /// 是否触碰到UI
    /// </summary>
    /// <returns>点击到UI</returns>
    public static bool IsPointerOverGameObject()
    {
        // Raycasts all UI raycasters at the mouse position; any hit at all counts as the pointer
        // being over UI.
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.pressPosition = Input.mousePosition;
        eventData.position = Input.mousePosition;
        List<RaycastResult> list = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, list);
        return (list.Count > 0);
    }

    void InitArrow()
    {
    }

    /// <summary>
    /// Runs every frame. Each arrow is shown only when its building is below its cap and the gold
    /// balance covers the price for its current level.
    /// </summary>
    void UpdateArrow()
    {
        for (int i = 0; i < arrowListHouse.Count; i++)
        {
            bool isMax = false;
            int buildingLevel = GameData.Instance.GetBaseHouseLevel(i);
            // House 0 caps at level 9, house 1 at 12 and the rest at houseLevelMax - 1. At the cap
            // the arrow is hidden and no price is read.
            if (i == 0)
            {
                isMax = buildingLevel >= 9;
            }
            else if (i == 1)
            {
                isMax = buildingLevel >= 12;
            }
            else
            {
                isMax = buildingLevel >= (GameData.houseLevelMax - 1);
            }

            if (isMax)
            {
                // Checking activeSelf first skips a SetActive call when the state would not
                // change, since this runs every frame.
                if (arrowListHouse[i].gameObject.activeSelf)
                {
                    arrowListHouse[i].gameObject.SetActive(false);
                }
            }
            else
            {
                // The price row for the current level is the cost of reaching the next level.
                long cost = House_data.price[i, buildingLevel];
                bool moneyEnough = GameData.Instance.GetMoneyEnough(MoneyType.Gold, cost);
                if (moneyEnough)
                {
                    if (!arrowListHouse[i].gameObject.activeSelf)
                    {
                        arrowListHouse[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (arrowListHouse[i].gameObject.activeSelf)
                    {
                        arrowListHouse[i].gameObject.SetActive(false);
                    }
                }
            }
        }
        for (int i = 0; i < arrowListShop.Count; i++)
        {
            bool isMax = false;
            int buildingLevel = GameData.Instance.GetHouseLevel(i);
            isMax = buildingLevel >= (GameData.shopLevelMax - 1);
            // Unopened shops (level below 0) never show an arrow.
            if (buildingLevel < 0)
            {
                if (arrowListShop[i].gameObject.activeSelf)
                {
                    arrowListShop[i].gameObject.SetActive(false);
                }
                continue;
            }
            else if (isMax)
            {
                if (arrowListShop[i].gameObject.activeSelf)
                {
                    arrowListShop[i].gameObject.SetActive(false);
                }
            }
            else
            {
                long cost = Shop_data.price[i, buildingLevel];
                bool moneyEnough = GameData.Instance.GetMoneyEnough(MoneyType.Gold, cost);
                if (moneyEnough)
                {
                    if (!arrowListShop[i].gameObject.activeSelf)
                    {
                        arrowListShop[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (arrowListShop[i].gameObject.activeSelf)
                    {
                        arrowListShop[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates one hidden lock marker at each plot's position. Its first child's UnLock gets
    /// building id i, which TouchEnd reads on a tap.
    /// </summary>
    void InitLock()
    {
        for (int i = 0; i < woodsOpen.Length; i++)
        {
            GameObject obj = Instantiate(lockObjItem);
            obj.transform.position = woodsOpen[i].transform.position;
            obj.transform.localScale = Vector3.one;
            obj.gameObject.SetActive(false);
            obj.transform.GetChild(0).GetComponent<UnLock>().buildingId = i;
            lockObjList.Add(obj);
        }
    }

    /// <summary>
    /// Handles only unopened buildings with an unlock level above 0. If the previous building is
    /// unopened, both the lock and the plot are hidden. If the previous level plus one reaches the
    /// unlock level, the plot is shown. Otherwise the lock is shown. Opened buildings only hide
    /// their lock, and unlock levels of 0 or less leave the objects unchanged.
    /// </summary>
    public void UpdateLock()
    {
        for (int i = 0; i < lockObjList.Count; i++)
        {
            int buildingLevel = GameData.Instance.GetHouseLevel(i);
            if (buildingLevel < 0)
            {
                int unlockLevel = Shop_data.nextSohpLevel[i];
                if (unlockLevel > 0)
                {
                    int frontBuildingLevel = GameData.Instance.GetHouseLevel(i-1);
                    if (frontBuildingLevel < 0)
                    {
                        if (lockObjList[i].activeSelf)
                        {
                            lockObjList[i].SetActive(false);
                        }
                        if (woodsOpen[i].transform.parent.gameObject.activeSelf)
                        {
                            woodsOpen[i].transform.parent.gameObject.SetActive(false);
                        }
                        continue;
                    }
                    // For example, with an unlock level of 5, a previous level of 3 shows the
                    // lock, and a previous level of 4 shows the plot.
                    if (unlockLevel <= frontBuildingLevel+1)
                    {
                        if (lockObjList[i].activeSelf)
                        {
                            lockObjList[i].SetActive(false);
                        }
                        if (!woodsOpen[i].transform.parent.gameObject.activeSelf)
                        {
                            woodsOpen[i].transform.parent.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (!lockObjList[i].activeSelf)
                        {
                            lockObjList[i].SetActive(true);
                        }
                        if (woodsOpen[i].transform.parent.gameObject.activeSelf)
                        {
                            woodsOpen[i].transform.parent.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                if (lockObjList[i].activeSelf)
                {
                    lockObjList[i].SetActive(false);
                }
            }
        }
    }

    void InitWoodsOpenAnim()
    {
        // Sized to woodsOpen so both arrays share an index; each plot object must carry an
        // Animator.
        woodsAnim = new Animator[woodsOpen.Length];
        for (int i = 0; i < woodsAnim.Length; i++)
        {
            woodsAnim[i] = woodsOpen[i].GetComponent<Animator>();
        }
    }

    /// <summary>
    /// Enables a plot's animation only while the plot object itself is active and the gold balance
    /// covers its opening price; inactive plots keep their current animator state.
    /// </summary>
    void UpdateWoodAnim()
    {
        for (int i = 0; i < woodsAnim.Length; i++)
        {
            if (woodsOpen[i].gameObject.activeSelf)
            {
                long openMoney = Shop_data.openMoney[i];
                bool moneyEnough = GameData.Instance.GetMoneyEnough(MoneyType.Gold, openMoney);
                if (moneyEnough)
                {
                    if (!woodsAnim[i].enabled)
                    {
                        woodsAnim[i].enabled = true;
                    }
                }
                else
                {
                    if (woodsAnim[i].enabled)
                    {
                        woodsAnim[i].enabled = false;
                    }
                }
            }
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Offline time is recorded only when the app pauses, not when it resumes.
        if (pause)
        {
            EasyCode.OfflineTime();
        }
    }

    void OnApplicationQuit()
    {
        EasyCode.OfflineTime();
    }
}
