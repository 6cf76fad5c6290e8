/*
 * Loads NextScene in the background when the object is enabled. Every frame it spins image about
 * its z axis at 400 degrees per second times direction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Loading : MonoBehaviour
{
    public string NextScene;
    private AsyncOperation async;
    public Transform image;
    public int direction = 1;

    void OnEnable()
    {
        if(NextScene.Length>0)
        StartCoroutine(loadCoroutine());
    }

    IEnumerator loadCoroutine ()
    {
        async = SceneManager.LoadSceneAsync(NextScene);
        // Holding activation makes Unity pause loading at 0.9 progress; the loop then waits 0.1 s
        // and lets the scene switch.
        async.allowSceneActivation = false;

        while (!async.isDone)
        {

            if (async.progress >= 0.9f)
            {

                yield return new WaitForSeconds(0.1f);
                async.allowSceneActivation = true;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    void Update()
    {
        image.transform.rotation *= Quaternion.Euler(Vector3.forward * Time.deltaTime * 400f*direction);
    }

}
