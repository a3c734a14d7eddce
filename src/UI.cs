using UnityEngine;

/// <summary>
/// Base for views; Open and Close do nothing unless a subclass overrides them.
/// </summary>
public class UI : MonoBehaviour
{
    public virtual void Open()
    {

    }

    public virtual void Close()
    {

    }
}
