/*
 * Persistent singleton that plays background music and runs scene changes. CheckPillar counts lit
 * pillars, and the third calls LoadSceneMask. LoadSceneMask grows BlackCircle over two seconds,
 * switches to a random BGM, and after 2.5 seconds invokes LoadMackCallBack. LoadNextScene, called
 * from the ad callbacks, loads the next build scene, wraps to the first, and shrinks BlackCircle
 * again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoSingleton<GameManager>
{

    public Transform BlackCircle;
    int pillarCount;
    public System.Action LoadMackCallBack;


    private void Start()
    {
        MonoSingleton<AudioController>.Instance.BGMPlay("BGM0");
        // Keeps this object alive across scene loads, so pillarCount and the callback survive.
        DontDestroyOnLoad(this);
    }

    //进行场景的转换，点击到柱子上会调用
    public void LoadSceneMask()
    {
        StartCoroutine(WaitLoadSceneMask());
        // The integer Random.Range excludes its upper bound, so this picks BGM0, BGM1 or BGM2.
        MonoSingleton<AudioController>.Instance.BGMPlay("BGM" + Random.Range(0, 3));
    }

    public void CheckPillar()
    {
        pillarCount++;

        if (pillarCount == 3)//三个都点亮才进行
        {
            // Reset before the transition so the next scene counts from zero.
            pillarCount = 0;
            LoadSceneMask();
        }
    }

    System.Collections.IEnumerator WaitLoadSceneMask()
    {
        BlackCircle.DOScale(6, 2);
        yield return new WaitForSeconds(2.5f);

        // LoadMackCallBack must be assigned before this runs, since invoking a null delegate
        // throws.
        LoadMackCallBack();
    }

    /// <summary>
    /// 进行场景加载
    /// </summary>
    public void LoadNextScene()
    {
        int index = SceneManager.GetActiveScene().buildIndex;
        // With four scenes, build index 1 loads 2, and index 3 wraps to 0.
        if (index != SceneManager.sceneCountInBuildSettings - 1)
        {
            index++;
        }
        else
        {
            index = 0; //最后回到开始场景
        }

        SceneManager.LoadScene(index);
        BlackCircle.DOScale(0, 2);
    }
}
