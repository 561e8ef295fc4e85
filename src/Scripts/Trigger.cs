/*
 * Base for drop zones. When a collider whose name contains TriggerName enters while its Operation
 * has currentSize equal to TakeSize, the object is snapped to and parented under the trigger. The
 * subclass's OnDispose then runs. Both the object's Operation and this trigger are destroyed, so a
 * match happens once and the object can no longer be picked or zoomed.
 */
using UnityEngine;

public abstract class Trigger : MonoBehaviour
{
    public string TriggerName;
    public int TakeSize;

    public abstract void OnDispose();

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains(TriggerName) && other.GetComponent<Operation>() != null)
        {
            var opearationComponent = other.GetComponent<Operation>();
            // A wrong size does nothing, so the player can resize the object and drop it again.
            if (TakeSize == opearationComponent.currentSize) //只有等待物体缩到正确大小时才执行
            {
                other.transform.position = this.transform.position;
                // Parenting makes the placed object move with the trigger from then on.
                other.transform.SetParent(this.transform);
                // OnDispose runs before the Destroy calls, and Unity defers Destroy to the end of
                // the frame, so OnDispose can still use both components.
                OnDispose();
                Destroy(opearationComponent);
                Destroy(this);
            }
        }
    }

}
