using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene, waits until the new scene is ready by the caller's test, then calls back. Kept
/// across scene loads.
/// </summary>
public class NBSceneLoader : MonoBehaviour
{
    public static NBSceneLoader Instance;

    private void Awake()
    {
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadScene(string _scene, Func<bool> _waitUntil, Action _onReady, float _delay = 0f)
    {
        StartCoroutine(Loading(_scene, _waitUntil, _onReady, _delay));
    }

    IEnumerator Loading(string _scene, Func<bool> _waitUntil, Action _onReady, float _delay)
    {
        if (_delay > 0f)
        {
            yield return new WaitForSeconds(_delay);
        }
        yield return SceneManager.LoadSceneAsync(_scene);
        while (_waitUntil != null && !_waitUntil())
        {
            yield return null;
        }
        if (_onReady != null)
        {
            _onReady();
        }
    }
}
