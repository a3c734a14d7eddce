/*
 * Builds the Main scene in code when the host loads it. It creates manager scripts on inactive
 * root objects, the UIRoot panel tree, the land, buildings and drone, and templates under an
 * inactive Prefabs root. Wire fills every empty public reference field of a game script with a new
 * child named after the field, recursing into the scripts it creates, so Find can reach each one
 * by path. Every root is switched on together at the end, once all fields are filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host's part of loading a scene: builds the Launch and Main scenes as Unity would load them from the editor,
// every public field of every script wired to an object named as the field.
public static class Scenes
{
    static Material gray;
    static Transform prefabs;

    // Starts the game: Launch scene, then frames until Lauch has activated Main and its scripts have started.
    public static void Start()
    {
        Host.RegisterScene("Main", BuildMain);
        var launch = new GameObject("Lauch");
        launch.AddComponent<Lauch>();
        // Stops waiting after 600 frames even if UIRoot.instance never appears, and returns
        // without an error.
        for (int i = 0; i < 600 && UIRoot.instance == null; i++) Host.Frame();
        Host.Frame();
        Host.Frame();
    }

    /// <summary>
    /// Sets the length of each array or component list that Wire creates, looked up by field name.
    /// Any other name throws, so a new array field on a wired script needs an entry here. Trees
    /// uses integer division, so 9 shops would give 3.
    /// </summary>
    static int Size(string field)
    {
        switch (field)
        {
            case "resources": case "effects": case "btns": case "warnningSpr": case "items": return 2;
            case "goldText": case "dollerText": case "rewardsText": return StoreView_data.money.Length;
            case "lands": case "woodsOpen": case "arrowListShop": return Shop_data.id.Length;
            case "baseHouse": case "arrowListHouse": return House_data.id.Length;
            case "Trees": return Shop_data.id.Length / 3;
            case "iconNode": case "roleNames": return 4;
            case "add": return 3;
            case "mats": return 1;
            case "uiArray": case "woodsAnim": return 0;
        }
        throw new Exception("no size for " + field);
    }

    /// <summary>
    /// Sets the length of a field named icons: one per shop, house, staff kind or diamond skill,
    /// depending on the owning panel, and 4 otherwise.
    /// </summary>
    static int IconCount(Component owner)
    {
        if (owner is UILevelUp) return Shop_data.id.Length;
        if (owner is UIHouse) return House_data.id.Length;
        if (owner is UIRole) return Role_data.name.Length;
        if (owner is UIEpic) return EpicView_data.id.Length;
        return 4;
    }

    static GameObject Child(Transform parent, string name, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Builds the value for one field or element. A Sprite is a new named object, and every
    /// Material shares the single gray instance. Anything else becomes a new child under parent,
    /// returned as the object, its transform, or an added component that is wired in turn.
    /// </summary>
    static object Make(Type type, Transform parent, string name)
    {
        if (type == typeof(Sprite)) return new Sprite { name = name };
        if (type == typeof(Material)) return gray;
        GameObject go = Child(parent, name);
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
        Component c = go.AddComponent(type);
        Wire(c);
        return c;
    }

    // Fills every public field that is still empty, as the scene file would.
    static void Wire(Component c)
    {
        // Only scripts from the game's own assembly are walked; engine components such as the Text
        // or Image that Make adds keep their defaults.
        if (c.GetType().Assembly != typeof(GameData).Assembly) return;
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            object value = f.GetValue(c);
            bool components = t.IsGenericType && typeof(Component).IsAssignableFrom(t.GetGenericArguments()[0]);
            // An empty component list from a field initializer counts as unset and gets filled.
            // Any non-null value is kept, every boxed value type included.
            if (value is IList { Count: 0 } && components) value = null;
            if (value != null || f.IsDefined(typeof(HideInInspector))) continue;
            if (t.IsArray && typeof(object) != t.GetElementType() && !t.GetElementType().IsValueType)
            {
                // Elements sit under a holder child named after the field and are named 0, 1, 2
                // and so on, so LandMgr/lands/2 reaches the third one. Sprite and Material
                // elements get no holder.
                int n = f.Name == "icons" ? IconCount(c) : Size(f.Name);
                Array a = Array.CreateInstance(t.GetElementType(), n);
                Transform holder = t.GetElementType() == typeof(Sprite) || t.GetElementType() == typeof(Material) ? null : Child(c.transform, f.Name).transform;
                for (int i = 0; i < n; i++) a.SetValue(Make(t.GetElementType(), holder, i.ToString()), i);
                f.SetValue(c, a);
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                // A List field always gets a fresh list, but only a list of components is filled,
                // with Size(field) elements under a holder.
                var list = (IList)Activator.CreateInstance(t);
                if (components)
                {
                    Transform holder = Child(c.transform, f.Name).transform;
                    for (int i = 0; i < Size(f.Name); i++) list.Add(Make(t.GetGenericArguments()[0], holder, i.ToString()));
                }
                f.SetValue(c, list);
            }
            else if (t == typeof(GameObject) || t == typeof(Sprite) || t == typeof(Material) || typeof(Component).IsAssignableFrom(t))
            {
                f.SetValue(c, Make(t, c.transform, f.Name));
            }
        }
    }

    // A script on a root object of its own name, built inactive so that it wakes with the scene.
    static Component Manager(Type type)
    {
        var go = new GameObject(type.Name);
        // The object stays inactive until the last loop of BuildMain, so its Awake runs only after
        // every manager and panel has been wired.
        go.SetActive(false);
        Component c = go.AddComponent(type);
        Wire(c);
        return c;
    }

    static T Manager<T>() where T : Component => (T)Manager(typeof(T));

    static T Template<T>(string name) where T : Component
    {
        // Templates sit under the inactive Prefabs root, so they and their scripts never wake.
        T c = Child(prefabs, name).AddComponent<T>();
        Wire(c);
        return c;
    }

    static void Box(GameObject go) => go.AddComponent<BoxCollider>().size = new Vector3(50, 50, 1);

    static void BuildMain()
    {
        gray = new Material { name = "gray" };
        var prefabRoot = new GameObject("Prefabs");
        prefabRoot.SetActive(false);
        prefabs = prefabRoot.transform;
        var roots = new List<GameObject>();

        // Roots are switched on in this list's order at the end, so these managers wake first, in
        // this order, ahead of the camera, UIRoot, LandMgr and the drone.
        foreach (Type t in new[] { typeof(GameData), typeof(LanguageMgr), typeof(MatMgr), typeof(MusicController),
            typeof(LandResourceMgr), typeof(ShopManager), typeof(ShipControler), typeof(DroneMgr), typeof(ADMgr), typeof(TaskMgr), typeof(GameSetting), typeof(IAP) })
            roots.Add(Manager(t).gameObject);

        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.SetActive(false);
        cam.AddComponent<Camera>();
        var camera = cam.AddComponent<CameraController>();
        roots.Add(cam);

        // UI: every panel under UIRoot, closed but the main panel, each with its title.
        var root = Manager<UIRoot>();
        roots.Add(root.gameObject);
        // itemPrefab is set, and its roleNames are moved under the matching iconNode entries,
        // before Wire(manual), which skips fields that are already filled.
        var manual = Child(root.transform, "uiManual").AddComponent<UIManual>();
        manual.itemPrefab = Template<ItemManual>("itemManual");
        for (int j = 0; j < manual.itemPrefab.roleNames.Length; j++) manual.itemPrefab.roleNames[j].transform.SetParent(manual.itemPrefab.iconNode[j].transform);
        Wire(manual);
        var panels = new List<GameObject>();
        // Each UI panel field of UIRoot gets a title whose languageId counts up from 1 in field
        // order; the manual takes the next id after the last panel.
        int titleId = 1;
        foreach (FieldInfo f in typeof(UIRoot).GetFields())
        {
            if (!(f.GetValue(root) is UI ui)) continue;
            Text title = Child(ui.transform, "title").AddComponent<Text>();
            title.gameObject.AddComponent<LabelLocal>().languageId = titleId++;
            // Only UIMain stays open. uiArray lists every panel except UIMain and UIGuide, with
            // the manual last.
            if (!(ui is UIMain)) ui.gameObject.SetActive(false);
            if (!(ui is UIMain || ui is UIGuide)) panels.Add(ui.gameObject);
        }
        Child(manual.transform, "title").AddComponent<Text>().gameObject.AddComponent<LabelLocal>().languageId = titleId;
        manual.gameObject.AddComponent<EasyAutoGridNormal>().grid = manual.grid;
        manual.gameObject.SetActive(false);
        panels.Add(manual.gameObject);
        root.uiArray = panels.ToArray();
        root.uiRole.auto.grid = root.uiRole.grid;
        root.uiRole.item.transform.SetParent(prefabs);
        Child(root.uiMain.taskIma.transform, "icon").AddComponent<Image>();
        root.uiLevelUp.items[1].transform.SetParent(root.uiLevelUp.node.transform);
        var next = Child(root.uiLevelUp.transform, "next").transform;
        root.uiLevelUp.nextNeed.transform.SetParent(next);
        root.uiLevelUp.nextIma.transform.SetParent(next);
        // Wire adds no engine components, so these buttons get their Image and Button here;
        // Program.Click checks that Button's enabled flag.
        foreach (GameObject btn in new[] { root.uiSureTip.btnMoney, root.uiSureTip.btnNoMoney })
        {
            btn.AddComponent<Image>();
            btn.AddComponent<Button>();
        }
        Child(root.uiSureTip.btnMoney.transform, "price").AddComponent<Text>();
        root.uiManager.slider.transform.parent.sizeDelta = new Vector2(400, 40);
        var epic = root.uiEpic.item;
        epic.transform.SetParent(prefabs);
        Wire(epic.AddComponent<ItemEpic>());
        epic.GetComponent<ItemEpic>().btn.gameObject.AddComponent<Image>();

        // The world: shops, area signs in their woods, base buildings, trees, arrows, the lock and the drone.
        var landObject = new GameObject("LandMgr");
        landObject.SetActive(false);
        var land = landObject.AddComponent<LandMgr>();
        // Set before Wire(land), so Wire keeps this camera instead of making a new child.
        land.mainCamera = camera;
        Wire(land);
        roots.Add(landObject);
        land.lockObjItem.transform.SetParent(prefabs);
        var unlock = Child(land.lockObjItem.transform, "lock").AddComponent<UnLock>();
        Box(unlock.gameObject);
        // Shop i stands at x = 100 * i with buildingId i. Its sign moves into a new wood object at
        // (100 * i, 100) under the woodsOpen holder: shop 2 stands at (200, 0) and its sign is
        // found at LandMgr/woodsOpen/wood2/2.
        for (int i = 0; i < land.lands.Length; i++)
        {
            land.lands[i].position = new Vector3(100 * i, 0, 0);
            var shop = land.lands[i].gameObject.AddComponent<GoodPlayObject>();
            shop.buildingId = i;
            Box(shop.gameObject);
            GameObject sign = land.woodsOpen[i].gameObject;
            Transform wood = Child(land.woodsOpen[i].transform.parent, "wood" + i, 100 * i, 100).transform;
            sign.transform.SetParent(wood);
            sign.transform.localPosition = Vector3.zero;
            sign.AddComponent<Animator>();
            land.woodsOpen[i].buildingId = i;
            Box(sign);
        }
        for (int j = 0; j < land.baseHouse.Length; j++)
        {
            land.baseHouse[j].position = new Vector3(100 * j, 200, 0);
            var house = land.baseHouse[j].gameObject.AddComponent<GoodPlayObject>();
            house.type = 1;
            house.buildingId = j;
            Box(house.gameObject);
        }
        land.arrowItem.transform.SetParent(prefabs);

        var drone = new GameObject("Drone") { tag = "Drone" };
        drone.SetActive(false);
        drone.transform.position = new Vector3(0, 400, 0);
        drone.AddComponent<DroneCollision>().drone = drone.AddComponent<Drone>();
        Box(drone);
        roots.Add(drone);

        foreach (GameObject go in roots) go.SetActive(true);
    }

    // PATH: names from a root joined by '/', a number standing for that child.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        // GameObject.Find only sees active objects, so the first name must belong to an active
        // root; later steps walk children directly and can pass through inactive ones.
        GameObject go = GameObject.Find(parts[0]);
        for (int i = 1; i < parts.Length && go != null; i++)
        {
            Transform t = go.transform, next = null;
            for (int c = 0; c < t.childCount && next == null; c++)
                if (t.GetChild(c).gameObject.name == parts[i]) next = t.GetChild(c);
            // A name match wins. A number counts as a child index only when no child has that
            // name, and any step that fails makes the result null.
            if (next == null && int.TryParse(parts[i], out int n) && n < t.childCount) next = t.GetChild(n);
            go = next?.gameObject;
        }
        return go;
    }
}
