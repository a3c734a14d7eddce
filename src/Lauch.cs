/*
 * Loads the Main scene in the background but holds its activation until loadingTime seconds have
 * passed, so the launch screen stays at least that long.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Lauch : MonoBehaviour
{
    private bool complete = false;
    public float loadingTime = 1f;
    private AsyncOperation scene;

    void Start()
    {
        scene = SceneManager.LoadSceneAsync("Main");
        scene.allowSceneActivation = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!complete)
        {
            loadingTime -= Time.deltaTime;
            if (loadingTime < 0)
            {
                complete = true;
                scene.allowSceneActivation = true;
            }
        }
    }
}
