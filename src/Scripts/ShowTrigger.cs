/*
 * Drop zone that activates every object in showObj and passes audioName as both arguments to
 * AudioPlay.
 */
using UnityEngine;
/// <summary>
/// 用于动物到达特定地点显示一个特定的物品
/// </summary>
public class ShowTrigger : Trigger
{
    public GameObject[] showObj;
    public string audioName;
    public override void OnDispose()
    {
        foreach (GameObject item in showObj)
        {
            item.SetActive(true);
        }
        MonoSingleton<AudioController>.Instance.AudioPlay(audioName, audioName);
    }
}
