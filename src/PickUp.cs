/*
 * A MonoBehaviour exposing pick-up and drop handlers that take ReorderableListEventStruct
 * arguments.
 */
using UnityEngine;
using static UnityEngine.UI.Extensions.ReorderableList;

public class PickUp : MonoBehaviour 
{
    public void PickUpPiece (ReorderableListEventStruct eventStruct)
    {
    }

    public void DropPiece (ReorderableListEventStruct eventStruct)
    {
    }
}
