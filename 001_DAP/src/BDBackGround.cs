/*
 * After Delay seconds, loads SceneName additively on top of the current scene when AutoLoad is
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BDBackGround : MonoBehaviour {

    public string SceneName;
    public bool AutoLoad;
    public float Delay = 1.0f;

    // Use this for initialization
    void Start()
    {
        if (AutoLoad)
            Invoke("Load", Delay);
    }

    void Load()
    {
        StartCoroutine(Loader());
    }

    IEnumerator Loader()
    {
        AsyncOperation _oper = SceneManager.LoadSceneAsync(SceneName, LoadSceneMode.Additive);
        while (_oper.isDone)
            yield return new WaitForSeconds(0.1f);
        yield return 1;
    }

}
