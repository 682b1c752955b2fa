/*
 * Draws a red 30-unit gizmo line along the object's forward direction, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DebugLineFront : MonoBehaviour
{

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * 30);
    }
}
