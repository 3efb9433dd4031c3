/*
 * Splash launcher. Start shows obj and keeps this object across scenes. The Launch coroutine then
 * waits 3 s, starts loading startScene asynchronously, hides obj and waits for the load to finish.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStartLaunch : MonoBehaviour
{
    public LoadLevel.SceneName startScene = LoadLevel.SceneName.GameStart;//第一个进入的场景
    public static GameStartLaunch instance;
    public GameObject obj;

    public Sprite JianKangGongGao;
    public void Awake()
    {
        instance = this;
    }

    void Start()
    {
        obj.SetActive(true);
        DontDestroyOnLoad(gameObject);
        StartCoroutine(Launch());
    }
    UnityEngine.AsyncOperation async;
    IEnumerator Launch()
    {
        yield return new WaitForSeconds(3f);
        async = SceneManager.LoadSceneAsync(startScene.ToString());
        obj.SetActive(false);
        yield return async;
    }
}
