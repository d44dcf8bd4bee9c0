/*
 * A popup message tagged "popup"; the constructor's mode argument ends up in the type field.
 */
using UnityEngine;

[System.Serializable]
public class MessageSetPopup : Message
{
    public string type;
    public string error;
    public MessageSetPopup(string mode, string error) : base("popup")
    {
        type = mode;
        this.error = error;
    }
}
