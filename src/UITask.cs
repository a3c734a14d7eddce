/*
 * Runs the task chain in Task_data one task at a time, keeping the current index and progress in
 * PlayerPrefs. ResetTask loads both; until it runs, the fields start at task 0 with no progress.
 * Game events report through Get, which raises the task icon once the need is met, and
 * BtnGetReward pays the diamonds, moves on, and closes the task UI after the last task.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UITask : UI
{
    public Image warnning;
    public Text des;
    public Text progress;
    public Text reward;
    private int taskIndex;
    private long taskProgress;

    public void ResetTask()
    {
        taskIndex = PlayerPrefs.GetInt("TaskIndex", 0);
        // Progress is a long, so it is saved as text because PlayerPrefs has no long type.
        taskProgress = long.Parse(PlayerPrefs.GetString("TaskProgress", "0"));
        if (taskIndex >= Task_data.type.Length)
        {
            UIRoot.instance.uiMain.CloseTaskUI();
            return;
        }
        UpdateTexts();
        if (taskProgress >= Task_data.need[taskIndex])
        {
            UIRoot.instance.uiMain.OpenTaskUI(true);
        }
    }

    public void Get(TaskType type, long value, long id = 0)
    {
        Get((int)type, value, id);
    }

    public void Get(int type, long value, long id = 0)
    {
        if (taskIndex >= Task_data.type.Length || Task_data.type[taskIndex] != type)
        {
            return;
        }
        long need = Task_data.need[taskIndex];
        // Taken before the update, so the done signal fires only when the need is first reached,
        // not on every later event.
        bool wasDone = taskProgress >= need;
        // Types up to bigShip are counted: each event adds its value.
        if (type <= (int)TaskType.bigShip)
        {
            taskProgress += value;
        }
        else
        {
            int taskId = Task_data.id[taskIndex];
            // openBuilding reports the building in value, so that becomes the id and the event
            // counts as 1.
            if (type == (int)TaskType.openBuilding)
            {
                id = value;
                value = 1;
            }
            // An id of -1 in Task_data accepts any id.
            if (taskId != -1 && taskId != id)
            {
                return;
            }
            // Other types keep the best value seen: for the last task, which needs 3, reports of 2
            // and then 3 give 3, not 5.
            taskProgress = Math.Max(taskProgress, value);
        }
        Save();
        if (!wasDone && taskProgress >= need)
        {
            UIRoot.instance.uiMain.OpenTaskUI(true);
        }
        UpdateTexts();
    }

    public void BtnGetReward()
    {
        if (taskIndex >= Task_data.type.Length || taskProgress < Task_data.need[taskIndex])
        {
            return;
        }
        long diamonds = Task_data.reward[taskIndex];
        GameData.Instance.GetMoney(MoneyType.Diamond, diamonds);
        UIRoot.instance.uiGetMoney.Tip(1, diamonds);
        taskIndex++;
        taskProgress = 0;
        Save();
        UIRoot.instance.uiMain.OpenTaskUI(false);
        if (taskIndex >= Task_data.type.Length)
        {
            UIRoot.instance.uiMain.CloseTaskUI();
            return;
        }
        UpdateTexts();
    }

    private void Save()
    {
        PlayerPrefs.SetInt("TaskIndex", taskIndex);
        PlayerPrefs.SetString("TaskProgress", taskProgress.ToString());
    }

    private void UpdateTexts()
    {
        long need = Task_data.need[taskIndex];
        des.text = LanguageMgr.Instance.GetById(Task_data.des[taskIndex]);
        // Clamped for display, so 1500 of a need of 1000 shows 1000/1000.
        progress.text = Math.Min(taskProgress, need) + "/" + need;
        reward.text = Task_data.reward[taskIndex].ToString();
    }
}
