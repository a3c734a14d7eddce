using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Publishes a static instance and resets the task view's tasks once at scene start.
/// </summary>
public class TaskMgr : MonoBehaviour
{
    public static TaskMgr Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UIRoot.instance.uiTask.ResetTask();
    }
}
