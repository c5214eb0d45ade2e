using UnityEngine;

/// <summary>
/// Base of the UI panels. Start runs OnStart and Update runs OnUpdate, unless a panel declares its
/// own Start or Update.
/// </summary>
public class UIBase : MonoBehaviour
{
    public bool IsAppear { get; private set; }

    public virtual void Init(params object[] parameters)
    {
    }

    public virtual void OnStart()
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void Appear()
    {
        gameObject.SetActive(true);
        IsAppear = true;
        OnAppear();
    }

    public virtual void DisAppear()
    {
        IsAppear = false;
        OnDisAppear();
        gameObject.SetActive(false);
    }

    public virtual void OnAppear()
    {
    }

    public virtual void OnDisAppear()
    {
    }

    private void Start()
    {
        OnStart();
    }

    private void Update()
    {
        OnUpdate();
    }
}
