/*
 * Standalone trigger, separate from Trigger but with the same name and size test, that melts a
 * fitting object. When the object matches, the charge appears at its position, its collider,
 * rigidbody and Operation are removed, and it shrinks to nothing over five seconds. The trigger
 * then removes itself so it fires once.
 */
using DG.Tweening;
using UnityEngine;

public class SnowballTrigger : MonoBehaviour
{
    public string TriggerName;
    public int TakeSize;

    public GameObject charge;
    private void OnTriggerEnter(Collider other)
    {
        // The name test is a substring match, so any collider whose name contains TriggerName
        // qualifies.
        if (other.name.Contains(TriggerName) && other.GetComponent<Operation>() != null)
        {
            var opearationComponent = other.GetComponent<Operation>();
            if (TakeSize == opearationComponent.currentSize) 
            {
                charge.SetActive(true);
                charge.transform.position = other.transform.position;
                // Removing physics keeps the shrinking object from falling or entering other
                // triggers.
                Destroy(other.GetComponent<Collider>());
                Destroy(other.GetComponent<Rigidbody>());
                other.transform.DOScale(0, 5);
                MonoSingleton<AudioController>.Instance.AudioPlay("SizzlingWater", "SizzlingWater");
                // Without its Operation, the object can no longer be selected or zoomed by
                // TouchControl.
                Destroy(opearationComponent);
                Destroy(this);
            }
        }
    }
}
