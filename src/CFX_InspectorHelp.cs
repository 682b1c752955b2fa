/*
 * Stores a help title, text and message type for the inspector; the Unlock context-menu command
 * clears the Locked flag.
 */
using UnityEngine;

public class CFX_InspectorHelp : MonoBehaviour
{
    public bool Locked;

    public string Title;

    public string HelpText;

    public int MsgType;

    [ContextMenu("Unlock editing")]
    private void Unlock()
    {
        this.Locked = false;
    }
}
