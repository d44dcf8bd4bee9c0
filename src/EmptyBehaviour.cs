using UnityEngine;

[System.Serializable]
public class EmptyBehaviour : MonoBehaviour
{

    public EmptyBehaviour()
    {
    }

    public virtual void Main()
    {
    }
}
